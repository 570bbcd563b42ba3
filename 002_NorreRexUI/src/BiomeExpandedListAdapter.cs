/*
 * Adapts a two-level list of BiomeDataRow objects to an Android expandable list: each top-level
 * row is a group, and its ChildRows are that group's children. Group cells are views of type T and
 * child cells are views of type U. A view is reused from convertView when Android passes one;
 * otherwise it is created by reflection with the attached list view's Context. New views are wired
 * so that click, long-click and right-button events reach that list view. Attach must run before
 * any view is created, because creation and forwarding both read m_attachment.
 */
using System.Collections.Generic;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using Android.Views;
using System;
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
	/// <summary>
	/// T needs public constructors taking a Context and taking a Context and a bool, and U needs
	/// one taking a Context, because Activator.CreateInstance looks them up at run time and throws
	/// if they are absent.
	/// </summary>
	public class BiomeExpandedListAdapter<T, U> : BiomeExpandedListAdapterBase where T : BiomeRowView where U : BiomeRowView
	{
        public BiomeExpandedListAdapter(List<BiomeDataRow> _bdr) : base()
		{
            // The caller's list is kept by reference, and the base Dispose disposes and clears
            // these same rows.
            m_rows = _bdr;
		}

		// Only really here for compatibility with generic
		public override Java.Lang.Object GetGroup(int groupPosition)
		{
			return groupPosition;
		}
	
		public override long GetGroupId(int groupPosition)
		{
			return groupPosition;
		}
	
		public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
		{
			return childPosition;
		}
	
		public override long GetChildId(int groupPosition, int childPosition)
		{
			return childPosition;
		}
	
		public override bool IsChildSelectable(int groupPosition, int childPosition)
		{
			return true;
		}
	
		public override int GroupCount
		{
			get { return m_rows.Count; }
		}
	
		public override int GetChildrenCount(int groupPosition)
		{
            return m_rows[groupPosition].ChildRows.Count;
		}
	
		public override bool HasStableIds
		{
			get { return true; }
		}
	
		public override View GetGroupView(int groupPosition, bool isExpanded,View convertView, ViewGroup parent)
		{
			T v;
            if (convertView != null)
            {
                // A recycled view is repopulated rather than rebuilt, and the event handlers
                // attached when it was created stay in place.
                v = convertView as T;
            }
            else
            {
                v = GetStandardView() as T;
            }
			
			v.Populate(m_rows[groupPosition]);

            // Tag and DataRow are reset on every call because a recycled view still carries the
            // values of the group it showed before.
            v.Tag = groupPosition;
            v.DataRow = m_rows[groupPosition];
			return v;
		}
	
		public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
		{
            U v;
            if (convertView != null)
            {
                v = convertView as U;
            }
            else
            {
                v = GetDropDownView() as U;
            }
            // Children are reached through the group's ChildRows. Tag gets the group position, not
            // the child position, so a child's Tag equals its parent group's.
            v.Populate(m_rows[groupPosition].ChildRows[childPosition]);

            v.Tag = groupPosition;
            v.DataRow = m_rows[groupPosition].ChildRows[childPosition];
            return v;
		}

        /// <summary>
        /// These three handlers pass each row-view event on to the attached list view unchanged,
        /// with the position the row view supplies.
        /// </summary>
        private void view_OnRightButtonClick(View _clickedView, int _rowPos)
		{
			m_attachment.FireRightButtonClick(_clickedView, _rowPos);
		}
	
		private bool view_OnLongRowClick(View _clickedView, int _rowPos)
		{
			return m_attachment.FireLongRowClicked(_clickedView, _rowPos);
		}
	
		private void view_OnRowClick(View _clickedView, int _rowPos)
		{
			m_attachment.FireRowClicked(_clickedView, _rowPos);
		}		

		private View GetStandardView()
		{
            // Unlike the flat-list adapter, all three handlers are always wired here, whatever the
            // list view's Allow flags say.
            T v = (T)Activator.CreateInstance(typeof(T), m_attachment.Context);
			v.OnClick += new ClickedDelegate(view_OnRowClick);
			v.OnLongClick += new LongClickedDelegate(view_OnLongRowClick);
			v.OnRightButtonClick += new RightButtonClickedDelegate(view_OnRightButtonClick);
			return v;
		}
	
		private View GetDropDownView()
		{
            U v = (U)Activator.CreateInstance(typeof(U), m_attachment.Context);
			v.OnClick += new ClickedDelegate(view_OnRowClick);
			v.OnLongClick += new LongClickedDelegate(view_OnLongRowClick);
			v.OnRightButtonClick += new RightButtonClickedDelegate(view_OnRightButtonClick);
			return v;
		}

		public override View GetExpandedView(int _position)
		{
            // The bool argument selects the row view's expanded constructor. This view gets no
            // event handlers and no Tag, and the list never recycles it.
            T v = (T)Activator.CreateInstance(typeof(T), m_attachment.Context, true);
            v.Populate(m_rows[_position]);
            v.DataRow = m_rows[_position];
			return v;
		}
	}
}
