/*
 * Position reading linked to a system user, with the time the reading was recorded. New instances
 * start active and stamped with the current UTC time. A second constructor takes the reading
 * fields from an existing Position. SystemUserGuid and ReadingDateTime go to and from a
 * QueuedObject after the Position fields.
 */
using System;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
  [Serializable]
  [XmlRoot(Namespace = "http://melvedex.com/")]
  public class SystemUserPosition : Position
  {
    public SystemUserPosition()
      : base()
    {
      Active = true;
      ReadingDateTime = DateTime.UtcNow;
    }

    /// <summary>
    /// The reading fields, the Guid included, come from the given Position, but Active is forced to
    /// true and ReadingDateTime is stamped now instead of being copied. UTCDateTime keeps the
    /// source's own time. SystemUserGuid is left empty for the caller to set.
    /// </summary>
    public SystemUserPosition(Position _position)
    {
      this.Active = true;
      this.ReadingDateTime = DateTime.UtcNow;
      this.DataSource = _position.DataSource;
      this.Elevation = _position.Elevation;
      this.Guid = _position.Guid;
      this.Heading = _position.Heading;
      this.HorizontalDilutionOfPrecision = _position.HorizontalDilutionOfPrecision;
      this.Latitude = _position.Latitude;
      this.Longitude = _position.Longitude;
      this.NumberOfSatellites = _position.NumberOfSatellites;
      this.PositionDilutionOfPrecision = _position.PositionDilutionOfPrecision;
      this.TimeDilutionOfPrecision = _position.TimeDilutionOfPrecision;
      this.Speed = _position.Speed;
      this.VerticalDilutionOfPrecision = _position.VerticalDilutionOfPrecision;
      this.DeviceId = _position.DeviceId;
      this.UTCDateTime = _position.UTCDateTime;
    }

    public Guid SystemUserGuid { get; set; }
    /// <summary>
    /// Time this object recorded the reading, separate from UTCDateTime, which comes from the
    /// position data.
    /// </summary>
    public DateTime ReadingDateTime { get; set; }

    #region IQueueSerializable Members

    public override QueuedObject GetQueuedObject()
    {
      QueuedObject queuedObject = base.GetQueuedObject();
      queuedObject.SetTypeName(GetType());
      queuedObject.Add("SystemUserGuid", SystemUserGuid);
      queuedObject.Add("ReadingDateTime", ReadingDateTime);
      return queuedObject;
    }

    public override void LoadFromQueuedObject(QueuedObject queuedObject)
    {
      base.LoadFromQueuedObject(queuedObject);
      SystemUserGuid = queuedObject.GetGuid("SystemUserGuid");
      ReadingDateTime = queuedObject.GetDate("ReadingDateTime");
    }

    #endregion IQueueSerializable Members
  }
}
