/*
 * Reads document-type definitions from the core controller's DocTypeManager and attaches a child
 * document type or group under a parent in a Client's hierarchy. AddToParentObject resolves the
 * parent by guid and stamps the child with the parent's object type ID and flags. It then adds the
 * child to the parent's matching child collection.
 */
using System;

using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Managers;
using NorreRex.Helpers;

namespace NorreRex.UI.PresentationLayer
{
    public class plClient : PresentationLayerBase
    {
        public static ItemType GetItemType(Guid _nAssetTypeGuid)
        {
            return NorreRex.Controllers.MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroup<ItemType>(_nAssetTypeGuid);
        }

        public static FormType GetFormType(Guid _nFormTypeGuid)
        {
            return NorreRex.Controllers.MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroup<FormType>(_nFormTypeGuid);
        }

        public static InspectionType GetInspectionType(Guid _nInspectionTypeGuid)
        {
            return NorreRex.Controllers.MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroup<InspectionType>(_nInspectionTypeGuid);
        }

        public static DataObject GetDocTypeLite(Guid _docTypeGuid)
        {
            return MobileCoreController.GetInstance().DocTypeManager.GetDocTypeGroupUltraLite(_docTypeGuid);
        }

        public static bool IsGeoClient()
        {
            return (MobileCoreController.GetInstance().MemoryCachedObjects.IsClientGeospatial);
        }

        public static void AddToParentObject(Guid _parentGuid, IDocumentTypeGroup _child, Client _client)
        {
            // The lookup tries document types first, then document groups, and finally falls back
            // to the client itself when neither matches the guid. The child therefore always gets
            // a non-null parent.
            IDocumentTypeGroup parent = _client.FindDocumentType(_parentGuid);
            if (parent != null)
            {
                // The type ID is derived from the parent's runtime type, not from the child's.
                _child.ParentObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(parent.GetType());
                DocumentTypeHelper.SetDocumentTypeBiomeObjectTypeFlags((parent as IDocumentType), _child);
            }
            else
            {
                parent = _client.FindDocumentGroup(_parentGuid);
                if (parent == null)
                {
                    parent = _client;
                }

                _child.ParentObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(parent.GetType());
                DocumentTypeHelper.SetDocumentTypeGroupBiomeObjectTypeFlags(_client, parent, _child);
            }

            // Document types go into ChildDocumentTypes and every other child goes into
            // ChildDocumentGroups, on whichever parent was resolved above.
            if (_child is IDocumentType)
            {
                parent.ChildDocumentTypes.Add(_child as IDocumentType);
            }
            else
            {
                parent.ChildDocumentGroups.Add(_child);
            }
        }
    }
}
