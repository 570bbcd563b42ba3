/*
 * Provides a page where a barcode is scanned or typed into a text box and then used to start a
 * lookup. CreateLayout builds an image and the text box, creates one BarCodeManager and binds it
 * to the third button. Scan results arrive either through the manager's OnScanResult event or
 * through OnActivityResult, and both write the text box and click the fourth button.
 * NextButtonClick turns the text into a DocIdentifierQueryRunner and hands it to the next page
 * through PageController. The text survives activity recreation through the saved-instance bundle,
 * and Dispose detaches and releases the manager.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NorreRex.LocalStorage.Query;
using NorreRex.UI.ControlLayer.Managers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Pages.Animations;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer.Queries;
using Java.Lang;

namespace DalviTor.InterfaceLayer.Pages
{
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.ScreenLayout | ConfigChanges.Orientation, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    internal class pFindByBarcodeBase : FourButtonPage
    {
        private EditText m_scanResult;
        private ImageView m_imageView;
        protected const float DEFAULT_TEXEDIT_TEXT_SIZE_P = 15;
        protected const float DEFAULT_TEXEDIT_TEXT_SIZE_L = 14;

        private const string SCAN_BARCODE_IMAGE_PATH = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\img_BarCode";
        private const string HEADER_TEXT_PATH = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\txt_Header";

        /// <summary>
        /// Bundle key under which the text box contents are saved and restored.
        /// </summary>
        private const string SAVED_VALUE = "VALUE";

        private BarCodeManager m_barCodeManager;

        public pFindByBarcodeBase()
        {
            KeyboardMode = true;
        }

        public pFindByBarcodeBase(System.IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            KeyboardMode = true;
        }

        private void SetupManager()
        {
            // The manager is created and subscribed only once, so a repeated CreateLayout does not
            // add a second OnScanResult handler.
            if (m_barCodeManager == null)
            {
                m_barCodeManager = new BarCodeManager(this);
                m_barCodeManager.OnScanResult += m_barCodeManager_OnScanResult;
            }
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);
            bool numeric = false;
            // Switches the text box to numeric input only when NUMERIC_KEYBOARD is present and
            // true; m_scanResult must already have been built by CreateLayout.
            if (GetPageParam<bool>(ref numeric, "NUMERIC_KEYBOARD") && numeric)
            {
                m_scanResult.SetRawInputType(Android.Text.InputTypes.ClassNumber);
            }
        }

        private void m_barCodeManager_OnScanResult(string _value)
        {
            m_scanResult.SetText(_value, TextView.BufferType.Normal);

            // Clicking the fourth button right after filling the text lets a scan proceed without
            // a manual tap.
            m_btn4.PerformClick();
        }

        protected override void CreateLayout()
        {
            base.CreateLayout();
            SetupManager();
            OnSizeChanged += pFindByBarcodeBase_OnSizeChanged;
            // A height of zero with weight 0.7 makes the text box take its height from a share of
            // the free space in m_content rather than from its content.
            var lp = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, 0.7f);

            m_imageView = new ImageView(this);
            m_content.AddView(m_imageView);

            m_scanResult = new EditText(this);

            m_scanResult.SetBackgroundColor(Color.White);
            m_scanResult.SetTextColor(Color.Black);
            m_scanResult.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
            m_scanResult.Gravity = GravityFlags.Top;

            m_content.AddView(m_scanResult, lp);     //Add the edit text

            // Bottle Buttons
            m_btn2.UseBottle(1, NorreRex.UI.InterfaceLayer.BiomeButton.BottleDirection.Left, this, GravityFlags.Left);
            // Count is read before AddButton, so it equals the index of the button about to be
            // added; with an empty bottle it is 0.
            var buttonIndex = m_btn2.Bottle.Count;

            m_btn2.Bottle.AddButton(this);
            m_btn2.Bottle[buttonIndex].IsAllowedInMore = false;

            m_barCodeManager.SetupScanButton(m_btn3);
            
            // The portrait size 15 is applied first and replaced by the landscape size 14 when the
            // page is not in portrait; the same rule runs again on every size change.
            m_scanResult.SetTextSize(Android.Util.ComplexUnitType.Dip,GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_P, this));
            if (!m_bPortrait)
            {
                m_scanResult.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_L, this));
            }

        }

        void pFindByBarcodeBase_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            m_scanResult.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_P, this));
            if (!_bPortrait)
            {
                m_scanResult.SetTextSize(Android.Util.ComplexUnitType.Dip, GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_L, this));
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString(SAVED_VALUE, m_scanResult.Text);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);

            // A null bundle means a fresh start, so the text box keeps its initial contents.
            if (savedInstanceState != null)
            {
                m_scanResult.Text = savedInstanceState.GetString(SAVED_VALUE);
            }
        }

        protected override void NextButtonClick(object _sender, System.EventArgs _e)
        {
            base.NextButtonClick(_sender, _e);

            var psState = new PageState();
            psState.AnimationType = typeof(paSlide);

            string bc = m_scanResult.Text;
            // The query runner is built from the raw text, and the same text goes out as
            // PAGE_HEADING_LOWER, which list pages such as pFindListAsset show in their lower
            // header.
            DocIdentifierQueryRunner qr = plQueryRunnerCreator.GenerateBarCodeAsset(bc);

            psState.PageParameters.Add("QUERY_RUNNER", qr);
            psState.PageParameters.Add("PAGE_HEADING_LOWER", bc);

            PageController.Instance.Next(psState, true);
        }

        protected override void SwappingOut_proc()
        {
            base.SwappingOut_proc();
            // Dispose sets the manager to null, so this guard avoids cancelling a released
            // manager.
            if (m_barCodeManager != null)
            {
                m_barCodeManager.Cancel();
            }
        }

        protected override string GetLastUsedDefaultButtonName()
        {
            return @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\btn_Scan";
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The text box is overwritten with whatever the manager returns, even when the scan
            // was cancelled.
            string value = m_barCodeManager.GetScanResult(requestCode, resultCode, data);
            m_scanResult.SetText(value, TextView.BufferType.Normal);
            base.OnActivityResult(requestCode, resultCode, data);

            // Compares the enum member's name, so every result other than Canceled, such as Ok,
            // triggers the automatic click.
            if (resultCode.ToString() != "Canceled")
                m_btn4.PerformClick(); //no need of btn4 click if user is quitting the page by canceling the barcode scan activity
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            var title = SkinManager.Instance[HEADER_TEXT_PATH] as string;
            SetTopHeaderText(title);
            PageName = title;
            // The skin value is cast with as, so a missing or non-Bitmap entry gives the image
            // view null.
            var img_Scan = SkinManager.Instance[SCAN_BARCODE_IMAGE_PATH] as Bitmap;
            m_imageView.SetImageBitmap(img_Scan);
            m_btn2.Visibility = Android.Views.ViewStates.Invisible;
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            // Unsubscribing drops the manager's reference back to this page, and clearing the
            // field lets the null checks elsewhere detect disposal.
            if (m_barCodeManager != null)
            {
                m_barCodeManager.OnScanResult -= m_barCodeManager_OnScanResult;
                m_barCodeManager.Dispose();
                m_barCodeManager = null;
            }
        }
    }
}
