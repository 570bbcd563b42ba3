/*
 * Wraps any stored object as a generic record. The object itself sits serialized in Data,
 * optionally with a second part in DataExtended. The surrounding fields hold what lists and
 * searches can use without unpacking it: descriptors, location, keys, relationships, status and
 * aggregate values. GetObject turns the bytes back into a typed object, merges the extended part,
 * runs migration where needed, and copies the aggregate values onto documents.
 * ApplyObjectDescriptors fills the display fields from a descriptor set, and the record itself
 * round-trips through QueuedObject.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorreRex.Database;
using NorreRex.Helpers;
using NorreRex.Objects.Constants;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    public class DataObject : AbstractTrackedObject, IBonIdentified
    {
        /// <summary>
        /// Keys and Relationships start as empty lists so callers can add to them at once, and a
        /// new record starts as Incomplete.
        /// </summary>
        public DataObject()
        {
            Keys = new List<DataKey>();
            Relationships = new List<DataRelationship>();
            Status = Status.Incomplete;
        }

        public QueuedObject InternalQueuedObject { get; set; }


        public string InternalObjectTypeName { get; set; }
        public Guid? InternalObjectTypeGuid { get; set; }

        // Location of the stored object.

        public double? Altitude { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }


        /// <summary>
        /// Relationships for the data object (Foreign Keys).
        /// </summary>
        public List<DataKey> Keys { get; set; }

        /// <summary>
        /// Relationships for the data object (Parent/Child links).
        /// </summary>
        public List<DataRelationship> Relationships { get; set; }

        public DateTime DateTimeStamp { get; set; }

        /// <summary>
        /// Serialized bytes of the wrapped object, read by GetObject.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Additional serialized part, which GetObject merges into the object when it is
        /// IHeavyQueuedSerializable.
        /// </summary>
        public byte[] DataExtended { get; set; }

        public Guid InternalObjectGuid { get; set; }

        public Type DataObjectType { get; set; }

        /// <summary>
        /// Deserializes Data and builds a T from it. If Data yields no queued object, the result is
        /// default(T) and every later step is skipped. For a heavy object with DataExtended
        /// present, the extended part is merged in. Then, if the stored version differs from
        /// CURRENT_OBJECT_VERSION, the object is given that version and migrated. Without
        /// DataExtended, neither merge nor migration happens.
        /// </summary>
        public T GetObject<T>()
        {
            T obj = default(T);
            var qo = QueuedObject.DeserializeFromBytes(Data, true);
            string qoVersion = null;

            if (qo != null)
            {
                if (qo.ContainsKey("QOVersion"))
                {
                    // The version is kept as text so it can be compared with
                    // CURRENT_OBJECT_VERSION after the merge.
                    qoVersion = qo["QOVersion"].ToString();
                }

                obj = QueuedObject.GetObject<T>(qo);

            }


            // Migrate runs only after the merge, so it sees the extended values as well.
            if (obj is IHeavyQueuedSerializable)
            {
                if (DataExtended != null)
                {
                    var qoExtended = QueuedObject.DeserializeFromBytes(DataExtended, true);
                    ((IHeavyQueuedSerializable)obj).Merge(qoExtended);
                    // The version read from Data is set on the object before Migrate is called.
                    if (qoVersion != CURRENT_OBJECT_VERSION)
                    {
                        (obj as AbstractObject).QOVersion = qoVersion;
                        (obj as AbstractObject).Migrate();
                    }

                }
            }

            // The aggregate values belong to this record rather than to Data, so they are copied
            // onto any result that is an AbstractDocument.
            var doc = obj as AbstractDocument;
            if (doc != null)
            {
                doc.AggregateCount = AggregateCount;
                doc.AggregateStatus = AggregateStatus;
                doc.AggregateLastModifiedByDeviceId = AggregateLastModifiedByDeviceId;
                doc.AggregateLastModifiedBySystemUserGuid = AggregateLastModifiedBySystemUserGuid;
                doc.AggregateLastModifiedDateTime = AggregateLastModifiedDateTime;
                doc.AggregateCreatedByDeviceId = AggregateCreatedByDeviceId;
                doc.AggregateCreatedBySystemUserGuid = AggregateCreatedBySystemUserGuid;
                doc.AggregateCreatedDateTime = AggregateCreatedDateTime;
            }

            return obj;
        }

        /// <summary>
        /// A value a list can sort by; it is written and read back as a plain object.
        /// </summary>
        public Object PrimarySortValue { get; set; }



// Guid link to the device the local image is stored on.
        public Guid? ImageGuid { get; set; }

// Guid link to the device the alternate local image is stored on.
        public Guid? SecondaryImageGuid { get; set; }

// 8 descriptor strings
        public string ObjectDescriptor1 { get; set; }
        public string ObjectDescriptor2 { get; set; }
        public string ObjectDescriptor3 { get; set; }
        public string ObjectDescriptor4 { get; set; }
        public string ObjectDescriptor5 { get; set; }
        public string ObjectDescriptor6 { get; set; }
        public string ObjectDescriptor7 { get; set; }
        public string ObjectDescriptor8 { get; set; }
// Object name (displayed in CacheList text view)
        public string Name { get; set; }
// Object description (extended object information)
        public string Description { get; set; }
// User defined identifier for BON specific naming
        public string BonIdentifier { get; set; }
// BON specific ParentGuid
        public Guid? ParentGuid { get; set; }
// BON specific TileID
        public string TileID { get; set; }
// Was this object successfully passed to the reporting module?
        public string UpdatedInReporting { get; set; }
        public int? SequenceNumber { get; set; }
        public Status Status { get; set; }
        public Guid LastCacheIdentifier { get; set; }

        /// <summary>
        /// Copies all eight descriptors, both image Guids and the sequence number. Name,
        /// Description and the other fields keep their values.
        /// </summary>
        public void ApplyObjectDescriptors(ObjectDescriptors _objectDescriptors)
        {
            ObjectDescriptor1 = _objectDescriptors.ObjectDescriptor1;
            ObjectDescriptor2 = _objectDescriptors.ObjectDescriptor2;
            ObjectDescriptor3 = _objectDescriptors.ObjectDescriptor3;
            ObjectDescriptor4 = _objectDescriptors.ObjectDescriptor4;
            ObjectDescriptor5 = _objectDescriptors.ObjectDescriptor5;
            ObjectDescriptor6 = _objectDescriptors.ObjectDescriptor6;
            ObjectDescriptor7 = _objectDescriptors.ObjectDescriptor7;
            ObjectDescriptor8 = _objectDescriptors.ObjectDescriptor8;

            ImageGuid           = _objectDescriptors.ImageGuid;
            SecondaryImageGuid  = _objectDescriptors.SecondaryImageGuid;
            SequenceNumber      = _objectDescriptors.SequenceNumber;
        }   

        /// <summary>
        /// Aggregate values held on the record; GetObject passes them to documents.
        /// </summary>
        public int AggregateCount { get; set; }
        public Status AggregateStatus { get; set; }
        public string AggregateCreatedByDeviceId { get; set; }
        public Guid? AggregateCreatedBySystemUserGuid { get; set; }
        public DateTime? AggregateCreatedDateTime { get; set; }
        public string AggregateLastModifiedByDeviceId { get; set; }
        public Guid? AggregateLastModifiedBySystemUserGuid { get; set; }
        public DateTime? AggregateLastModifiedDateTime { get; set; }



        /// <summary>
        /// Writes the record fields after the base ones, including both byte arrays, the key and
        /// relationship lists, and DataObjectType as a Type value.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("InternalObjectTypeName", InternalObjectTypeName);
            qo.Add("InternalObjectTypeGuid", InternalObjectTypeGuid);
            qo.Add("Altitude", Altitude);
            qo.Add("Latitude", Latitude);
            qo.Add("Longitude", Longitude);
            qo.AddList("Keys", Keys);
            qo.AddList("Relationships", Relationships);
            qo.Add("DateTimeStamp", DateTimeStamp);
            qo.Add("Data", Data);
            qo.Add("DataExtended", DataExtended);
            qo.Add("InternalObjectGuid", InternalObjectGuid);
            qo.Add("DataObjectType", DataObjectType);
            qo.Add("PrimarySortValue", PrimarySortValue);
            qo.Add("ImageGuid", ImageGuid);
            qo.Add("SecondaryImageGuid", SecondaryImageGuid);
            qo.Add("ObjectDescriptor1", ObjectDescriptor1);
            qo.Add("ObjectDescriptor2", ObjectDescriptor2);
            qo.Add("ObjectDescriptor3", ObjectDescriptor3);
            qo.Add("ObjectDescriptor4", ObjectDescriptor4);
            qo.Add("ObjectDescriptor5", ObjectDescriptor5);
            qo.Add("ObjectDescriptor6", ObjectDescriptor6);
            qo.Add("ObjectDescriptor7", ObjectDescriptor7);
            qo.Add("ObjectDescriptor8", ObjectDescriptor8);
            qo.Add("Name", Name);
            qo.Add("Description", Description);
            qo.Add("BonIdentifier", BonIdentifier);
            qo.Add("ParentGuid", ParentGuid);
            qo.Add("TileID", TileID);
            qo.Add("UpdatedInReporting", UpdatedInReporting);
            qo.Add("SequenceNumber", SequenceNumber);
            qo.Add("Status", Status);
            qo.Add("LastCacheIdentifier", LastCacheIdentifier);

            return qo;
        }

        /// <summary>
        /// Replaces Keys and Relationships with the loaded lists rather than adding to the lists
        /// the constructor created.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            InternalObjectTypeName = _queuedObject.GetString("InternalObjectTypeName");
            InternalObjectTypeGuid = _queuedObject.GetGuid("InternalObjectTypeGuid");
            InternalObjectGuid = _queuedObject.GetGuid("InternalObjectGuid");
            Altitude = _queuedObject.GetDouble("Altitude");
            Latitude = _queuedObject.GetDouble("Latitude");
            Longitude = _queuedObject.GetDouble("Longitude");
            DateTimeStamp = _queuedObject.GetDate("DateTimeStamp");
            Description = _queuedObject.GetString("Description");
            BonIdentifier = _queuedObject.GetString("BonIdentifier");
            ImageGuid = _queuedObject.GetGuid("ImageGuid");
            Name = _queuedObject.GetString("Name");
            ObjectDescriptor1 = _queuedObject.GetString("ObjectDescriptor1");
            ObjectDescriptor2 = _queuedObject.GetString("ObjectDescriptor2");
            ObjectDescriptor3 = _queuedObject.GetString("ObjectDescriptor3");
            ObjectDescriptor4 = _queuedObject.GetString("ObjectDescriptor4");
            ObjectDescriptor5 = _queuedObject.GetString("ObjectDescriptor5");
            ObjectDescriptor6 = _queuedObject.GetString("ObjectDescriptor6");
            ObjectDescriptor7 = _queuedObject.GetString("ObjectDescriptor7");
            ObjectDescriptor8 = _queuedObject.GetString("ObjectDescriptor8");
            ParentGuid = _queuedObject.GetGuid("ParentGuid");
            PrimarySortValue = _queuedObject.GetObject("PrimarySortValue");
            Relationships = _queuedObject.GetList<DataRelationship>("Relationships");
            Keys = _queuedObject.GetList<DataKey>("Keys");
            SecondaryImageGuid = _queuedObject.GetGuid("SecondaryImageGuid");
            SequenceNumber = _queuedObject.GetInt("SequenceNumber");
            TileID = _queuedObject.GetString("TileID");
            Data = _queuedObject.GetByteArray("Data");
            DataExtended = _queuedObject.GetByteArray("DataExtended");
            LastCacheIdentifier = _queuedObject.GetGuid("LastCacheIdentifier");

        }
    }
}
