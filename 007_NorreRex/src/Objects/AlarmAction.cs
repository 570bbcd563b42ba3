using System;
using System.Xml.Serialization;
using System.Text;

namespace NorreRex.Objects
{
    /// <summary>
    /// Provides the action required to display an alarm box to the user.
    /// A message or no message may be sent.
    /// </summary>
    [Serializable]
    public class AlarmAction : UIAction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public AlarmAction()
            : base()
        {
            // An alarm is only shown by the UI, so DoAction is not run for it.
            SupportsDoAction = false;
        }

        /// <summary>
        /// The header text displayed to the user.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// The message text displayed to the user.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("Header", this.Header);
            qo.Add("Message", this.Message);
            return qo;
        }

        /// <summary>
        /// Populates this instance with data contained in a QueuedObject
        /// </summary>
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            this.Header = _queuedObject.GetString("Header");
            this.Message = _queuedObject.GetString("Message");
        }
    }
}
