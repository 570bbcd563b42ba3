using System;

using ControlLayer = NorreRex.UI.ControlLayer;
using HelperObjs = NorreRex.UI.Helpers.GuiUtility;
using NorreRex.Controllers;
using NorreRex.UI.Helpers;
using BiomeHelpers = NorreRex.Helpers;
using BiomeConstants = NorreRex.Objects.Constants;
using NorreRex.Objects;
using NorreRex.Managers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.UI.PresentationLayer
{
	public class plClient : PresentationLayerBase
	{
		/// <summary>
		/// Gets an item type.
		/// </summary>
		public static ItemType GetItemType(Guid _nAssetTypeGuid)
		{
			var man = MobileCoreController.GetInstance().DocTypeManager;
			return man.GetDocTypeGroup<ItemType>(_nAssetTypeGuid);
		}

		/// <summary>
		/// Gets a form type.
		/// </summary>
		public static FormType GetFormType(Guid _nFormTypeGuid)
		{
			var man = MobileCoreController.GetInstance().DocTypeManager;
			return man.GetDocTypeGroup<FormType>(_nFormTypeGuid);
		}

		/// <summary>
		/// Gets an inspection type with its forms and sections and questions in its document type tree.
		/// </summary>
		/// <param name="_nInspectionTypeGuid">the inspection type's guid</param>
		public static InspectionType GetInspectionType(Guid _nInspectionTypeGuid)
		{
			var man = MobileCoreController.GetInstance().DocTypeManager;
			return man.GetDocTypeGroup<InspectionType>(_nInspectionTypeGuid);
		}

		/// <summary>
		/// Gets a document type that is in its Group db table.
		/// </summary>
		/// <param name="_docTypeGuid">the document type guid</param>
		public static DataObject GetDocTypeLite(Guid _docTypeGuid)
		{
			var man = MobileCoreController.GetInstance().DocTypeManager;
			return man.GetDocTypeGroupUltraLite(_docTypeGuid);
		}

		/// <summary>
		/// Determines if the client is a geo Client
		/// </summary>
		public static bool IsGeoClient()
		{
			return MobileCoreController.GetInstance().MemoryCachedObjects.IsClientGeospatial;
		}

		/// <summary>
		/// Finds the parent within the client by guid: a document type first, then a document
		/// group. When the guid matches neither, the child is attached to the client itself.
		/// </summary>
		public static void AddToParentObject(Guid _parentGuid, IDocumentTypeGroup _child, Client _client)
		{
			IDocumentTypeGroup parent = _client.FindDocumentType(_parentGuid);

			// maybe it's the client
			if (parent != null)
			{
				// assign the flags to the child document types right here so we have the parentObjectTypeID
				_child.ParentObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(parent.GetType());
				DocumentTypeHelper.SetDocumentTypeBiomeObjectTypeFlags(parent as IDocumentType, _child);
			}
			else
			{
				parent = _client.FindDocumentGroup(_parentGuid);
				if (parent == null)
				{
					parent = _client;
				}

				// assign the flags to the child document types right here so we have the parentObjectTypeID
				_child.ParentObjectTypeID = BiomeTypeHelper.GetBiomeObjectTypeID(parent.GetType());
				DocumentTypeHelper.SetDocumentTypeGroupBiomeObjectTypeFlags(_client, parent, _child);
			}

			// A child implementing IDocumentType goes into ChildDocumentTypes. Everything else
			// goes into ChildDocumentGroups.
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
