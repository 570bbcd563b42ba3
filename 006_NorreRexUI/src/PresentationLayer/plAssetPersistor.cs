using System;

using ControlLayer = NorreRex.UI.ControlLayer;
using HelperObjs = NorreRex.UI.Helpers.GuiUtility;
using NorreRex.Controllers;
using NorreRex.UI.Helpers;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Helpers;
using NorreRex.Managers;

namespace NorreRex.UI.PresentationLayer
{
	public abstract class plAssetPersistor : PresentationLayerBase
	{
		/// <summary>
		/// Any exception is logged and turned into false.
		/// </summary>
		public bool PersistAsset(Item _item, ItemType _itemType)
		{
			try
			{
				var mgr = Core.DocInstanceManager;
				mgr.Persist(_item, _itemType);
			}
			catch(Exception ex)
			{
				TraceFileHelper.Exception(ex);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns whether or not an asset type can contain child assets.
		/// </summary>
		/// <param name="_assetGuid">the asset's guid</param>
		/// <returns>true if it can, false otherwise</returns>
		public bool CanAssetCreateChildren(Guid _assetGuid)
		{
			// Any failure gives false, including a missing document or a type guid with no value.
			DataObject asset;
			try
			{
				asset = Core.DocInstanceManager.GetDocumentUltraLite(_assetGuid);
				return CanAssetTypeCreateChildren(asset.InternalObjectTypeGuid.Value);
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Returns whether or not an asset type can contain child assets.
		/// </summary>
		/// <param name="_assetTypeGuid">the asset type's guid</param>
		/// <returns>true if it can, false otherwise</returns>
		public bool CanAssetTypeCreateChildren(Guid _assetTypeGuid)
		{
			try
			{
				// True when at least one child item type exists under this type. A lookup failure
				// also gives false, so it cannot be told apart from "none".
				var childrenAssetTypes = Core.DocTypeManager.FindAllDocTypesUltraLite<ItemType>(_assetTypeGuid);

				if (childrenAssetTypes.Count > 0)
				{
					return true;
				}
			}
			catch { }
			return false;
		}
	}
}
