/*
 * A text entry that shows its own drop-down list of string suggestions instead of relying on a
 * built-in auto-complete widget. Every constructor calls Initialize, which builds a
 * ListPopupWindow anchored under the entry and wires up the focus, touch and item-click handlers.
 * Releasing a touch schedules the popup to open 350 ms later, but only when an adapter with at
 * least one item has been set. Picking an item copies its string into the entry and closes the
 * popup, and losing focus also closes it.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeAutoComplete : EditText, View.IOnTouchListener
    {
        ListPopupWindow m_popupWindow;
        ArrayAdapter<string> m_adapter;

        public ArrayAdapter<string> Adapter
        {
            get 
            {
                return m_adapter; 
            }
            set
            {
                m_adapter = value;
                // The popup already exists by this point because every constructor runs
                // Initialize, so a new adapter reaches the open list straight away.
                m_popupWindow.SetAdapter(m_adapter);
            }
        }
        
        protected BiomeAutoComplete(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public BiomeAutoComplete(Context context) : base(context)
        {
            Initialize();
        }
        public BiomeAutoComplete(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }
        public BiomeAutoComplete(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {
            m_popupWindow = new ListPopupWindow(Context);
            m_popupWindow.AnchorView = this;
            m_popupWindow.ItemClick += m_popupWindow_ItemClick;
           
            this.FocusChange += BiomeAutoComplete_FocusChange;
            SetOnTouchListener(this);
        }

        void BiomeAutoComplete_FocusChange(object sender, FocusChangeEventArgs e)
        {
            if (e.HasFocus == false)
                m_popupWindow.Dismiss();
        }

        /// <summary>
        /// e.Position indexes the adapter that was last assigned through Adapter, so the chosen
        /// string replaces the whole text rather than being appended.
        /// </summary>
        void m_popupWindow_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            this.Text = m_adapter.GetItem(e.Position);
            m_popupWindow.Dismiss(); // also close the popup window
        }

        /// <summary>
        /// Runs on the view's message queue after the delay that OnTouch posts.
        /// </summary>
        protected virtual void PostDelayed_proc()
        {
            m_popupWindow.Show();
        }

        /// <summary>
        /// The popup opens on Up rather than Down, and only when the adapter holds items, so an
        /// entry with no suggestions never shows an empty list.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if(e.Action == MotionEventActions.Up)
                if(m_adapter != null)
                    if(m_adapter.Count > 0)
                        base.PostDelayed(PostDelayed_proc, 350);

            return false; // allow this action to propegate so the cursor will show up on the entry widget
        }
    }
}
