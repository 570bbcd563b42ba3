using System.Xml.Serialization;

using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Defines a type of document that can reference multiple inspections.
    /// </summary>
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class ItemType : AbstractDocumentType, IBiomeCopy<ItemType>
    {
        #region Constructors
        /// <summary>
        /// Generic Constructor for AssetType.
        /// </summary>
        public ItemType()
            : base()
        {

        }

        /// <summary>
        /// Copy Constructor for AssetType that takes an AssetType as its source
        /// parameter.
        /// </summary>
        /// <param name="_source">AssetType to copy from.</param>
        public ItemType(ItemType _source)
            : base(_source)
        {

        }
#endregion Constructors

        #region IBiomeCopy Interface
        /// <summary>
        /// The serialized copy is used as the starting point, and then each child type and group is
        /// deep-copied and added to it.
        /// </summary>
        public ItemType Copy()
        {
            ItemType _it = QueuedObjectHelper.CopyObject<ItemType>(this);
            foreach (IDocumentType _ct in this.ChildDocumentTypes.Values)
            {
                // Only ItemType and InspectionType children are copied; any other child type is
                // left out.
                if (_ct is ItemType)
                {
                    ItemType _subAssetType = (_ct as ItemType).Copy();
                    _it.ChildDocumentTypes.Add(_subAssetType);
                }
                if (_ct is InspectionType)
                {
                    InspectionType _subInspectionType = (_ct as InspectionType).Copy();
                    _it.ChildDocumentTypes.Add(_subInspectionType);
                }
            }
            foreach (IDocumentTypeGroup _ctg in this.ChildDocumentGroups.Values)
            {
                // Every group is assumed to be a DocumentTypeGroup; any other implementation
                // yields null here.
                DocumentTypeGroup _childG = (_ctg as DocumentTypeGroup).Copy();
                _it.ChildDocumentGroups.Add(_childG);
            }
            return _it;           
        }
        #endregion IBiomeCopy Interface

        #region IQueueSerializable interface
        /// <summary>
        /// Returns the queued object version of this AssetType class.
        /// </summary>
        /// <returns>QueuedObject -- Queued version of AssetType object.</returns>
        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _queuedObject = base.GetQueuedObject();
            _queuedObject.SetTypeName(this.GetType());
            return _queuedObject;
        }

        /// <summary>
        /// Populates this AssetType class based on its queued version.
        /// </summary>
        /// <param name="_queuedObject">QueuedObject -- Queued version of AssetType object.</param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
        }
        #endregion IQueueSerializable interface
    }
}
