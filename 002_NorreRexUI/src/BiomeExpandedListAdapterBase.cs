/*
 * Shared base for the expandable adapters. It holds the BiomeDataRow list and the
 * BiomeExpandedListView it is bound to. Attach links adapter and list view in both directions and
 * installs the adapter, and Dispose releases the rows.
 */
using System.Collections.Generic;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using Android.Views;
using Android.Widget;
using Android.Database;
using Android.Graphics;
using NorreRex.Helpers;
using Android.Views.Animations;
using Android.Locations;
using Android.Runtime;
using Java.Lang;
using NorreRex.Application;
using NorreRex.Controllers;
using Android.App;
using Android.Content;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.Managers;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.Enums;
using NorreRex.UI.InterfaceLayer;
using Android.Graphics.Drawables;

namespace
	NorreRex.UI.ControlLayer.BiomeListViews.Adapters
{
	public abstract class BiomeExpandedListAdapterBase : BaseExpandableListAdapter
	{
        public BiomeActionDialogEnum.Mode DialogMode { get; set; }

		public abstract View GetExpandedView(int _position);

        public List<string> ButtonList { get; set; }

        protected BiomeExpandedListAdapterBase()
        {
         
        }
        /// <summary>
        /// Must run before the list asks for views, since the derived adapter builds its row views
        /// from m_attachment.Context.
        /// </summary>
        public void Attach(BiomeExpandedListView _listView)
        {
            m_attachment = _listView;
            _listView.BiomeAdapter = this;
            _listView.SetAdapter(this);
        }

        /// <summary>
        /// The flag makes a second Dispose skip the rows. Each row's own Dispose also disposes its
        /// cells and child rows.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (!m_isDisposed)
            {
                m_isDisposed = true;

                foreach (BiomeDataRow bdr in m_rows)
                {
                    bdr.Dispose();
                }
                m_rows.Clear();
                m_attachment = null;
            }
        }

        protected List<BiomeDataRow> m_rows;
        protected BiomeExpandedListView m_attachment;

        public BiomeDataRow GetDataRow(int _position)
        {
            // Returns null when no list is set, but a position outside the list throws.
            if (m_rows != null)
            {
                return m_rows[_position];
            }
            return null;
        }

        public int Count
        {
            get 
            {
                return m_rows.Count;
            }
        }

        public List<BiomeDataRow> GetDataRows()
        {
            return m_rows;
        }


        private bool m_isDisposed = false;
	}
}
