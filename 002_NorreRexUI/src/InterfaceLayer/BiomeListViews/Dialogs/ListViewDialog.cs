/*
 * Provides a titled dialog holding a BiomeListView with a skinned back button beneath it. Both
 * constructors store the activity and run Initialize, which builds the views, adds them to the
 * inherited m_mainLayout and sets the content. Callers then fill ListView and set Title. The back
 * button only hides the dialog, so it can be shown again with its list intact. Dispose also
 * releases the button.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.Helpers;
using NorreRex.Helpers;
using Android.Graphics;
using NorreRex.UI.ControlLayer.BiomeListViews;
using NorreRex.Controllers;

namespace NorreRex.UI.InterfaceLayer.BiomeListViews.Dialogs
{
    public class ListViewDialog : NorreRex.UI.InterfaceLayer.Dialogs.BiomeBaseDialog
    {
        #region Member Variables

        private const float TITLE_TEXT_SIZE = 14;

        private Android.App.Activity m_Activity;
        /// <summary>
        /// Public so callers can attach adapters and handle row clicks directly.
        /// </summary>
        public BiomeListView ListView;

        #endregion

        #region Properties

        private BiomeButtonBase m_btnBack;
        private TextView m_tvTitle;

        /// <summary>
        /// Reads and writes the title text view, which both constructors create through Initialize.
        /// </summary>
        public string Title
        {
            get
            {
                return m_tvTitle.Text;
            }
            set
            {
                m_tvTitle.Text = value;
            }
        }
        #endregion

        #region Instructor

        public ListViewDialog(Context _context, Android.App.Activity _activity) : base(_context)
        {
            m_Activity = _activity;
            Initialize();
        }

        public ListViewDialog(Context _context, Android.App.Activity _activity, int _theme)
            : base(_context, _theme)
        {
            m_Activity = _activity;
            Initialize();
        }
        #endregion

        #region Other Functionalities

        private const string BACK_BUTTON = "Dialog\\ListView\\Button\\btn_GoBack";

        private void Initialize()
        {
            // m_Activity must be assigned before this runs, because the list view is built with
            // it.
            ListView = new BiomeListView(base.Context, m_Activity);
            m_btnBack = new BiomeButtonBase(base.Context);
            m_btnBack.Click += new EventHandler(m_btnBack_Click);
            m_btnBack.Skin(BACK_BUTTON);

            m_tvTitle = new TextView(base.Context);
            m_tvTitle.Gravity = GravityFlags.Center;
            m_tvTitle.SetTextColor(Color.White);
            m_tvTitle.SetBackgroundColor(Color.Transparent);
            m_tvTitle.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(TITLE_TEXT_SIZE, base.Context));

            // Heights of 0 with weights split the vertical space 15/70/15. For 1000 pixels, the
            // title gets 150, the list 700 and the button 150 less its margins.
            LinearLayout.LayoutParams titleParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 0, .15f);
            LinearLayout.LayoutParams listParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 0, .7f);
             
            LinearLayout.LayoutParams buttonParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 0, .15f);
            LinearLayout.LayoutParams mainParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);

            // A 10-unit margin, scaled for the display, on every side of the button.
            int m = GuiUtility.ScaledInt(10, base.Context);
            buttonParams.SetMargins(m,m,m,m);
            
            // m_mainLayout is inherited and must already exist when Initialize runs.
            m_mainLayout.AddView(m_tvTitle, titleParams);
            m_mainLayout.AddView(ListView, listParams);
            m_mainLayout.AddView(m_btnBack, buttonParams);
            
            SetContentView(m_mainLayout, mainParams);

            DialogMode = BiomeBaseDialog.Mode.Input;
        }

        /// <summary>
        /// Hide keeps the dialog and its views for reuse instead of dismissing them.
        /// </summary>
        private void m_btnBack_Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// The back button is disposed after the base dispose, if it exists.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            if (m_btnBack != null)
                m_btnBack.Dispose();
        }

        #endregion
    }
}
