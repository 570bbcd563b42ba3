/*
 * Starts, stops and resets the mobile core, runs a full data precache on a background thread, and
 * reads the device's geographic position. StartCore builds the controller from
 * plLogin.CurrentValidationInfo and sets the started flag only when a controller comes back.
 * StopCore clears that flag, so a later StartCore runs again. The precache completion handler
 * either marks the data cached and raises PreCache_Complete, or waits and starts a fresh worker.
 * Every GetGeoPosition overload ends in GetGeoPosition(bool, int); unless given, the fallback is
 * off and the timeout is 0.
 */
using System;
using seldaVel;
using NorreRex;
using NorreRex.Controllers;
using NorreRex.Helpers;
using NorreRex.Workers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Local.Enums;

namespace NorreRex.UI.PresentationLayer
{
  public class plCore : PresentationLayerBase
  {
    /// <summary>
    /// Read by KeepCoreActive; setting it true on a started core also calls UserInactive on the
    /// controller.
    /// </summary>
    static bool m_bKeepCoreActive = false;

    /// <summary>
    /// The current precache worker; it stays null until one is created and is reset to null after a
    /// complete run, which CancelPreCachingWorker uses to decide whether there is anything to stop.
    /// </summary>
    private static FullCachingWorker m_fullCachingWorker = null;
    private static bool m_bIsDataCached = false;
    private static bool m_bIsCoreStarted = false;

    /// <summary>
    /// Raised when the full precache has finished successfully.
    /// </summary>
    public static event EventHandler PreCache_Complete;

    /// <summary>
    /// Raised as the precache reports its status (plLogin.CurrentValidationInfo.CachingStatus holds
    /// the position and size).
    /// </summary>
    public static event EventHandler Progress;

    public static bool IsDataCached
    {
      get { return m_bIsDataCached; }
      set { m_bIsDataCached = value; }
    }

    public static bool IsCoreStarted
    {
      get { return m_bIsCoreStarted; }
      set { m_bIsCoreStarted = value; }
    }

    public static void StartCore()
    {
      // Makes repeated calls no-ops until StopCore clears the flag.
      if (!m_bIsCoreStarted)
      {
        MobileCoreController coreController = MobileCoreController.GetInstance(plLogin.CurrentValidationInfo);
        // Runs before the null check, so password change events are registered even when no
        // controller is returned.
        plLogin.RegisterPasswordChangeEvents();

        if (coreController != null)
        {
          coreController.Start();
          m_bIsCoreStarted = true;
        }
        else
          m_bIsCoreStarted = false;
      }
    }

    /// <summary>
    /// StartCore as a background worker's DoWork: the result is the local path of the skin the
    /// client's settings name (SKIN_NAME), or null when none is set or it cannot be loaded.
    /// </summary>
    public static void StartCore(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
      StartCore();
      // The skin is looked up only once the core has started; otherwise the worker's result is
      // null.
      string skinName = m_bIsCoreStarted ? plSettings.SkinName : null;
      e.Result = string.IsNullOrEmpty(skinName) ? null : Core.GetSkinLocation(skinName);
    }

    public static void StopCore()
    {
      try
      {       
        if (Core != null)
        {
          Core.Stop();
          Core.Dispose();
        }
        // Set IsCoreStarted to false because the next try maybe the same user we must to start it again
        m_bIsCoreStarted = false;
      }
      catch (Exception exc) { TraceFileHelper.Exception(exc); }
    }

    public static void ResetCore()
    {
      MobileCoreController.ResetInstance(Core);
    }

    public static void StartPreCachingWorker()
    {
      // The worker is created on a new thread, so the caller returns at once.
      System.Threading.Thread oThread = new System.Threading.Thread(CachingWorker_proc);
      oThread.Start();
    }

    private static void CachingWorker_proc()
    {
      // The database type and validation info are read from plLogin when the thread runs, not when
      // StartPreCachingWorker was called.
      m_fullCachingWorker = new FullCachingWorker(plLogin.CurrentValidationInfo.DBType, plLogin.CurrentValidationInfo);
      m_fullCachingWorker.WorkComplete += new AbstractCachingWorker.WorkCompleteHandler(CachingWorker_WorkComplete);
      // Forwards the worker's status updates to Progress; the null-conditional call does nothing
      // when there are no subscribers.
      m_fullCachingWorker.StatusUpdate += (sender, e) => Progress?.Invoke(sender, e);
      m_fullCachingWorker.Start();
    }

    static void CachingWorker_WorkComplete(object sender, EventArgs e, LastCacheVer _lastCacheVer)
    {
      // Success is judged from the shared CachingStatus held by plLogin's validation info, not
      // from the handler's arguments.
      CachingState result = plLogin.CurrentValidationInfo.CachingStatus.CachingState;

      if (result == CachingState.Complete)
      {
        m_bIsDataCached = true;
        m_fullCachingWorker = null;
        PreCache_Complete?.Invoke(null, EventArgs.Empty);
      }
      else
      {
        NorreRex.Helpers.TraceFileHelper.Warning("Full cache failed retrying");
        // Blocks the thread that raised WorkComplete for 5 seconds, then starts a new worker
        // thread; there is no retry count, so repeated failures keep retrying.
        System.Threading.Thread.Sleep(5000);
        StartPreCachingWorker();
      }
    }

    public static bool CancelPreCachingWorker()
    {
      // Returns true whenever a worker was held, even when Stop throws; it returns false only when
      // there is none.
      if (m_fullCachingWorker != null)
      {
        try
        {
          m_fullCachingWorker.Stop();
          NorreRex.Helpers.TraceFileHelper.Warning("Full precaching has been aborted prematurely");
          return true;
        }
        catch (Exception exc)
        {
          NorreRex.Helpers.TraceFileHelper.Exception(exc);
          return true;
        }
      }
      else
      {
        return false;
      }
    }

    public static bool KeepCoreActive
    {
      get
      {
        return m_bKeepCoreActive;
      }
      set
      {
        m_bKeepCoreActive = value;
        if (m_bKeepCoreActive && IsCoreStarted)
          MobileCoreController.GetInstance().UserInactive();
      }
    }

    public static Position GetGeoPosition(bool _bDefaultIfNull)
    {
      return GetGeoPosition(_bDefaultIfNull, 0);
    }

    public static Position GetGeoPosition()
    {
      return GetGeoPosition(0);
    }

    public static Position GetGeoPosition(int _nTimeout)
    {
      return GetGeoPosition(false, _nTimeout);
    }

    /// <summary>
    /// A device fix is tagged GPSDevice; otherwise, when _bDefaultIfNull is set, the settings
    /// position is tagged DefaultPosition; otherwise the result is null.
    /// </summary>
    public static Position GetGeoPosition(bool _bDefaultIfNull, int _nTimeout)
    {
      try
      {
        // Returns null with no fallback when Core is null, even if _bDefaultIfNull is set.
        if (Core == null)
          return null;

        Position pos = Core.GetPosition(_nTimeout);
        if (pos != null)
        {
          pos.DataSource = PositionDataSource.GPSDevice;
        }
        else if (_bDefaultIfNull)
        {
          pos = NorreRex.UI.PresentationLayer.plSettings.GetGeoPosSmart();
          pos.DataSource = PositionDataSource.DefaultPosition;
        }
        if (pos != null)
        {
          // A timestamp before today's UTC midnight is replaced with the current time; for
          // example, a fix stamped yesterday at 23:00 UTC becomes now, while one from 00:05 today
          // is kept.
          if (pos.UTCDateTime < DateTime.UtcNow.Date)
            pos.UTCDateTime = DateTime.UtcNow;
        }
        return pos;
      }
      catch (Exception exc)
      {
        NorreRex.Helpers.TraceFileHelper.Exception(exc);
        try
        {
          // The fallback on this exception path returns the settings position without the date
          // adjustment.
          if (_bDefaultIfNull)
          {
            Position pos = NorreRex.UI.PresentationLayer.plSettings.GetGeoPosSmart();
            pos.DataSource = PositionDataSource.DefaultPosition;
            return pos;
          }
        }
        catch (Exception exc2)
        {
          NorreRex.Helpers.TraceFileHelper.Exception(exc2);
        }
        return null;
      }
    }

    /// <summary>
    /// A position to centre a map on: the device's fix, else the default map position from the
    /// settings (tagged Generated).
    /// </summary>
    public static Position GetGeoPositionForUIMap()
    {
      return GetGeoPositionForUIMap(0);
    }

    public static Position GetGeoPositionForUIMap(int _nTimeout)
    {
      return GetGeoPosition(true, _nTimeout);
    }

    public static bool TestConnection()
    {
      // The started check runs first, so Core.Connection is not read before the core starts.
      return IsCoreStarted && Core.Connection.isConnected;
    }

    public static void UserInactive()
    {
    }

    public static void UserActive()
    {
    }

    /// <summary>
    /// True for a position GetPos made up from the default settings rather than read from a
    /// device.
    /// </summary>
    public static bool IsDefaultPosition(Position _pos)
    {
      // _pos must not be null.
      return _pos.DataSource == PositionDataSource.DefaultPosition;
    }

    public static void CacheOnNextTick()
    {
      // Passes straight through to Core without checking IsCoreStarted.
      Core.CacheOnNextTick();
    }

  }
}
