/*
 * Keeps the list of running suite applications and the list of on-demand applications that can be
 * launched. A launch starts either an already built ISuiteApplication or one created by reflection
 * from an assembly file and class name. With single-instance mode, an existing match, by
 * ApplicationGuid or by file name, is brought to front and null is returned. StartApplication
 * wires the manager, a new instance GUID and the start parameter, records the entry, then runs the
 * application's start on its own STA thread. ReleaseApplication removes an entry by instance GUID
 * and raises the static ApplicationClosedEvent. One static lock serializes launches and releases
 * across all SuiteManager instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NorreRex.Controllers;
using NorreRex.Controllers.EventArguments;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Plugin;

namespace NorreRex.Managers
{
    public class SuiteManager : AbstractDesktopManager
    {
        /// <summary>
        /// Static, so every SuiteManager shares it. Monitor is reentrant, which lets
        /// StartApplication take the lock again while the calling LaunchApplication on the same
        /// thread already holds it.
        /// </summary>
        private static readonly object m_LockObject = new object();

        /// <summary>
        /// Entries are added in StartApplication and removed only by ReleaseApplication.
        /// </summary>
        private readonly List<RunningApplication> m_RunningApplications = new List<RunningApplication>();
        private readonly List<OnDemandSuiteApplication> m_AvailableApplications = new List<OnDemandSuiteApplication>();

        internal SuiteManager(MobileCoreController _mcc) : base(_mcc)
        {
            MobileCoreController.BreadcrumbDropped += MobileCoreControllerBreadcrumbDropped;
            MobileCoreController.StartComplete += MobileCoreControllerStartComplete;
            MobileCoreController.StopComplete += MobileCoreControllerStopComplete;
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<RunningApplication> RunningApplications
        {
            get { return m_RunningApplications; }
        }

        public List<OnDemandSuiteApplication> AvailableApplications
        {
            get { return m_AvailableApplications; }
        }

        /// <summary>
        /// No duplicate check, so the same application added twice is listed twice.
        /// </summary>
        public void AddAvailableApplication(OnDemandSuiteApplication _app)
        {
            m_AvailableApplications.Add(_app);
        }

        /// <summary>
        /// For an already constructed application. In single-instance mode, a running entry with
        /// the same ApplicationGuid is brought to front and given the new _startParam, and null is
        /// returned. Otherwise a new instance starts with an empty file name.
        /// </summary>
        public RunningApplication LaunchApplication(ISuiteApplication _appToLaunch, bool _singleInstanceOnly, object _startParam)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                if (_singleInstanceOnly)
                {
                    foreach (RunningApplication _runningApp in m_RunningApplications)
                    {
                        if (_runningApp.SuiteApplication.ApplicationGuid == _appToLaunch.ApplicationGuid)
                        {
                            _runningApp.SuiteApplication.bringToFront();
                            _runningApp.SuiteApplication.SetStartParam(_startParam);
                            return null;
                        }
                    }
                }
                return StartApplication("", _appToLaunch, _startParam);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// For an application loaded from an assembly. The single-instance match compares FileName
        /// only, ignoring _path. A new instance is created from the combined path and class name
        /// and is started with no start parameter.
        /// </summary>
        public RunningApplication LaunchApplication(string _path, string _fileName, string _className, bool _singleInstanceOnly)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                if (_singleInstanceOnly)
                {
                    foreach (RunningApplication _runningApp in m_RunningApplications)
                    {
                        if (_runningApp.FileName == _fileName)
                        {
                            _runningApp.SuiteApplication.bringToFront();
                            return null;
                        }
                    }
                }

                // If the created object is not an ISuiteApplication, the as cast yields null and
                // StartApplication fails with NullReferenceException on its first assignment; the
                // finally blocks still release the lock.
                ISuiteApplication _suiteApplication = ReflectionHelper.GetClass(System.IO.Path.Combine(_path, _fileName), _className) as ISuiteApplication;
                return StartApplication(_fileName, _suiteApplication, null);
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// SuiteManager, InstanceGuid and the start parameter are set before the thread exists, and
        /// the entry is added before Start. This way code running inside start, such as the failure
        /// path of OnDemandSuiteApplication calling ReleaseApplication, finds its own entry.
        /// </summary>
        private RunningApplication StartApplication(string _fileName, ISuiteApplication _suiteApplication, object _startParam)
        {
            try
            {
                Monitor.Enter(m_LockObject);

                _suiteApplication.SuiteManager = this;
                _suiteApplication.InstanceGuid = Guid.NewGuid();
                _suiteApplication.SetStartParam(_startParam);

                Thread _appThread = new Thread(_suiteApplication.start);
                // The apartment state must be set before Start; STA is what Windows Forms UI and
                // COM components expect on the thread.
                _appThread.SetApartmentState(ApartmentState.STA);

                RunningApplication _runningApp = new RunningApplication
                {
                    ApplicationName = _suiteApplication.applicationName(),
                    ApplicationThread = _appThread,
                    FileName = _fileName,
                    SuiteApplication = _suiteApplication,
                    InstanceGuid = _suiteApplication.InstanceGuid
                };

                m_RunningApplications.Add(_runningApp);
                _runningApp.ApplicationThread.Start();

                return _runningApp;
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }
        #region Events

        public delegate void ApplicationClosed(object _sender, EventArgs _e);
        /// <summary>
        /// Static: raised by ReleaseApplication with the releasing SuiteManager as sender and empty
        /// EventArgs, so handlers are not told which instance closed.
        /// </summary>
        public static event ApplicationClosed ApplicationClosedEvent;

        private static void MobileCoreControllerStopComplete(object _sender, StopCompleteEventArgs _e)
        {

        }

        private static void MobileCoreControllerStartComplete(object _sender, StartCompleteEventArgs _e)
        {

        }

        private static void MobileCoreControllerBreadcrumbDropped(object _sender, BreadcrumbDroppedEventArgs _e)
        {
        }
        
        public static void Start()
        {

        }

        public static void Stop()
        {

        }
        #endregion Events

        /// <summary>
        /// A GUID that matches no entry does nothing.
        /// </summary>
        public void ReleaseApplication(Guid _instanceGuid)
        {
            try
            {
                Monitor.Enter(m_LockObject);
                foreach (RunningApplication _runningApp in m_RunningApplications)
                {
                    if (_runningApp.InstanceGuid == _instanceGuid)
                    {
                        // Removing inside the foreach works only because the method returns before
                        // the enumerator advances; continuing the loop would throw
                        // InvalidOperationException.
                        m_RunningApplications.Remove(_runningApp);
                        // Handlers run on the releasing thread while the static lock is still
                        // held.
                        if (ApplicationClosedEvent != null)
                            ApplicationClosedEvent.Invoke(this, new EventArgs());
                        return;
                    }
                }
            }
            finally
            {
                Monitor.Exit(m_LockObject);
            }
        }

        public void MinimizeRequest(Guid _instanceGuid)
        {

        }
    }
}
