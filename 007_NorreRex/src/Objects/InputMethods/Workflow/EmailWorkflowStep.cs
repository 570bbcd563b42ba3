/*
 * Holds the settings of an Email workflow step: the SMTP server, port, credentials and SSL flag,
 * the address and message texts, and one PropertyUsage per text field. The copy constructor runs
 * the parameterless base constructor, gets Guid.Empty, and takes each text, the SSL flag and the
 * port from the source. Queueing writes every field after the base data. Loading reads the
 * strings, then the SSL flag, then the port, whose default depends on that flag. Each
 * PropertyUsage is read last, inside its own try block.
 */
using System;
using System.Text;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods.Workflow
{
    [Serializable]
    public class EmailWorkflowStep : AbstractWorkflowStep
    {
        public EmailWorkflowStep()
        { }

        public EmailWorkflowStep(EmailWorkflowStep source) : base()
        {
            // Gives the copy Guid.Empty instead of the source's Guid.
            this.Guid = System.Guid.Empty;
            this.TimeoutDuration = source.TimeoutDuration;
            this.SMTPServer = source.SMTPServer;
            this.SMTPUser = source.SMTPUser;
            this.SMTPPassword = source.SMTPPassword;
            this.ToText = source.ToText;
            this.FromText = source.FromText;
            this.CCText = source.CCText;
            this.BCCText = source.BCCText;
            this.SubjectText = source.SubjectText;
            this.BodyText = source.BodyText;
            this.EnableSSL = source.EnableSSL;
            this.SMTPPort = source.SMTPPort;
        }
        public override WorkflowProcess WorkflowProcess => WorkflowProcess.Email;
        public string SMTPServer { get; set; }
        public string SMTPUser { get; set; }
        public string SMTPPassword { get; set; }
        public string ToText { get; set; }
        public string FromText { get; set; }
        public string CCText { get; set; }
        public string BCCText { get; set; }
        public string SubjectText { get; set; }
        public string BodyText { get; set; }
        public bool EnableSSL { get; set; }
        public int SMTPPort { get; set; }

        /// <summary>
        /// One PropertyUsage per text field. Body and Subject are stored under the keys BodyUsages
        /// and SubjectUsages; the rest are stored under their property names.
        /// </summary>
        public PropertyUsage BodyUsage { get; set; }
        public PropertyUsage SubjectUsage { get; set; }
        public PropertyUsage ToUsage { get; set; }
        public PropertyUsage FromUsage { get; set; }
        public PropertyUsage CCUsage { get; set; }
        public PropertyUsage BCCUsage { get; set; }
        public override BiomeType DataType { get { return new BiomeType(typeof(Int32)); } }
        public override string ShortAnswerType => "EmailWF";

        public override AbstractInputMethod Copy()
        {
            return new EmailWorkflowStep(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("SMTPServer", this.SMTPServer);
            // The port is written second here, but it is read only after EnableSSL on load,
            // because its default depends on that flag.
            queuedObject.Add("SMTPPort", this.SMTPPort);
            queuedObject.Add("SMTPUser", this.SMTPUser);
            queuedObject.Add("SMTPPassword", this.SMTPPassword);
            queuedObject.Add("ToText", this.ToText);
            queuedObject.Add("FromText", this.FromText);
            queuedObject.Add("CCText", this.CCText);
            queuedObject.Add("BCCText", this.BCCText);
            queuedObject.Add("SubjectText", this.SubjectText);
            queuedObject.Add("BodyText", this.BodyText);
            // The key names BodyUsages and SubjectUsages differ from the property names;
            // LoadFromQueuedObject reads the same keys.
            queuedObject.Add("BodyUsages", this.BodyUsage);
            queuedObject.Add("SubjectUsages", this.SubjectUsage);
            queuedObject.Add("ToUsage", this.ToUsage);
            queuedObject.Add("FromUsage", this.FromUsage);
            queuedObject.Add("CCUsage", this.CCUsage);
            queuedObject.Add("BCCUsage", this.BCCUsage);
            queuedObject.Add("EnableSSL", this.EnableSSL);

            return queuedObject;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.SMTPServer = queuedObject.GetString("SMTPServer");
            this.SMTPUser = queuedObject.GetString("SMTPUser");
            this.SMTPPassword = queuedObject.GetString("SMTPPassword");
            this.ToText = queuedObject.GetString("ToText");
            this.FromText = queuedObject.GetString("FromText");
            this.CCText = queuedObject.GetString("CCText");
            this.BCCText = queuedObject.GetString("BCCText");
            this.SubjectText = queuedObject.GetString("SubjectText");
            this.BodyText = queuedObject.GetString("BodyText");

            // Read before the port, because the port's default value is chosen from it.
            EnableSSL = queuedObject.GetBool("EnableSSL");

            // The second argument is a default handed to GetInt, chosen from EnableSSL: 587 when
            // true, 25 when false.
            SMTPPort = queuedObject.GetInt("SMTPPort", EnableSSL ? 587 : 25);
            // Any exception from reading a usage is caught and ignored. That property stays at its
            // prior value, which is null on a newly constructed step, and the remaining usages are
            // still read.
            try
            {
                this.BodyUsage = queuedObject.GetObject<PropertyUsage>("BodyUsages");
            }
            catch (Exception)
            {
            }
            try
            {
                this.SubjectUsage = queuedObject.GetObject<PropertyUsage>("SubjectUsages");
            }
            catch (Exception)
            {
            }
            try
            {
                this.ToUsage = queuedObject.GetObject<PropertyUsage>("ToUsage");
            }
            catch (Exception)
            {
            }
            try
            {
                this.FromUsage = queuedObject.GetObject<PropertyUsage>("FromUsage");
            }
            catch (Exception)
            {
            }
            try
            {
                this.CCUsage = queuedObject.GetObject<PropertyUsage>("CCUsage");
            }
            catch (Exception)
            {
            }
            try
            {
                this.BCCUsage = queuedObject.GetObject<PropertyUsage>("BCCUsage");
            }
            catch (Exception)
            {
            }

        }
    }
}
