using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;
using NorreRex.Helpers;
using NorreRex.Exceptions;
using NorreRex.Controllers;

namespace NorreRex.Objects
{
    /// <summary>
    /// Sends a message (email) to the specified email addresses.
    /// </summary>
    [Serializable]
    public class EmailAction : UIAction
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EmailAction()
            : base()
        {
            // Unlike the other UI actions, an email is sent from DoAction.
            SupportsDoAction = true;
            // The list starts empty rather than null, so DoAction sends nothing until addresses
            // are added.
            this.EmailAddresses = new List<String>();
        }

        /// <summary>
        /// A list of email addresses used when sending email.
        /// </summary>
        public List<String> EmailAddresses { get; set; }

        /// <summary>
        /// The subject of the email.
        /// </summary>
        public String Subject { get; set; }

        /// <summary>
        /// The message to send.
        /// </summary>
        public String Message { get; set; }

        /// <summary>
        /// Executes the action.  Sends the email.
        /// </summary>
        /// <param name="_controller">AbstractDocumentController instance holding document being filled in.</param>
        /// <param name="_result"></param>
        public override void DoAction(AbstractDocumentController _controller, DocumentProcessResult _result)
        {
            // One message is sent per address, in list order; an exception thrown partway stops
            // the rest from being sent.
            foreach (string emailAddress in this.EmailAddresses)
            {
                EmailHelper.SendEmail(emailAddress, this.Subject, this.Message);
            }
        }

        /// <summary>
        /// Returns a QueuedObject representation of this instance.
        /// </summary>
        /// <returns></returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.AddList<String>("EmailAddresses", this.EmailAddresses);
            qo.Add("Subject", this.Subject);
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
            // The list is replaced by whatever was queued, which may differ from the empty list
            // the constructor made.
            this.EmailAddresses = _queuedObject.GetList<String>("EmailAddresses");
            this.Subject = _queuedObject.GetString("Subject");
            this.Message = _queuedObject.GetString("Message");
        }
    }
}
