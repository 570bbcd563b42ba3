/*
 * Carries usage counts for one client (items, inspections, forms, blobs and their total size,
 * types, parties, users, lists) and moves them through a QueuedObject. It builds its QueuedObject
 * from scratch rather than from a base class, tags it with the runtime type and adds every
 * property under its own name. LoadFromQueuedObject reads the same keys back with getters that
 * match each property's type.
 */
using System;

namespace NorreRex.Objects
{
    public class ClientUsageSummary : NorreRex.Interfaces.IQueueSerializable
    {
        /// <summary>
        /// All twelve numeric properties start at zero; Guid stays Guid.Empty and Name stays null
        /// until they are set or loaded.
        /// </summary>
        public ClientUsageSummary()
        {
            this.ItemCount = 0;
            this.InspectionCount = 0;
            this.FormCount = 0;
            this.BlobCount = 0;
            this.BlobSize = 0;
            this.ItemTypeCount = 0;
            this.InspectionTypeCount = 0;
            this.FormTypeCount = 0;
            this.PartyCount = 0;
            this.SystemUserCount = 0;
            this.ListTypeCount = 0;
            this.ListValueCount = 0;
        }

        public Guid Guid { get; set; }
        public string Name { get; set; }
        public int ItemCount { get; set; }
        public int InspectionCount { get; set; }
        public int FormCount { get; set; }
        public int BlobCount { get; set; }
        /// <summary>
        /// Total blob size is a 64-bit value, unlike the int counts, so values above the int range
        /// fit.
        /// </summary>
        public long BlobSize { get; set; }
        public int ItemTypeCount { get; set; }
        public int InspectionTypeCount { get; set; }
        public int FormTypeCount { get; set; }
        public int PartyCount { get; set; }
        public int SystemUserCount { get; set; }
        public int ListTypeCount { get; set; }
        public int ListValueCount { get; set; }

        public QueuedObject GetQueuedObject()
        {
            // A fresh QueuedObject is created because this class has no base object to start from.
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("Guid", Guid);
            queuedObject.Add("Name", Name);
            queuedObject.Add("ItemCount", ItemCount);
            queuedObject.Add("InspectionCount", InspectionCount);
            queuedObject.Add("FormCount", FormCount);
            queuedObject.Add("BlobCount", BlobCount);
            queuedObject.Add("BlobSize", BlobSize);
            queuedObject.Add("ItemTypeCount", ItemTypeCount);
            queuedObject.Add("InspectionTypeCount", InspectionTypeCount);
            queuedObject.Add("FormTypeCount", FormTypeCount);
            queuedObject.Add("PartyCount", PartyCount);
            queuedObject.Add("SystemUserCount", SystemUserCount);
            queuedObject.Add("ListTypeCount", ListTypeCount);
            queuedObject.Add("ListValueCount", ListValueCount);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // A null input is ignored and leaves every property as it was, so a new instance keeps
            // the constructor's zeroed counts.
            if (_queuedObject != null)
            {
                Guid = _queuedObject.GetGuid("Guid");
                Name = _queuedObject.GetString("Name");
                ItemCount = _queuedObject.GetInt("ItemCount");
                InspectionCount = _queuedObject.GetInt("InspectionCount");
                FormCount = _queuedObject.GetInt("FormCount");
                BlobCount = _queuedObject.GetInt("BlobCount");
                // Must use the long getter to match the long that GetQueuedObject stores; GetInt
                // here would not match the written type.
                BlobSize = _queuedObject.GetLong("BlobSize");
                ItemTypeCount = _queuedObject.GetInt("ItemTypeCount");
                InspectionTypeCount = _queuedObject.GetInt("InspectionTypeCount");
                FormTypeCount = _queuedObject.GetInt("FormTypeCount");
                PartyCount = _queuedObject.GetInt("PartyCount");
                SystemUserCount = _queuedObject.GetInt("SystemUserCount");
                ListTypeCount = _queuedObject.GetInt("ListTypeCount");
                ListValueCount = _queuedObject.GetInt("ListValueCount");
            }
        }
    }
}
