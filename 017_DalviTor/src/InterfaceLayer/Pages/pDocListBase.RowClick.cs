using System;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs;
using DalviTor.PresentationLayer;

namespace DalviTor.InterfaceLayer.Pages
{
	public abstract partial class pDocListBase
	{
		/// <summary>
		/// A tapped row opens its document's details, unless the row's action dialog is already up.
		/// </summary>
		private void m_listView_OnRowClick(Android.Views.View _clickedView, int _rowPos)
		{
			if (BiomeDocumentActionDialog.IsActive == false)
			{
				BiomeDataRow clickRow = m_listView.BiomeAdapter.GetDataRow(_rowPos);
				Guid docTypeGuid = (Guid)clickRow.Cells["COL_DOCUMENT_TYPE_GUID"];
				Guid docGuid = (Guid)clickRow.Cells["COL_DOCUMENT_GUID"];

				// A row can have no parent, so the parent GUID cell is read as nullable.
				plNavigation.NavToDetails((Guid?)clickRow.Cells["COL_DOCUMENT_PARENT_GUID"], docGuid, docTypeGuid, GetDocTypeEnum(), false);
			}
		}
	}
}
