using System;
using System.Xml.Serialization;

using NorreRex.Objects.Constants;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Defines an instantiation of an AssetType that contains actual field metadata.
    /// </summary>
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class Item : AbstractDocument
    {
        #region Constructors
        /// <summary>
        /// Generic Constructor for Asset.
        /// </summary>
        public Item()
            : base()
        {

        }

        /// <summary>
        /// Asset Constructor that takes a DocumentType as it's input.  
        /// This Asset will be added as a child to the AssetType.
        /// </summary>
        /// <param name="_docType">DocumentType that the asset is based on.</param>
        public Item(ItemType _docType)
            : base(_docType)
        {

        }

        /// <summary>
        /// Asset Constructor that takes an Parent and a DocumentType as it's input.  
        /// </summary>
        /// <param name="_parent">IDocument of the asset's parent, could be an Asset or a Document.</param>
        /// <param name="_docType">DocumentType that the asset is based on.</param>
        public Item(IDocument _parent, ItemType _docType)
            : base(_parent, _docType)
        {

        }

        /// <summary>
        /// Asset Constructor that takes an Parent and a DocumentType as it's input.  
        /// </summary>
        /// <param name="_parent">IDocument of the asset's parent, could be an Asset or a Document.</param>
        /// <param name="_docTypeGuid">Guid of DocumentType that the asset is based on.</param>
        public Item(IDocument _parent, Guid _docTypeGuid)
            : base(_parent,  _docTypeGuid)
        {

        }
        #endregion Constructors

        #region IQueueSerializable interface
        /// <summary>
        /// Returns the queued object version of this Asset class.
        /// </summary>
        /// <returns>QueuedObject -- Queued version of asset object.</returns>
        public override QueuedObject GetQueuedObject()
        {
            // Only the type name is set here; all stored fields come from the document base class.
            QueuedObject _queuedObject = base.GetQueuedObject();
            _queuedObject.SetTypeName(this.GetType());
            return _queuedObject;
        }

        /// <summary>
        /// Populates this Asset class based on its queued version.
        /// </summary>
        /// <param name="_queuedObject">QueuedObject -- Queued version of asset object.</param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // No fields of its own are stored, so loading is left entirely to the base class.
            base.LoadFromQueuedObject(_queuedObject);
        }
        #endregion IQueueSerializable interface
    }
}
