/*
 * Shows a full-screen overlay on the current page that lets the user jump back to an earlier page
 * in the navigation path. A vertical stack of padding, labels and a Gallery of BackPathImageView
 * items is built in the constructor, and `Show` adds it over the page with a fade-in. Selecting an
 * item updates the page-name label. Clicking an item leads through `GoBackToPage`, which may first
 * ask for confirmation through a cancel dialog, and then `GoToSelectedPageState`. Every exit path
 * ends in `Hide`, which removes and disposes the overlay, so an instance is used for one visit
 * only.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using NorreRex.UI.ControlLayer.Adapters;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.Dialogs;
using System;

namespace NorreRex.UI.InterfaceLayer
{
    public class BackPath : LinearLayout
    {
        #region Constants
        /// <summary>
        /// The two pads take 0.2 each and the content takes 0.6, so with zero heights and these
        /// weights the vertical split of a 1000 px screen is 200 / 600 / 200.
        /// </summary>
        public const float PAD_PERCENT = 0.2f;
        public const float CONTENT_PERCENT = 0.6f;
        /// <summary>
        /// Inside the 600 px content block, the two labels at 0.1 each and the gallery at 0.8 give
        /// 60 / 480 / 60 px.
        /// </summary>
        public const float TITLE_PERCENT = 0.1f;
        public const float PATH_PERCENT = 0.8f;
        #endregion

        #region Variabes
        private LinearLayout m_topPadLayout;
        private LinearLayout m_horizContentLayout;
        private LinearLayout m_botPadLayout;
        private LinearLayout m_contentLayout;

        private TextView m_pageTitle;
        private Gallery m_pathGallery;
        private TextView m_title;
        /// <summary>
        /// Saved by `GoBackToPage` so the dialog handler can still navigate to it after the user
        /// answers the cancel dialog.
        /// </summary>
        private PageState m_selectedPageState;
        #endregion

        #region Constructors
        public BackPath(Context _context) : base(_context)
        {
            Orientation = Orientation.Vertical;

            // Top Layout
            m_topPadLayout = new LinearLayout(_context);
            m_topPadLayout.Orientation = Orientation.Horizontal;
            m_topPadLayout.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Colors\color_Background2", true));

            // Height 0 with a weight makes the vertical LinearLayout share out its full height by
            // the PERCENT weights rather than by content size.
            LayoutParams topLayoutParams = new LayoutParams(LayoutParams.MatchParent, 0, PAD_PERCENT);

            AddView(m_topPadLayout, topLayoutParams);

            // Center Layout
            m_horizContentLayout = new LinearLayout(_context);
            m_horizContentLayout.Orientation = Orientation.Horizontal;

            LayoutParams horizLayoutParams = new LayoutParams(LayoutParams.MatchParent, 0, CONTENT_PERCENT);

            AddView(m_horizContentLayout, horizLayoutParams);

            // Bottom Layout
            m_botPadLayout = new LinearLayout(_context);
            m_botPadLayout.Orientation = Orientation.Horizontal;
            m_botPadLayout.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Colors\color_Background2", true));

            LayoutParams botLayoutParams = new LayoutParams(LayoutParams.MatchParent, 0, PAD_PERCENT);

            AddView(m_botPadLayout, botLayoutParams);

            // Content Layout
            LinearLayout.LayoutParams contentLayoutParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

            m_contentLayout = new LinearLayout(_context);
            m_contentLayout.Orientation = Orientation.Vertical;

            // The inner vertical layout fills the whole horizontal centre strip and holds the
            // page-name label, the gallery and the fixed title.
            m_horizContentLayout.AddView(m_contentLayout, contentLayoutParams);

            // Title Text
            LinearLayout.LayoutParams titleParams = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, TITLE_PERCENT);

            m_pageTitle = new TextView(_context);
            m_pageTitle.Text = "";
            m_pageTitle.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Colors\color_Background2", true));
            m_pageTitle.SetTextColor((Color)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Colors\color_Text", true));
            m_pageTitle.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(12f, _context));
            m_pageTitle.Gravity = GravityFlags.Center;

            m_contentLayout.AddView(m_pageTitle, titleParams);

            // Path Gallery
            LinearLayout.LayoutParams galleryParams = new LayoutParams(LayoutParams.MatchParent, 0, PATH_PERCENT);

            m_pathGallery = new Gallery(_context);
            m_pathGallery.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Colors\color_Background", true));
            m_pathGallery.Adapter = new BackPathImageAdapter();
            m_pathGallery.SetSpacing(10);
            // Starts the gallery on the adapter's last entry, so the path opens at its newest end.
            m_pathGallery.SetSelection(m_pathGallery.Count - 1);

            m_contentLayout.AddView(m_pathGallery, galleryParams);

            // Title Text
            LinearLayout.LayoutParams titleParams2 = new LinearLayout.LayoutParams(LayoutParams.MatchParent, 0, TITLE_PERCENT);

            m_title = new TextView(_context);
            m_title.Text = (string)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Text\txt_Title", true);
            m_title.Gravity = GravityFlags.Center;
            m_title.SetBackgroundColor((Color)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Colors\color_Background2", true));
            m_title.SetTextColor((Color)SkinManager.Instance.LoadComponentValue(@"Misc\BackPath\Colors\color_Text", true));
            m_title.SetTextSize(ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(12f, _context));

            m_contentLayout.AddView(m_title, titleParams2);

            // Events
            m_pathGallery.ItemSelected += m_pathGallery_ItemSelected;
            m_pathGallery.ItemClick += m_pathGallery_ItemClick;

            // Taps on either label or on either pad close the overlay without navigating; only
            // gallery item clicks navigate.
            m_title.Click += PadClick;
            m_pageTitle.Click += PadClick;
            m_topPadLayout.Click += PadClick;
            m_botPadLayout.Click += PadClick;
        }

        private void m_pathGallery_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Reads the gallery's selected view after a 20 ms delay rather than the view in the
            // click arguments, and takes the PageState from that view.
            m_pathGallery.PostDelayed(() =>
            {
                GoBackToPage(((BackPathImageView)m_pathGallery.SelectedView).PageState);
                
            }, 20);            
        }

        private void GoBackToPage(PageState _state)
        {
            m_selectedPageState = _state;

            // The confirmation is only needed when the current page state has an
            // InputBankMembership and the target state has none; in every other case the jump
            // happens at once.
            if (PageController.Instance.CurrentPageState.InputBankMembership != null && _state.InputBankMembership == null)
            {
                BiomeMessageDialog messageDialog = GetCancelDialog();
                // The dialog is already shown by `GetCancelDialog`, so the handlers are attached
                // afterwards and navigation waits for the user's answer.
                messageDialog.PositiveEvent += CancelDialogPositiveEvent;
                messageDialog.NegativeEvent += CancelDialogNegativeEvent;
            }
            else
            {
                GoToSelectedPageState();
            }
        }        

        private void CancelDialogNegativeEvent()
        {
            // Declining leaves the current page as it is and only closes the overlay.
            Hide();
        }

        private void CancelDialogPositiveEvent()
        {
            if (PageController.Instance.CurrentPageState.InputBankMembership != null)
            {
                // Accepting disposes the current page's InputBankMembership before navigating to
                // the stored state.
                PageController.Instance.CurrentPageState.InputBankMembership.Dispose();
            }

            GoToSelectedPageState();           
        }

        /// <summary>
        /// Also usable without a BackPath; it loads caption and message from the skin, shows an
        /// OK/Cancel error dialog owned by the current page and returns it so the caller can attach
        /// the positive and negative handlers.
        /// </summary>
        public static BiomeMessageDialog GetCancelDialog()
        {            
            string cancelCaption = (string)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\Text\txt_CancelCaption");
            
            return BiomeMessageDialog.Show((string)SkinManager.Instance.LoadComponentValue(@"PageBase\TwoButtonPage\FourButtonPage\pInputBase\Text\txt_CancelMessage"),
                cancelCaption, BiomeMessageDialog.Buttons.OKCancel,
                BiomeBaseDialog.Mode.Error, PageController.Instance.CurrentPage);
        }

        private void GoToSelectedPageState()
        {
            // `Hide` looks up `PageController.Instance.CurrentPage.MainLayout`, so it must run
            // before `Previous` changes the current page, or it would search the wrong layout.
            Hide();

            // Transitions are turned on only around this jump and switched back off right after
            // `Previous`.
            PageController.Instance.ShowAllTransitions = true;
            PageController.Instance.CurrentPage.BeforeBackPathJump();
            PageController.Instance.Previous(m_selectedPageState.PageGuid);
            PageController.Instance.ShowAllTransitions = false;
        }

        private void m_pathGallery_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // `SelectedItem` is null when nothing is selected, for example with an empty adapter,
            // and the label then keeps its previous text.
            if (m_pathGallery.SelectedItem != null)
            {
                PageState state = ((BackPathImageView)m_pathGallery.SelectedView).PageState;
                m_pageTitle.Text = state.PageName;
            }
        }
        #endregion     

        #region Static Methods
        /// <summary>
        /// This will create a BackPath Control and add it to the current page
        /// </summary>
        public static void Show(Context _context)
        {
            BackPath backPath = new BackPath(_context);

            FrameLayout.LayoutParams layParams = new FrameLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // Full-size FrameLayout params make the overlay cover the whole main layout of the
            // current page.
            PageController.Instance.CurrentPage.MainLayout.AddView(backPath, layParams);

            // Fades the overlay from fully transparent to opaque over 500 ms; `BringToFront` then
            // places it above the page's other children.
            AlphaAnimation animation = new AlphaAnimation(0, 1);
            animation.Duration = 500;
            backPath.StartAnimation(animation);
            backPath.BringToFront();
        }
        #endregion

        #region Public Methods
        public void Hide()
        {
            // After removal the view is disposed, so no member of this instance should be used
            // after `Hide` returns.
            PageController.Instance.CurrentPage.MainLayout.RemoveView(this);
            Dispose(true);
        }
        #endregion

        #region Private Methods
        private void PadClick(object sender, EventArgs e)
        {
            Hide();
        }
        #endregion
    }
}
