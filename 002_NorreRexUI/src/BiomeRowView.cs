/*
 * Base row view for the Biome lists. Subclasses fill it from a BiomeDataRow, report which child
 * views need images, and raise clicks through the protected Fire methods. A row click is accepted
 * only when more than MULTI_CLICK_DELAY ticks have passed since the last accepted click. OnClick
 * is then raised either at once or when the row-click animation ends. The adapters subscribe to
 * the three events to forward clicks to the list view, and the two constructor families choose
 * standard or expanded setup.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using NorreRex.UI.InterfaceLayer.Dialogs;
using Android.Content.Res;
using Android.Views;
using Android.Views.Animations;
using Android.OS;
using NorreRex.Helpers;
using System.Security.Policy;
using Android.Locations;
using NorreRex.UI.ControlLayer.Interfaces;
using NorreRex.Objects;
using NorreRex.Managers;
using NorreRex.Enums;
using NorreRex.Controllers;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;

using NorreRex.UI.InterfaceLayer;
using Android.Database;
using Android.Runtime;
using NorreRex.Application;


namespace
	NorreRex.UI.ControlLayer.BiomeListViews
{
    public abstract class BiomeRowView : LinearLayout, IClickableElement
	{
        public abstract void Populate(BiomeDataRow _bdr);

        /// <summary>
        /// Returns the media requests for this row; the list adapter queues them for its background
        /// loader.
        /// </summary>
        internal abstract List<BiomeListMedia> GetListMedia(BiomeDataRow _bdr);


        public void FireClicked()
        {
        }

        //////////////////////////////////////////////////////
        // Internal Control Events

        public event ClickedDelegate OnClick;

        public event LongClickedDelegate OnLongClick;

        public event RightButtonClickedDelegate OnRightButtonClick;


        protected bool m_bExpandedView;
        protected bool ExpandedView
        {
            get { return m_bExpandedView; }
            set { m_bExpandedView = value; }
        }

        /// <summary>
        /// Subclasses wire their listeners (and the row's click and long-click listeners) only
        /// while these are set; a subclass clears them to keep taps from being reported.
        /// </summary>
        protected bool HandleEvents = true;
        protected bool HandleClickEvents = true;
        protected bool HandleLongClickEvents = true;
        protected bool m_bUseLinkColor = true;
        protected bool m_bDropShadow = true;
        protected bool m_bDisableOnClickForChildren = true;
        protected bool m_bAttachDesign = true;

        private BiomeDataRow m_dataRow = null;
        /// <summary>
        /// Never returns null: a view with no row gets an empty BiomeDataRow, created on first
        /// read.
        /// </summary>
        public BiomeDataRow DataRow
        {
            get
            {
                if (m_dataRow == null)
                {
                    m_dataRow = new BiomeDataRow();
                }
                return m_dataRow;
            }
            set { m_dataRow = value; }
        }

        protected bool m_bEnableRowClickIndicator = true;
        
        public bool MultiClickDelay = true;

        private View m_lastRowClick = null;
        private string m_lastRowClickIndex = null;

        /// <summary>
        /// Compared against differences in System.Environment.TickCount, which are milliseconds.
        /// </summary>
        protected const int MULTI_CLICK_DELAY = 800;   //tick ticks
        /// <summary>
        /// Static, so the delay is shared by every row view: an accepted click on one row blocks
        /// clicks on any row for the next 800 ms.
        /// </summary>
        public static int m_nTick = 0;

        //=====================================================

        public BiomeRowView(IntPtr _ptr, JniHandleOwnership _handle) : base(_ptr, _handle)
        {
            
        }

		public BiomeRowView(Context context, IAttributeSet attrs) : base (context, attrs)
		{
            InitializeStandard();
		}
	
		public BiomeRowView(Context context): base(context)
		{
            InitializeStandard();
		}

        /// <summary>
        /// Used for expanded views; only the expanded setup runs, not the standard one.
        /// </summary>
        public BiomeRowView(Context context, bool _bExpandedView)
            : base(context)
        {
            m_bExpandedView = _bExpandedView;
            InitializeExpanded();
        }

		protected virtual void InitializeStandard()
		{
			SetupStandardView();
		}
	
		protected virtual void InitializeExpanded()
		{
            SetupExpandedView();
        }

        protected virtual void SetupExpandedView()
        {
            
        }

		protected virtual void SetupStandardView()
		{
			
		}

		// Fires the OnLongClick delegate if one is defined
		//////////////////////////////////////////////////////
		protected bool FireLongRowClicked(View _view, string _rowPos)
		{
			// Returns false when nobody is subscribed. _rowPos must be a decimal integer string,
			// or int.Parse throws.
			if (OnLongClick != null)
			{
				return OnLongClick(_view, int.Parse(_rowPos));
			}
			return false;
		}

        protected void FireRowClicked(View _view, string _rowPos)
        {
            // Example: with the last accepted click at tick 10000, a call at 10500 gives a
            // difference of 500 and is ignored, while a call at 10900 passes.
            if (TickCountDiff() > MULTI_CLICK_DELAY)
            {
                FireRowClicked(_view, _rowPos, null);
                m_nTick = System.Environment.TickCount;
            }
        }

        protected bool FireLongRowClicked(View _view, string _rowPos, Animation _rowClickAnimation)
		{
			if (OnLongClick != null)
			{
				return OnLongClick(_view, int.Parse(_rowPos));
			}
			return false;
		}

		// Fires the OnRowClicked delegate if one is defined
		//////////////////////////////////////////////////////
		protected void FireRowClicked(View _view, string _rowPos, Animation _rowClickAnimation)
		{
			Type t = _view.GetType();
			
			//There is no way to add the rowpick animation once a view is created, and it is constructed in the object
			if (t == typeof(brvListValueHMP) || t == typeof(brvListValueHSP) || t == typeof(brvListValueMultiplePick) || t == typeof(brvListValueSinglePick))
			{
				_rowClickAnimation = null;
			}

			if (TickCountDiff() > MULTI_CLICK_DELAY)
			{
				// The view and position are stored because OnClick is raised from OnAnimationEnd,
				// either directly below or when the started animation finishes.
				m_lastRowClick = _view;
				m_lastRowClickIndex = _rowPos;

                PerformHapticFeedback(FeedbackConstants.VirtualKey);
                
                if (_rowClickAnimation == null)
				{
					OnAnimationEnd();
                }
                else if (m_bEnableRowClickIndicator)
				{
					StartAnimation(_rowClickAnimation);
				}
				m_nTick = System.Environment.TickCount;
			}
		}

		protected void FireRightButtonClick(View _view, string _rowPos)
		{
			// Without a subscriber, the row opens BiomeMediaDialog with a null first argument
			// instead.
			if (OnRightButtonClick != null)
			{
				OnRightButtonClick(_view, int.Parse(_rowPos));
			}
			else
			{
				int.Parse(_rowPos);
				BiomeMediaDialog.Show(null, this.Context);
			}
		}

		private int TickCountDiff()
		{
			if (!MultiClickDelay)
			{
				// 801 is just above MULTI_CLICK_DELAY, so turning the delay off lets every click
				// through.
				return 801;
			}

			return Math.Abs(System.Environment.TickCount - m_nTick);
		}

		/// <summary>
		/// OnClick is raised at most once per stored click, because the stored view and index are
		/// cleared afterwards.
		/// </summary>
		protected override void OnAnimationEnd()
		{
			if (OnClick != null && m_lastRowClick != null)
			{
				OnClick(m_lastRowClick, int.Parse(m_lastRowClickIndex));
			}
			m_lastRowClick = null;
			m_lastRowClickIndex = null;
		}

        protected object LoadComponent(string _path)
		{
			return SkinManager.Instance[_path];
		}

        protected object LoadComponent(string _path, bool _bRemember)
        {
            return SkinManager.Instance.LoadComponentValue(_path, _bRemember);
        }

        public virtual void UnloadImages()
        {
            
        }
	}
}
