/*
 * Presents a barcode entry page with a skinned image above a white text box, and hands a scan
 * button on the button bar to a BarCodeManager. Scanned values arrive both through the manager's
 * OnScanResult event and through OnActivityResult via GetScanResult, and each overwrites the box.
 * The text survives activity recreation through the saved-state bundle. FormulateOutput turns it
 * into the page's one output parameter, with trailing line breaks removed. CreateLayout must run
 * before Initialize, LoadSkinComponents and the save and restore hooks, because they all use views
 * it creates.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using NorreRex.Enums;
using NorreRex.UI.ControlLayer.Managers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.Helpers;

namespace DalviTor.InterfaceLayer.Pages.Input
{
    /// <summary>
    /// Handling these configuration changes stops Android from recreating the activity on rotation
    /// or keyboard changes, so text size is adjusted in pInputBarCode_OnSizeChanged instead. The
    /// soft keyboard stays shown, and the window resizes around it.
    /// </summary>
    [Activity(Label = "Touch Mobile",
        ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation |
                               ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize,
        MainLauncher = false, WindowSoftInputMode = SoftInput.StateAlwaysVisible | SoftInput.AdjustResize)]
    public class pInputBarCode : pInputBase
    {
        private EditText m_scanResult;
        private ImageView m_imageView;
        private const float DEFAULT_LABEL_TEXT_SIZE_P = 16f;
        private const float DEFAULT_TEXEDIT_TEXT_SIZE_L = 14f;
        private const string SCAN_BARCODE_IMAGE_PATH = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\img_BarCode";
        private const string HEADER_TEXT_PATH = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\txt_Header";
        /// <summary>
        /// Bundle key for the text box contents, written in OnSaveInstanceState and read back in
        /// OnPostCreate.
        /// </summary>
        private const string SAVED_VALUE = "VALUE";
        private BarCodeManager m_barCodeManager;

        public pInputBarCode()
        {
        }

        public pInputBarCode(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        private void SetupManager()
        {
            // The null check keeps one manager and one event subscription even if CreateLayout
            // runs more than once.
            if (m_barCodeManager == null)
            {
                m_barCodeManager = new BarCodeManager(this);
                m_barCodeManager.OnScanResult += m_barCodeManager_OnScanResult;
            }
        }

        protected override void CreateLayout()
        {
            base.CreateLayout();
            // Must come before AddScanButton, which calls SetupScanButton on the manager.
            SetupManager();
            // A zero height with weight 0.7 lets the text box take its weighted share of the
            // content area's height.
            var params1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 0, .7f);

            OnSizeChanged += pInputBarCode_OnSizeChanged;

            m_imageView = new ImageView(this);
            m_content.AddView(m_imageView);

            m_scanResult = new EditText(this);
            m_scanResult.SetBackgroundColor(Color.White);
            m_scanResult.SetTextColor(Color.Black);
            m_scanResult.Gravity = GravityFlags.Top;
            m_content.AddView(m_scanResult, params1);
            AddScanButton();
        }

        private void pInputBarCode_OnSizeChanged(int _w, int _h, int _oldw, int _oldh, bool _bPortrait)
        {
            if (m_scanResult != null)
            {
                m_scanResult.SetTextSize(ComplexUnitType.Px,
                    GuiUtility.GetFontSizeAsDP(DEFAULT_LABEL_TEXT_SIZE_P, this));

                // The portrait size is applied first and is replaced only in landscape, so the box
                // uses 16 in portrait and 14 in landscape before GetFontSizeAsDP converts it.
                if (!_bPortrait)
                {
                    m_scanResult.SetTextSize(ComplexUnitType.Px,
                        GuiUtility.GetFontSizeAsDP(DEFAULT_TEXEDIT_TEXT_SIZE_L, this));
                }
            }
        }

        protected void AddScanButton()
        {
            // Taking the count before AddButton gives the index of the new button, provided it is
            // appended at the end.
            int index = m_btn2.Bottle.Count;

            m_btn2.Bottle.AddButton(this);

            // IT CHECK
            /* This sets the 'More' button for this CaptureBarcode page 
              to be disabled. */

            m_btn2.Bottle[index].IsAllowedInMore = false;
            m_barCodeManager.SetupScanButton(m_btn2.Bottle[index]);
        }

        protected override void Initialize(PageState _psState)
        {
            base.Initialize(_psState);
            if (m_objValue != null)
            {
                m_scanResult.Text = m_objValue.ToString();
            }
        }

        private void m_barCodeManager_OnScanResult(string _value)
        {
            m_scanResult.SetText(_value, TextView.BufferType.Normal);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString(SAVED_VALUE, m_scanResult.Text);
        }

        protected override void OnPostCreate(Bundle savedInstanceState)
        {
            base.OnPostCreate(savedInstanceState);
            if (savedInstanceState != null)
            {
                m_scanResult.Text = savedInstanceState.GetString(SAVED_VALUE);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Whatever GetScanResult returns replaces the box text for any request or result code,
            // and base handling runs afterwards.
            string value = m_barCodeManager.GetScanResult(requestCode, resultCode, data);
            m_scanResult.SetText(value, TextView.BufferType.Normal);
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void LoadSkinComponents()
        {
            base.LoadSkinComponents();
            var headerText = SkinManager.Instance[HEADER_TEXT_PATH] as string;
            SetTopHeaderText(headerText);

            var barcodeBmp = SkinManager.Instance[SCAN_BARCODE_IMAGE_PATH] as Bitmap;
            m_imageView.SetImageBitmap(barcodeBmp);
        }

        protected override void ClearClick(object sender, System.EventArgs e)
        {
            base.ClearClick(sender, e);
            m_scanResult.Text = string.Empty;
        }

        protected override PageParameterDictionary FormulateOutput()
        {
            var barcode = new char[] { '\r', '\n' };
            var outputs = new PageParameterDictionary();
            var barcodeValue = m_scanResult.Text;
            // Only trailing CR and LF characters are removed, so "12345\r\n" becomes "12345",
            // while "\r\n" becomes empty and is sent as null.
            barcodeValue = barcodeValue.TrimEnd(barcode);
            if (!string.IsNullOrEmpty(barcodeValue))
            {
                outputs.AddInputParameter(m_strFieldName, barcodeValue);
            }
            else
            {
                outputs.AddInputParameter(m_strFieldName, null);
            }
            return outputs;
        }

        protected override void SetForReentry()
        {
            // Re-entry starts with an empty box, as ClearClick does, but without running the base
            // clear logic.
            m_scanResult.Text = string.Empty;
        }

        protected override void Dispose(bool _disposing)
        {
            // Nulling the manager after unsubscribing makes a second Dispose skip this block.
            base.Dispose(_disposing);

            if (m_barCodeManager != null)
            {
                m_barCodeManager.OnScanResult -= m_barCodeManager_OnScanResult;
                m_barCodeManager.Dispose();
                m_barCodeManager = null;
            }
        }
    }
}
