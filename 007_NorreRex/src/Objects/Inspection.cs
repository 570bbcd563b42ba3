/*
 * Inspection document shaped like Form: its constructors pass the parent, the type object or the
 * type Guid to AbstractDocument, and serialization relies on the base.
 */
using System;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fieldforms.example/")]
    public class Inspection : AbstractDocument
    {
        public Inspection() { }

        public Inspection(InspectionType _docType) : base(_docType) { }

        public Inspection(IDocument _parent, InspectionType _docType) : base(_parent, _docType) { }

        public Inspection(IDocument _parent, Guid _docTypeGuid) : base(_parent, _docTypeGuid) { }

        /// <summary>
        /// The type name is set after the base call, so the queued object records Inspection or a
        /// subclass instead of the base type.
        /// </summary>
        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
        }
    }
}
