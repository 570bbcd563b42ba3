/*
 * Carries one log line, with its host, application and timestamp, through the queueing layer by
 * turning it into a QueuedObject of named values and back. GetQueuedObject lets the base class add
 * its entries first and then adds five keyed values. LoadFromQueuedObject reads them back under
 * the same keys, so a key renamed in one method must be renamed in the other.
 */
using System;
using System.Text;
using NorreRex.Enums;
using NorreRex.Objects;

namespace NorreRex.Communication.Objects
{
    public class SQSLogMessage:AbstractObject
    {
        public String HostName { get; set; }
        public String ChandelierName { get; set; }
        public String ApplicationName { get; set; }
        public DateTime LogEntryDateTime { get; set; }
        public String LogMessage { get; set; }

        public override NorreRex.Objects.QueuedObject GetQueuedObject()
        {
            var retVal = base.GetQueuedObject();
            retVal.Add("HostName", HostName);
            retVal.Add("ChandelierName", ChandelierName);
            retVal.Add("ApplicationName", ApplicationName);
            retVal.Add("LogEntryDateTime", LogEntryDateTime);
            retVal.Add("LogMessage", LogMessage);
            return retVal;
        }

        public override void LoadFromQueuedObject(NorreRex.Objects.QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            HostName = _queuedObject.GetString("HostName");
            ChandelierName = _queuedObject.GetString("ChandelierName");
            ApplicationName = _queuedObject.GetString("ApplicationName");
            LogEntryDateTime = _queuedObject.GetDate("LogEntryDateTime");
            LogMessage = _queuedObject.GetString("LogMessage");
        }
    }
}
