using System;
using System.Xml.Serialization;

using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Represents the position of an Item at a given time.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace="http://vendor.example/")]
    [Obsolete]
    public class ItemPosition : Position, IBiomeCopy<ItemPosition>
    {
        /// <summary>
        /// Generic constructor for ItemPosition class.
        /// </summary>
        public ItemPosition()
            : base()
        {
            // A new position starts with no item or user and begins now.
            ItemGuid = Guid.Empty;
            SystemUserGuid = Guid.Empty;
            StartDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// ItemPosition constructor that takes a position as it's
        /// source and applies ot the values over index to that source.
        /// 
        /// This should only be used when creating a new object from the 
        /// base.
        /// </summary>
        /// <param name="position">Position -- Source for the ItemPosition.</param>
        public ItemPosition(Position position)
        {
            // ItemGuid is taken from the position's own Guid, so the item and the position share
            // one identifier.
            this.ItemGuid = position.Guid;
            this.SystemUserGuid = Guid.Empty;
            this.DataSource = position.DataSource;
            this.Elevation = position.Elevation;
            this.Guid = position.Guid;
            this.Heading = position.Heading;
            this.HorizontalDilutionOfPrecision = position.HorizontalDilutionOfPrecision;
            this.Latitude = position.Latitude;
            this.Longitude = position.Longitude;
            this.NumberOfSatellites = position.NumberOfSatellites;
            this.PositionDilutionOfPrecision = position.PositionDilutionOfPrecision;
            this.Speed = position.Speed;
            this.TimeDilutionOfPrecision = position.TimeDilutionOfPrecision;
            this.UTCDateTime = position.UTCDateTime;
            this.VerticalDilutionOfPrecision = position.VerticalDilutionOfPrecision;

            // The start time is the moment of creation, not the position's UTCDateTime.
            this.StartDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Copies the measured values but clears both Guid and ItemGuid, so the copy is not tied to
        /// the source record or its item. The start and end times and Superseded are kept.
        /// </summary>
        public ItemPosition(ItemPosition source)
        {
            this.ItemGuid = Guid.Empty;
            this.SystemUserGuid = Guid.Empty;
            this.DataSource = source.DataSource;
            this.Elevation = source.Elevation;
            this.Guid = Guid.Empty;
            this.Heading = source.Heading;
            this.HorizontalDilutionOfPrecision = source.HorizontalDilutionOfPrecision;
            this.Latitude = source.Latitude;
            this.Longitude = source.Longitude;
            this.NumberOfSatellites = source.NumberOfSatellites;
            this.PositionDilutionOfPrecision = source.PositionDilutionOfPrecision;
            this.Speed = source.Speed;
            this.TimeDilutionOfPrecision = source.TimeDilutionOfPrecision;
            this.UTCDateTime = source.UTCDateTime;
            this.VerticalDilutionOfPrecision = source.VerticalDilutionOfPrecision;

            this.StartDateTime = source.StartDateTime;
            this.EndDateTime = source.EndDateTime;
            this.Superseded = source.Superseded;
        }

        /// <summary>
        /// Guid of the system user who is the source of this ItemPosition.
        /// </summary>
        public Guid SystemUserGuid { get; set; }
        /// <summary>
        /// Guid of the item this ItemPosition is tied to.
        /// </summary>
        public Guid ItemGuid { get; set; }
        /// <summary>
        /// UTC DateTime of when this position started.
        /// </summary>
        public DateTime StartDateTime { get; set; }
        /// <summary>
        /// Not superseded by default; EndDateTime is only meaningful once this is set.
        /// </summary>
        public Boolean Superseded { get; set; }
        /// <summary>
        /// UTC DateTime of when this position was superseded or expired.
        /// </summary>
        public DateTime EndDateTime { get; set; }
        


#region IBiomeCopy Interface
        /// <summary>
        /// Copies through the queued form, so Guid and ItemGuid are kept, unlike the copy
        /// constructor.
        /// </summary>
        public ItemPosition Copy()
        {
           return QueuedObjectHelper.CopyObject<ItemPosition>(this);
        }
#endregion IBiomeCopy Interface


        #region IQueueSerializable interface
        /// <summary>
        /// Returns the queued object version of this ItemPosition class.
        /// </summary>
        /// <returns>QueuedObject -- Queued version of ItemPosition object.</returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _fwo = base.GetQueuedObject();
            _fwo.SetTypeName(GetType());

            _fwo.Add("SystemUserGuid", SystemUserGuid);
            _fwo.Add("ItemGuid", ItemGuid);
            _fwo.Add("StartDateTime", StartDateTime);
            _fwo.Add("Superseded", Superseded);
            _fwo.Add("EndDateTime", EndDateTime);
            
            return _fwo;
        }

        /// <summary>
        /// Populates this ItemPosition class based on its queued version.
        /// </summary>
        /// <param name="queuedObject">QueuedObject -- Queued version of ItemPosition object.</param>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);

            SystemUserGuid = queuedObject.GetGuid("SystemUserGuid");
            ItemGuid = queuedObject.GetGuid("ItemGuid");
            // The dates are read as stored; nothing here converts them to UTC.
            StartDateTime = queuedObject.GetDate("StartDateTime");
            Superseded = queuedObject.GetBool("Superseded");
            EndDateTime = queuedObject.GetDate("EndDateTime");
        }
        #endregion IQueueSerializable interface
    }
}
