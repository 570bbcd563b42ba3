/*
 * Holds database version numbers, a verification level and a cache instance id. SetVersionString
 * builds the dotted version text, and GetVersionIntArray returns the four parts in order. The
 * version text is rebuilt each time the object is saved to a QueuedObject. On load, the stored
 * text is read back as it is.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Objects
{
  [Serializable]
  public class VersionValidation : AbstractObject
  {
    public VersionValidation() : base()
    {
    }

    public Guid CacheInstanceId { get; set; }
    public int DatabaseMajor { get; set; }
    public int DatabaseMinor { get; set; }
    public int DatabaseRevision { get; set; }
    public int DatabaseBuild { get; set; }
    public VersionVerificationLevel VersionVerificationLevel { get; set; }

    public string VersionString { get; set; }

    public void SetVersionString()
    {
      VersionString = DatabaseMajor.ToString() + '.' + DatabaseMinor.ToString() + '.' + DatabaseRevision.ToString() + '.' + DatabaseBuild.ToString();
    }

    public int[] GetVersionIntArray()
    {
      // Order is major, minor, revision, build, the same order used by the version string.
      return new int[] { DatabaseMajor, DatabaseMinor, DatabaseRevision, DatabaseBuild };
    }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      // Rebuilds VersionString first, so the stored text always matches the four numbers saved
      // with it.
      SetVersionString();
      queuedObject.Add("DatabaseMajor", DatabaseMajor);
      queuedObject.Add("DatabaseMinor", DatabaseMinor);
      queuedObject.Add("DatabaseRevision", DatabaseRevision);
      queuedObject.Add("DatabaseBuild", DatabaseBuild);
      queuedObject.Add("VersionVerificationLevel", VersionVerificationLevel);
      queuedObject.Add("VersionString", VersionString);
      queuedObject.Add("CacheInstanceId", CacheInstanceId);
      return queuedObject;
    }

    public override void LoadFromQueuedObject(QueuedObject _queuedObject)
    {
      base.LoadFromQueuedObject(_queuedObject);
      DatabaseMajor = _queuedObject.GetInt("DatabaseMajor");
      DatabaseMinor = _queuedObject.GetInt("DatabaseMinor");
      DatabaseRevision = _queuedObject.GetInt("DatabaseRevision");
      DatabaseBuild = _queuedObject.GetInt("DatabaseBuild");
      VersionVerificationLevel = _queuedObject.GetEnum<VersionVerificationLevel>("VersionVerificationLevel");
      // Taken as stored rather than rebuilt, so it stays as written even if the numbers differ.
      VersionString = _queuedObject.GetString("VersionString");
      CacheInstanceId = _queuedObject.GetGuid("CacheInstanceId");
    }

    #endregion IQueueSerializable Members

    public static readonly int DB_VERSION = 1;
  }
}
