/*
 * Document class for forms that adds nothing to AbstractDocument beyond constructors that forward
 * to it and serialization that stamps its own runtime type name.
 */
using System;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fieldforms.example/")]
    public class Form : AbstractDocument
    {
        public Form() { }

        public Form(FormType _docType) : base(_docType) { }

        public Form(IDocument _parent, FormType _docType) : base(_parent, _docType) { }

        public Form(IDocument _parent, Guid _docTypeGuid) : base(_parent, _docTypeGuid) { }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            // This runs after the base fills the queued object, so the stored type name is the
            // runtime type and not the base type.
            qo.SetTypeName(GetType());
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
