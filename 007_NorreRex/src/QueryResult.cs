using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

namespace NorreRex
{
    /// <summary>
    /// The data structure that is returned from SearchAgent when the search results are returned.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class QueryResult : AbstractObject
    {
        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the QueryResult class.
        /// </summary>
        public QueryResult()
        {
        }

        /// <summary>
        /// Copies the audit fields, location, descriptors, status and aggregate fields from the
        /// data object. The timestamp is taken from its last-modified time, and the name,
        /// description, distance, tile, aggregate count and indexed parameters stay unset.
        /// </summary>
        public QueryResult(DataObject dataObject)
        {
            //inherited from AbstractObject
            LastModifiedBySystemUserGuid = dataObject.LastModifiedBySystemUserGuid;
            LastModifiedDateTime = dataObject.LastModifiedDateTime;
            CreatedBySystemUserGuid = dataObject.CreatedBySystemUserGuid;
            CreatedDateTime = dataObject.CreatedDateTime;
            InternalObjectTypeName = dataObject.InternalObjectTypeName;
            InternalObjectTypeGuid = dataObject.InternalObjectTypeGuid;
            //end inherited from AbstractObject
            InternalObjectGuid = dataObject.Guid;
            Altitude = dataObject.Altitude;
            Latitude = dataObject.Latitude;
            Longitude = dataObject.Longitude;
            // DateTimeStamp mirrors the last-modified time rather than the creation time.
            DateTimeStamp = dataObject.LastModifiedDateTime;
            DataObjectType = new BiomeType(dataObject.DataObjectType);
            ImageGuid = dataObject.ImageGuid;
            SecondaryImageGuid = dataObject.SecondaryImageGuid;
            ObjectDescriptor1 = dataObject.ObjectDescriptor1;
            ObjectDescriptor2 = dataObject.ObjectDescriptor2;
            ObjectDescriptor3 = dataObject.ObjectDescriptor3;
            ObjectDescriptor4 = dataObject.ObjectDescriptor4;
            ObjectDescriptor5 = dataObject.ObjectDescriptor5;
            ObjectDescriptor6 = dataObject.ObjectDescriptor6;
            ObjectDescriptor7 = dataObject.ObjectDescriptor7;
            ObjectDescriptor8 = dataObject.ObjectDescriptor8;
            PrimarySortValue = dataObject.PrimarySortValue;
            SequenceNumber = dataObject.SequenceNumber;
            Status = dataObject.Status;
            ParentGuid = dataObject.ParentGuid;
            AggregateStatus = dataObject.AggregateStatus;
            AggregateCreatedByDeviceId = dataObject.AggregateCreatedByDeviceId;
            AggregateCreatedBySystemUserGuid = dataObject.AggregateCreatedBySystemUserGuid;
            AggregateCreatedDateTime = dataObject.AggregateCreatedDateTime;
            AggregateLastModifiedByDeviceId = dataObject.AggregateLastModifiedByDeviceId;
            AggregateLastModifiedBySystemUserGuid = dataObject.AggregateLastModifiedBySystemUserGuid;
            AggregateLastModifiedDateTime = dataObject.AggregateLastModifiedDateTime;

         }

        #endregion Constructors

        #region Properties (48)

        /// <summary>
        /// This indicates whether or not this was selected.
        /// </summary>
        /// <value>
        /// The selected.
        /// </value>
        public bool Selected { get; set; }

        /// <summary>
        /// This indicates whether or not this is a remote result.
        /// </summary>
        /// <value>
        /// The remote result flag.
        /// </value>
        public bool RemoteResult { get; set; }
        
        /// <summary>
        /// 	Gets or sets the name.
        /// </summary>
        /// <value> The name. </value>
        public String Name { get; set; }

        /// <summary>
        /// 	Gets or sets the description.
        /// </summary>
        /// <value> The description. </value>
        public String Description { get; set; }

        /// <summary>
        /// Gets or sets the parent ID.
        /// </summary>
        /// <value>
        /// The parent ID.
        /// </value>
        public Guid? ParentGuid { get; set; }

        /// <summary>
        /// 	Gets or sets the distance.
        /// </summary>
        /// <value> The distance. </value>
        public Distance Distance { get; set; }

        /// <summary>
        /// 	Gets or sets the name of the type.
        /// </summary>
        /// <value> The name of the type. </value>
        public String InternalObjectTypeName { get; set; }
        
        /// <summary>
        /// 	Gets or sets the internalObjectTypeGuid.
        /// </summary>
        /// <value> The type Guid. </value>
        public Guid? InternalObjectTypeGuid { get; set; }

        /// <summary>
        /// 	Gets or sets the altitude.
        /// </summary>
        /// <value> The altitude. </value>
        public double? Altitude { get; set; }

        /// <summary>
        /// 	Gets or sets the latitude.
        /// </summary>
        /// <value> The latitude. </value>
        public double? Latitude { get; set; }

        /// <summary>
        /// 	Gets or sets the longitude.
        /// </summary>
        /// <value> The longitude. </value>
        public double? Longitude { get; set; }

        /// <summary>
        /// 	Gets or sets the date time stamp.
        /// </summary>
        /// <value> The date time stamp. </value>
        public DateTime DateTimeStamp { get; set; }

        /// <summary>
        /// 	Gets or sets the guid.
        /// </summary>
        /// <value> The guid. </value>
        public Guid InternalObjectGuid { get; set; }

        /// <summary>
        /// Gets or sets the type of the data object.
        /// </summary>
        /// <value>
        /// The type of the data object.
        /// </value>
        public BiomeType DataObjectType { get; set; }
        
        /// <summary>
        /// Not written by XmlSerializer, but still carried through the queue by GetQueuedObject and
        /// LoadFromQueuedObject.
        /// </summary>
        [XmlIgnore]
        public object ObjectInstance { get; set; }

        /// <summary>
        /// Gets or sets the primary sort value.
        /// </summary>
        /// <value>
        /// The primary sort value.
        /// </value>
        public object PrimarySortValue { get; set; }
        
        /// <summary>
        /// Gets or sets the created date time.
        /// </summary>
        /// <value>
        /// The created date time.
        /// </value>
        public DateTime CreatedDateTime { get; set; }
        
        /// <summary>
        /// Gets or sets the last modified date time.
        /// </summary>
        /// <value>
        /// The last modified date time.
        /// </value>
        public DateTime LastModifiedDateTime { get; set; }
        
        /// <summary>
        /// Gets or sets the created by system user guid.
        /// </summary>
        /// <value>
        /// The created by system user guid.
        /// </value>
        public Guid CreatedBySystemUserGuid { get; set; }
        
        /// <summary>
        /// Gets or sets the last modified by system user guid.
        /// </summary>
        /// <value>
        /// The last modified by system user guid.
        /// </value>
        public Guid LastModifiedBySystemUserGuid { get; set; }
        
        /// <summary>
        /// 	Gets or sets the image file guid.
        /// </summary>
        /// <value> The image file guid. </value>
        public Guid? ImageGuid { get; set; }

        /// <summary>
        /// 	Gets or sets the secondary image file guid.
        /// </summary>
        /// <value> The image file guid. </value>
        public Guid? SecondaryImageGuid { get; set; }

        /// <summary>
        /// 	Gets or sets the first descriptor.
        /// </summary>
        /// <value> The object descriptor1. </value>
        public String ObjectDescriptor1 { get; set; }

        /// <summary>
        /// 	Gets or sets the object descriptor2.
        /// </summary>
        /// <value> The object descriptor2. </value>
        public String ObjectDescriptor2 { get; set; }
        
        /// <summary>
        /// 	Gets or sets the object descriptor3.
        /// </summary>
        /// <value> The object descriptor3. </value>
        public String ObjectDescriptor3 { get; set; }
        
        /// <summary>
        /// 	Gets or sets the object descriptor4.
        /// </summary>
        /// <value> The object descriptor4. </value>
        public String ObjectDescriptor4 { get; set; }
        
        /// <summary>
        /// 	Gets or sets the object descriptor5.
        /// </summary>
        /// <value> The object descriptor5. </value>
        public String ObjectDescriptor5 { get; set; }
        
        /// <summary>
        /// 	Gets or sets the object descriptor6.
        /// </summary>
        /// <value> The object descriptor6. </value>
        public String ObjectDescriptor6 { get; set; }
        
        /// <summary>
        /// 	Gets or sets the object descriptor7.
        /// </summary>
        /// <value> The object descriptor7. </value>
        public String ObjectDescriptor7 { get; set; }
        
        /// <summary>
        /// 	Gets or sets the object descriptor8.
        /// </summary>
        /// <value> The object descriptor8. </value>
        public String ObjectDescriptor8 { get; set; }

        /// <summary>
        /// Gets or sets the tile ID.
        /// </summary>
        /// <value>
        /// The tile ID.
        /// </value>
        public String TileID { get; set; }
        
        /// <summary>
        /// 	Gets or sets the sequence number.
        /// </summary>
        /// <value> The sequence number. </value>
        public Int32? SequenceNumber { get; set; }
        
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value> 
        /// The status.
        /// </value>
        public Status Status { get; set; }


        /// <summary>
        /// Gets or sets the aggregate count.
        /// </summary>
        /// <value>
        /// The aggregate count.
        /// </value>
        public int AggregateCount { get; set; }

        /// <summary>
        /// Gets or sets the aggregate status.
        /// </summary>
        /// <value>
        /// The aggregate status.
        /// </value>
        public Status AggregateStatus { get; set; }

        /// <summary>
        /// Gets or sets the aggregate created by device id.
        /// </summary>
        /// <value>
        /// The aggregate created by device id.
        /// </value>
        public string AggregateCreatedByDeviceId { get; set; }

        /// <summary>
        /// Gets or sets the aggregate created by system user guid.
        /// </summary>
        /// <value>
        /// The aggregate created by system user guid.
        /// </value>
        public Guid? AggregateCreatedBySystemUserGuid { get; set; }

        /// <summary>
        /// Gets or sets the aggregate created date time.
        /// </summary>
        /// <value>
        /// The aggregate created date time.
        /// </value>
        public DateTime? AggregateCreatedDateTime { get; set; }

        /// <summary>
        /// Gets or sets the aggregate last modified by device id.
        /// </summary>
        /// <value>
        /// The aggregate last modified by device id.
        /// </value>
        public string AggregateLastModifiedByDeviceId { get; set; }

        /// <summary>
        /// Gets or sets the aggregate last modified by system user guid.
        /// </summary>
        /// <value>
        /// The aggregate last modified by system user guid.
        /// </value>
        public Guid? AggregateLastModifiedBySystemUserGuid { get; set; }

        /// <summary>
        /// Gets or sets the aggregate last modified date time.
        /// </summary>
        /// <value>
        /// The aggregate last modified date time.
        /// </value>
        public DateTime? AggregateLastModifiedDateTime { get; set; }

        /// <summary>
        /// Gets or sets the internal document bytes for storage via queuing
        /// </summary>
        /// <value>
        /// Bytes that represent the document.
        /// </value>
        public byte[] InternalDocumentBytes { get; set; }

        /// <summary>
        /// Gets or sets the internal document for in-memory storage
        /// </summary>
        /// <value>
        /// An internal in-memory representation of the associated document.
        /// </value>
        public AbstractDocument InternalDocument { get; set; }

        /// <summary>
        /// Gets or sets the indexed params that are
        /// part of the search results.
        /// </summary>
        /// <value> The Guid of the object and the value of the indexed parameter. </value>
        public Dictionary<Guid, long> IndexedParamsLong { get; set; }

        /// <summary>
        /// Gets or sets the indexed params that are
        /// part of the search results.
        /// </summary>
        /// <value> The Guid of the object and the value of the indexed parameter. </value>
        public Dictionary<Guid, String> IndexedParamsString { get; set; }

        /// <summary>
        /// Gets or sets the indexed params that are
        /// part of the search results.
        /// </summary>
        /// <value> The Guid of the object and the value of the indexed parameter. </value>
        public Dictionary<Guid, MultiStringValue> IndexedParamsStringMulti { get; set; }

        /// <summary>
        /// Gets or sets the indexed params that are
        /// part of the search results.
        /// </summary>
        /// <value> The Guid of the object and the value of the indexed parameter. </value>
        public Dictionary<Guid, double> IndexedParamsDouble { get; set; }

        /// <summary>
        /// Gets or sets the indexed params that are
        /// part of the search results.
        /// </summary>
        /// <value> The Guid of the object and the value of the indexed parameter. </value>
        public Dictionary<Guid, DateTime> IndexedParamsDateTime { get; set; }

        /// <summary>
        /// Gets the indexed parameter.
        /// </summary>
        /// <param name="_questionTypeGuid">The question type guid.</param>
        /// <returns></returns>
        public object GetIndexedParam(Guid _questionTypeGuid)
        {
            // The dictionaries are checked in a fixed order of long, string, multi-string, double
            // and date, so if a guid appears in more than one, the first match in that order wins.
            if (IndexedParamsLong != null && IndexedParamsLong.ContainsKey(_questionTypeGuid))
            {
                return IndexedParamsLong[_questionTypeGuid];
            }
            if (IndexedParamsString != null && IndexedParamsString.ContainsKey(_questionTypeGuid))
            {
                return IndexedParamsString[_questionTypeGuid];
            }
            if (IndexedParamsStringMulti != null && IndexedParamsStringMulti.ContainsKey(_questionTypeGuid))
            {
                return IndexedParamsStringMulti[_questionTypeGuid];
            }
            if (IndexedParamsDouble != null && IndexedParamsDouble.ContainsKey(_questionTypeGuid))
            {
                return IndexedParamsDouble[_questionTypeGuid];
            }
            if (IndexedParamsDateTime != null && IndexedParamsDateTime.ContainsKey(_questionTypeGuid))
            {
                return IndexedParamsDateTime[_questionTypeGuid];
            }
            // Null means the guid is in none of the dictionaries, or every dictionary is null.
            return null;
        }

        #endregion Properties

        #region Comparer

        /// <summary>
        /// Sorts query results either by a configured order of one indexed parameter's text values
        /// or by the first descriptor.
        /// </summary>
        public class Comparer : IComparer<QueryResult>
        {
            public Guid QuestionTypeGuid { get; set; }
            public List<string> LookupOrder { get; set; }

            #region IComparer<QueryResult> Members

            public int Compare(QueryResult x, QueryResult y)
            {
                // Lookup ordering applies only when both a question type and an order list are
                // set; otherwise results fall back to ordering by ObjectDescriptor1.
                if (QuestionTypeGuid != Guid.Empty && LookupOrder != null)
                {
                    // GetIndexedParam returns null when no dictionary holds the guid, and ToString
                    // is then called on that null, so every compared result must carry a value for
                    // QuestionTypeGuid.
                    string xVal = x.GetIndexedParam(QuestionTypeGuid).ToString();
                    string yVal = y.GetIndexedParam(QuestionTypeGuid).ToString();

                    // Orders by position in LookupOrder, so a value missing from the list gets
                    // IndexOf -1 and sorts ahead of every listed value. With LookupOrder
                    // ["Low","High"], "High" against "Low" gives 1 - 0 = 1.
                    return LookupOrder.IndexOf(xVal) - LookupOrder.IndexOf(yVal);
                }
                // String.Compare treats null as less than any string, so results with no first
                // descriptor sort first.
                return String.Compare(x.ObjectDescriptor1, y.ObjectDescriptor1);
            }

            #endregion
        }

        #endregion Comparer

        #region IQueueSerializable Members

        /// <summary>
        /// The key names written here must match the keys LoadFromQueuedObject reads back, or the
        /// field is lost on reload.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("Name", Name);
            queuedObject.Add("Description", Description);
            queuedObject.Add("ParentGuid", ParentGuid);
            queuedObject.Add("Distance", Distance);
            queuedObject.Add("InternalObjectTypeName", InternalObjectTypeName);
            queuedObject.Add("InternalObjectTypeGuid", InternalObjectTypeGuid);
            queuedObject.Add("Altitude", Altitude);
            queuedObject.Add("Latitude", Latitude);
            queuedObject.Add("Longitude", Longitude);
            queuedObject.Add("DateTimeStamp", DateTimeStamp);
            queuedObject.Add("InternalObjectGuid", InternalObjectGuid);
            queuedObject.Add("DataObjectType", DataObjectType);
            queuedObject.Add("ObjectInstance", ObjectInstance);
            queuedObject.Add("PrimarySortValue", PrimarySortValue);
            queuedObject.Add("CreatedDateTime", CreatedDateTime);
            queuedObject.Add("LastModifiedDateTime", LastModifiedDateTime);
            queuedObject.Add("CreatedBySystemUserGuid", CreatedBySystemUserGuid);
            queuedObject.Add("LastModifiedBySystemUserGuid", LastModifiedBySystemUserGuid);
            queuedObject.Add("ImageGuid", ImageGuid);
            queuedObject.Add("SecondaryImageGuid", SecondaryImageGuid);
            queuedObject.Add("ObjectDescriptor1", ObjectDescriptor1);
            queuedObject.Add("ObjectDescriptor2", ObjectDescriptor2);
            queuedObject.Add("ObjectDescriptor3", ObjectDescriptor3);
            queuedObject.Add("ObjectDescriptor4", ObjectDescriptor4);
            queuedObject.Add("ObjectDescriptor5", ObjectDescriptor5);
            queuedObject.Add("ObjectDescriptor6", ObjectDescriptor6);
            queuedObject.Add("ObjectDescriptor7", ObjectDescriptor7);
            queuedObject.Add("ObjectDescriptor8", ObjectDescriptor8);
            queuedObject.Add("TileID", TileID);
            queuedObject.Add("SequenceNumber", SequenceNumber);
            queuedObject.Add("Status", Status);
            queuedObject.Add("AggregateCount", AggregateCount);
            queuedObject.Add("AggregateStatus", AggregateStatus);
            queuedObject.Add("AggregateCreatedByDeviceId", AggregateCreatedByDeviceId);
            queuedObject.Add("AggregateCreatedBySystemUserGuid", AggregateCreatedBySystemUserGuid);
            queuedObject.Add("AggregateCreatedDateTime", AggregateCreatedDateTime);
            queuedObject.Add("AggregateLastModifiedByDeviceId", AggregateLastModifiedByDeviceId);
            queuedObject.Add("AggregateLastModifiedBySystemUserGuid", AggregateLastModifiedBySystemUserGuid);
            queuedObject.Add("AggregateLastModifiedDateTime", AggregateLastModifiedDateTime);
            queuedObject.AddDictionary<Guid, long>("IndexedParamsLong", IndexedParamsLong);
            queuedObject.AddDictionary<Guid, string>("IndexedParamsString", IndexedParamsString);
            queuedObject.AddDictionary<Guid, MultiStringValue>("IndexedParamsStringMulti", IndexedParamsStringMulti);
            queuedObject.AddDictionary<Guid, double>("IndexedParamsDouble", IndexedParamsDouble);
            queuedObject.AddDictionary<Guid, DateTime>("IndexedParamsDateTime", IndexedParamsDateTime);
            // Add the internal document for local storage if in memory representation available
            if (InternalDocument != null)
            {
                // When both forms are present only the in-memory document is written, and the byte
                // form is dropped.
                queuedObject.Add("InternalDocument", InternalDocument);
            }
            else if (InternalDocumentBytes != null)
            {
                // Add the internal document if bytes are available
                queuedObject.Add("InternalDocumentBytes", InternalDocumentBytes);
            }
            // Written last. A queue saved before this key existed is still read, because the
            // loader falls back to false.
            queuedObject.Add("RemoteResult", RemoteResult);


            return queuedObject;
        }

        /// <summary>
        /// The base values are loaded first, so the audit fields read below override whatever the
        /// base set for the same names.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            Name = _queuedObject.GetString("Name");
            Description = _queuedObject.GetString("Description");
            Distance = _queuedObject.GetObject<Distance>("Distance");
            DataObjectType = _queuedObject.GetObject<BiomeType>("DataObjectType");
            // ParentGuid is written from a nullable value but read back with GetGuid, while the
            // aggregate guids use GetNullableGuid.
            ParentGuid = _queuedObject.GetGuid("ParentGuid");
            InternalObjectTypeName = _queuedObject.GetString("InternalObjectTypeName");
            InternalObjectTypeGuid = _queuedObject.GetGuid("InternalObjectTypeGuid");
            Altitude = _queuedObject.GetNullableDouble("Altitude");
            Latitude = _queuedObject.GetNullableDouble("Latitude");
            Longitude = _queuedObject.GetNullableDouble("Longitude");
            DateTimeStamp = _queuedObject.GetDate("DateTimeStamp");
            InternalObjectGuid = _queuedObject.GetGuid("InternalObjectGuid");
            CreatedDateTime = _queuedObject.GetDate("CreatedDateTime");
            LastModifiedDateTime = _queuedObject.GetDate("LastModifiedDateTime");
            CreatedBySystemUserGuid = _queuedObject.GetGuid("CreatedBySystemUserGuid");
            LastModifiedBySystemUserGuid = _queuedObject.GetGuid("LastModifiedBySystemUserGuid");
            ImageGuid = _queuedObject.GetGuid("ImageGuid");
            SecondaryImageGuid = _queuedObject.GetGuid("SecondaryImageGuid");
            ObjectDescriptor1 = _queuedObject.GetString("ObjectDescriptor1");
            ObjectDescriptor2 = _queuedObject.GetString("ObjectDescriptor2");
            ObjectDescriptor3 = _queuedObject.GetString("ObjectDescriptor3");
            ObjectDescriptor4 = _queuedObject.GetString("ObjectDescriptor4");
            ObjectDescriptor5 = _queuedObject.GetString("ObjectDescriptor5");
            ObjectDescriptor6 = _queuedObject.GetString("ObjectDescriptor6");
            ObjectDescriptor7 = _queuedObject.GetString("ObjectDescriptor7");
            ObjectDescriptor8 = _queuedObject.GetString("ObjectDescriptor8");
            TileID = _queuedObject.GetString("TileID");
            // SequenceNumber is nullable on the object, but here it is read with GetInt.
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            PrimarySortValue = _queuedObject.GetObject("PrimarySortValue");
            ObjectInstance = _queuedObject.GetObject("ObjectInstance");
            AggregateCount = _queuedObject.GetInt("AggregateCount");
            AggregateStatus = _queuedObject.GetEnum<Status>("AggregateStatus");
            AggregateCreatedByDeviceId = _queuedObject.GetString("AggregateCreatedByDeviceId");
            AggregateCreatedBySystemUserGuid = _queuedObject.GetNullableGuid("AggregateCreatedBySystemUserGuid");
            AggregateCreatedDateTime = _queuedObject.GetNullableDate("AggregateCreatedDateTime");
            AggregateLastModifiedByDeviceId = _queuedObject.GetString("AggregateLastModifiedByDeviceId");
            AggregateLastModifiedBySystemUserGuid = _queuedObject.GetNullableGuid("AggregateLastModifiedBySystemUserGuid");
            AggregateLastModifiedDateTime = _queuedObject.GetNullableDate("AggregateLastModifiedDateTime");
            IndexedParamsLong = _queuedObject.GetDictionary<Guid, long>("IndexedParamsLong");
            IndexedParamsString = _queuedObject.GetDictionary<Guid, string>("IndexedParamsString");
            IndexedParamsStringMulti = _queuedObject.GetDictionary<Guid, MultiStringValue>("IndexedParamsStringMulti");
            IndexedParamsDouble = _queuedObject.GetDictionary<Guid, double>("IndexedParamsDouble");
            IndexedParamsDateTime = _queuedObject.GetDictionary<Guid, DateTime>("IndexedParamsDateTime");
            // This will grab the document if it's available
            InternalDocument = _queuedObject.GetObject<AbstractDocument>("InternalDocument");
            // Grab the bytes, we may not have the object instance
            InternalDocumentBytes = _queuedObject.GetByteArray("InternalDocumentBytes");
            // Deserialize the document if we've got it, so we don't have to do it multiple times elsewhere.
            if (InternalDocument == null && InternalDocumentBytes != null)
            {
                // The bytes are decoded once at load time, so later readers can use
                // InternalDocument directly.
                var docQueue = QueuedObject.DeserializeFromBytes(InternalDocumentBytes, true);
                // Clearing the bytes leaves the document as the single copy, and the next save
                // then writes the document instead of the bytes.
                InternalDocumentBytes = null; // Set to null to defer regenerating when needed
                InternalDocument = QueuedObject.GetObject<AbstractDocument>(docQueue);
            }
            // We just need the typename in one spot rather than passing the same thing twice
            if (InternalDocument != null)
            {
                // Whenever a document is present, the stored DataObjectType is replaced with the
                // document's runtime type, so the type written to the queue is only used when
                // there is no document.
                DataObjectType = new BiomeType(InternalDocument.GetType());
            }
            // Defaults to false for queued data that lacks the RemoteResult key.
            RemoteResult = _queuedObject.GetBool("RemoteResult", false);
        }

        #endregion IQueueSerializable Members
    }
}
