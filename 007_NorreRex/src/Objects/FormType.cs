/*
 * Form document type that passes construction and serialization to AbstractDocumentType and stamps
 * its runtime type name on the queued object.
 */
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://fieldforms.example/")]
    public class FormType : AbstractDocumentType, IBiomeCopy<FormType>
    {
        public FormType() { }

        public FormType(FormType _source) : base(_source) { }

        /// <summary>
        /// Meets IBiomeCopy by handing the work to QueuedObjectHelper.CopyObject, which returns a
        /// FormType.
        /// </summary>
        public FormType Copy()
        {
            return QueuedObjectHelper.CopyObject(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
