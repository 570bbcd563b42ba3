using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.PresentationLayer;

namespace DalviTor.PresentationLayer
{
	/// <summary>
	/// @short	Puts a viewed or edited document on its recent list
	/// @target	Android
	/// </summary>
	internal static class plRecentCache
	{
		/// <summary>
		/// Assets go on the recent asset lists, inspections on the inspection lists, and a form on
		/// its parent inspection's entry. A document not saved yet (no Guid) is not listed.
		/// </summary>
		public static void AddRecentDocument(IDocument _document)
		{
			if (_document == null || GuidHelper.IsNullOrEmpty(_document.Guid))
			{
				return;
			}

			if (_document is Item)
			{
				plRecentAssetCache.AddRecentAsset(_document);
			}
			else if (_document is Inspection)
			{
				plRecentInspectionCache.AddRecentInspection(_document.Guid);
			}
			else if (_document is Form && ((Form)_document).ParentObjectGuid != null)
			{
				plRecentInspectionCache.AddRecentInspection(((Form)_document).ParentObjectGuid.Value);
			}
		}
	}
}
