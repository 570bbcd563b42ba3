/*
 * Adds a list view that fills the content area of the two-button page; subclasses customise it in
 * PostListLayout, which runs once the list is in place.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.InterfaceLayer.BiomeListViews;

namespace NorreRex.UI.InterfaceLayer.Pages
{
	public class TwoButtonListPage : TwoButtonPage
	{
		#region Protected Fields

		protected LinearLayout.LayoutParams m_prmList;
		protected BiomeListView m_listView;

		#endregion Protected Fields

		#region Public Constructors

		public TwoButtonListPage() : base()
		{
		}

		public TwoButtonListPage(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{ 
		}

		#endregion Public Constructors

		#region Protected Methods

		protected override void CreateLayout()
		{
			base.CreateLayout();

			m_content.Orientation = Orientation.Vertical;

			m_listView = new BiomeListView(this, (Activity)PageController.Instance.CurrentPage);
			// -1 for width and height means match-parent, so the list fills m_content.
			m_content.AddView(m_listView, -1, -1);

			PostListLayout();
		}

		/// <summary>
		/// Hook called after the list has been added; empty by default.
		/// </summary>
		protected virtual void PostListLayout()
		{ }

		protected override void Dispose(bool _disposing)
		{
			base.Dispose(_disposing);

			// The list is removed from m_content before being disposed, after base.Dispose has
			// run.
			if (m_listView != null)
			{
				m_content.RemoveView(m_listView);
				m_listView.Dispose(); m_listView = null;
			}
		}

		#endregion Protected Methods
	}
}
