/*
 * Holds a scheduled cache job and converts it to and from a QueuedObject, a keyed bag of values.
 * GetQueuedObject adds each field under its own name on top of the base fields, and
 * LoadFromQueuedObject reads the base fields first and then the same keys back. A key renamed in
 * one method must be renamed in the other.
 */
using System;

namespace NorreRex.Objects
{
    public class CacheTask : AbstractObject
    {
        public CacheTask()
            : base()
        {
        }

        // Database Properties
        public DateTime ScheduledTime { get; set; }
        public Nullable<DateTime> StartTime { get; set; }
        public Nullable<DateTime> PreviousStartTime { get; set; }
        public Nullable<DateTime> CompletionTime { get; set; }
        public Guid RecipientGuid { get; set; }
        public Enums.CacheRecipientType RecipientType { get; set; }
        public Nullable<Int32> Frequency { get; set; }
        public Constants.Status Status { get; set; }
        public string Operation { get; set; }
        public Guid KeysetGuid { get; set; }
        public Int32 Retries { get; set; }

        #region IPersistableQueuedObject implementation
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject newQueuedObject = base.GetQueuedObject();
            // Uses the runtime type, so a subclass gets its own type name rather than CacheTask.
            newQueuedObject.SetTypeName(this.GetType());
            newQueuedObject.Add("ScheduledTime", ScheduledTime);
            newQueuedObject.Add("StartTime", StartTime);
            newQueuedObject.Add("PreviousStartTime", PreviousStartTime);
            newQueuedObject.Add("CompletionTime", CompletionTime);
            newQueuedObject.Add("RecipientGuid", RecipientGuid);
            newQueuedObject.Add("RecipientType", RecipientType);
            newQueuedObject.Add("Frequency", Frequency);
            newQueuedObject.Add("Status", Status);
            newQueuedObject.Add("Operation", Operation);
            newQueuedObject.Add("KeysetGuid", KeysetGuid);
            newQueuedObject.Add("Retries", Retries);
            return newQueuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);

            ScheduledTime = _queuedObject.GetDate("ScheduledTime");
            // The three optional times use the nullable getter to match their Nullable types;
            // ScheduledTime alone is read as a required date.
            StartTime = _queuedObject.GetNullableDate("StartTime");
            PreviousStartTime = _queuedObject.GetNullableDate("PreviousStartTime");
            CompletionTime = _queuedObject.GetNullableDate("CompletionTime");
            RecipientGuid = _queuedObject.GetGuid("RecipientGuid");
            RecipientType = _queuedObject.GetEnum<Enums.CacheRecipientType>("RecipientType");
            Frequency = _queuedObject.GetNullableInt("Frequency");
            Status = _queuedObject.GetEnum<Constants.Status>("Status");
            Operation = _queuedObject.GetString("Operation");
            Retries = _queuedObject.GetInt("Retries");
            // An object that has a ClientGuid key takes the keyset from it and never reads
            // KeysetGuid. Only without ClientGuid is KeysetGuid used, so an object holding both
            // keys yields the ClientGuid value.
            if (_queuedObject.ContainsKey("ClientGuid"))
            {
                KeysetGuid = _queuedObject.GetGuid("ClientGuid");
            }
            else
            {
                KeysetGuid = _queuedObject.GetGuid("KeysetGuid");
            }
        }
        #endregion

    }
}
