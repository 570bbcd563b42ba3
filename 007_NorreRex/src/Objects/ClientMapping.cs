/*
 * Holds one client's name, environment and primary URL, and supports the IEditableObject edit
 * cycle. BeginEdit snapshots the three values, CancelEdit copies that snapshot back, and EndEdit
 * leaves the current values in place. Serialization writes the pre-edit snapshot alongside the
 * current values, but loading restores only the three current values.
 */
using System;
using System.ComponentModel;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    public class ClientMapping : AbstractObject, IEditableObject
    {

        public string Environment { get; set; }
        public string ClientName { get; set; }
        public string PrimaryURL { get; set; }

        public string PreEditEnvironment  { get; private set; }
        public string PreEditPrimaryURL   { get; private set; }
        public string PreEditClientName   { get; private set; }

        /// <summary>
        /// Must run before CancelEdit. Without it the snapshot properties are still null, and
        /// cancelling sets all three values to null.
        /// </summary>
        public void BeginEdit()
        {
            PreEditEnvironment = Environment;
            PreEditClientName = ClientName;
            PreEditPrimaryURL = PrimaryURL;
        }

        /// <summary>
        /// There is nothing to commit, because edits already live in the properties, so finishing
        /// an edit keeps them.
        /// </summary>
        public void EndEdit()
        {
        }

        public void CancelEdit()
        {
            Environment = PreEditEnvironment;
            ClientName  = PreEditClientName;
            PrimaryURL  = PreEditPrimaryURL;
        }
        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("Environment",           Environment);
            qo.Add("ClientName",            ClientName);
            qo.Add("PrimaryURL",            PrimaryURL);

            qo.Add("PreEditEnvironment",    PreEditEnvironment);
            qo.Add("PreEditPrimaryURL",     PreEditPrimaryURL);
            qo.Add("PreEditClientName",     PreEditClientName);
            return qo;
            
        }
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            ClientName     = _queuedObject.GetString("ClientName");
            Environment    = _queuedObject.GetString("Environment");
            PrimaryURL     = _queuedObject.GetString("PrimaryURL");
        }
    }
}
