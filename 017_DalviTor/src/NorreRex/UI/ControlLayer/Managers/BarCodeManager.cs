/*
 * Turns barcode scans into text delivered through the OnScanResult event, using one of three
 * scanners: the ZXing camera scanner started from a button prepared by SetupScanButton, the
 * BELLATIX scanner when a question's identifiers configure it, or an external scanner app launched
 * for an activity result. ParseQuestionConfig resets and reapplies the per-question choices, and
 * m_btnScan_Click then picks a scanner, letting the question override beat the global setting.
 * GetScanResult decodes the result an activity receives from the external app. Dispose undoes the
 * ZXing initialisation and detaches from the BELLATIX scanner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.InterfaceLayer.Pages;
using NorreRex.UI.PresentationLayer;
using DalviTor.PresentationLayer;
using Resource = DalviTor.Resource;
using ZXing.Mobile;
using Plugin.SimpleAudioPlayer;
using NorreRex.UI.InterfaceLayer;

namespace NorreRex.UI.ControlLayer.Managers
{
    /// <summary>
    /// Handles barcode scanning, using the ZXing scanner through SetupScanButton, the BELLATIX scanner
    /// when a question configures it, or an external scanner app through an activity result.
    /// </summary>
    public class BarCodeManager : IDisposable
    {
        /// <summary>
        /// Skin path applied to the scan button; the text paths below feed the missing-scanner and
        /// market dialogs.
        /// </summary>
        public const string SCAN_BUTTON_SKIN_PATH = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\btn_Scan";
        /// <summary>
        /// Package that must own the activity resolving the SCAN intent before the external scanner
        /// is used.
        /// </summary>
        private const string BS_PACKAGE = @"com.melvedex.barcodescanner";
        private const string BS_PACKAGE_SCAN = @"com.melvedex.barcodescanner.SCAN";
        private const string SCAN_SOFTWARE_CAPTION = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\txt_ScanSoftwareCaption";
        private const string SCAN_SOFTWARE_MESSAGE = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\txt_ScanSoftwareMessage";
        private const string ANDROID_MARKET_MESSAGE = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\txt_AndroidMarketMessage";
        private const string ANDROID_MARKET_CAPTION = @"PageBase\TwoButtonPage\FourButtonPage\pInputBase\pInputBarCode\txt_AndroidMarketCaption";
        /// <summary>
        /// Request code matched in GetScanResult to recognise the external scanner's reply.
        /// </summary>
        private const int REQ_CODE_SCAN = 1902;

        public Activity m_activity;

        private plBellaTixScanner m_bellatixScanner;
        private MobileBarcodeScanner m_scanner;

        private bool m_bIsDisposed = false;
        /// <summary>
        /// Set to BELLATIX by ParseQuestionConfig; when non-null it replaces the configured scanner
        /// id.
        /// </summary>
        private string m_overrideScanner = null;

        public delegate void ScanResultDelegate(string _value);
        public event ScanResultDelegate OnScanResult;

        public void SetupScanButton(BiomeButtonBase _button) 
        {
            _button.Skin(SCAN_BUTTON_SKIN_PATH);

            // Each click builds a fresh ZXing scanner and overlay; the overlay's flash and close
            // buttons call ToggleTorch and Cancel on the scanner held in m_scanner.
            _button.Click += async (a, c) =>
            {
                m_scanner = new MobileBarcodeScanner();

                ISimpleAudioPlayer player = CrossSimpleAudioPlayer.Current;
				player.Load("beep.mp3");

				m_scanner.UseCustomOverlay = true;

				//Inflate our custom overlay from a resource layout
                View zxingOverlay = LayoutInflater.FromContext(m_activity.ApplicationContext).Inflate(Resource.Layout.bottom_controls, null);

                //Find the button from our resource layout and wire up the click event
                var flashButton = zxingOverlay.FindViewById<Button>(Resource.Id.flashButton);
                flashButton.Click += (sender, e) => m_scanner.ToggleTorch();

                var cancelButton = zxingOverlay.FindViewById<Button>(Resource.Id.closeButton);
                cancelButton.Click += (sender, e) => m_scanner.Cancel();

                m_scanner.CustomOverlay = zxingOverlay;

				// Scan yields null when the user cancels, and then no beep plays and no event is
				// raised; the beep also needs at least one OnScanResult subscriber.
				var result = await m_scanner.Scan(new MobileBarcodeScanningOptions()
				{
					AutoRotate = true
				});
				m_scanner = null;
				zxingOverlay = null;
				flashButton = null;
				cancelButton = null;

				if (result != null)
				{
					if (OnScanResult != null)
					{
						player.Play();

						OnScanResult(result.Text);
					}
				}
			};
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_activity"></param>
        public BarCodeManager(Activity _activity)
        {
            m_activity = _activity;

            // Initialize the scanner first so it can track the current context
            MobileBarcodeScanner.Initialize(_activity.Application);

            // BELLATIX results and errors arrive through m_onScanResult, which forwards them to
            // OnScanResult.
            m_bellatixScanner = new plBellaTixScanner();
            m_bellatixScanner.OnScanResult += new plBellaTixScanner.ScanResultDelegate(m_onScanResult);
        }

        /// <summary>
        /// Stops only the BELLATIX scanner; a running ZXing scan is ended through its overlay's
        /// close button.
        /// </summary>
        public void Cancel()
        {
            m_bellatixScanner.StopScanner();
        }

        /// <summary>
        /// True means one scan per start; ParseQuestionConfig overwrites it from the text input
        /// method's NextEntryAfterScan.
        /// </summary>
        bool m_bSingleScan = true;
        public void ResetConfiguration()
        {
            m_bSingleScan = true;
            m_bellatixScanner.ResetConfiguration();
            m_overrideScanner = null;
        }

        /// <summary>
        /// Parses the question config (like from the QR code data type).
        /// </summary>
        public void ParseQuestionConfig(QuestionType _questionType, object _existingAnswerValue)
        {
            // Resetting first means a question without GROK_CONFIG, or a non-text question, falls
            // back to single scan and the global scanner setting.
            ResetConfiguration();

            // See if this is a text data type, only then do we process these identifiers.
            if (_questionType != null && _questionType.BiomeDataType.InputMethod is NorreRex.Objects.InputMethods.TextInputMethod)
            {
                m_bSingleScan = ((NorreRex.Objects.InputMethods.TextInputMethod)_questionType.BiomeDataType.InputMethod).NextEntryAfterScan;

                // BELLATIX identifiers
                if (_questionType.Identifiers.ContainsKey("GROK_CONFIG"))
                {
                    m_overrideScanner = "BELLATIX";
                    // An existing answer makes the BELLATIX config parse with link processing
                    // enabled.
                    bool processLink = (_existingAnswerValue != null);
                    m_bellatixScanner.ParseConfig(_questionType.Identifiers["GROK_CONFIG"], m_bSingleScan, processLink);
                }
            }
        }

        /// <summary>
        /// Errors are shown in a failure dialog with the error text as the message and are not
        /// forwarded; null content is dropped silently.
        /// </summary>
        private void m_onScanResult(string _content, bool _bisError)
        {
            if (_bisError)
            {
                BiomeMessageDialog.Show(_content, "Scan Error", BiomeMessageDialog.Buttons.OkCancel, BiomeBaseDialog.Mode.Failure, m_activity);
                return;
            }

            if (_content != null && OnScanResult != null)
            {
                OnScanResult(_content);
            }
        }

        private void m_btnScan_Click(object _sender, EventArgs _e)
        {
            // Both ids are upper-cased, so the comparison below ignores case, and an override wins
            // over the global BarcodeScannerId setting.
            string scannerId = NorreRex.UI.PresentationLayer.plSettings.BarcodeScannerId.ToUpper();
            if (m_overrideScanner != null)
            {
                scannerId = m_overrideScanner.ToUpper();
            }

            if (scannerId == "BELLATIX".ToUpper())
            {
                m_bellatixScanner.StartScanner(m_bSingleScan);
                return;
            }

            // The external app is used only if the SCAN intent resolves to an activity in
            // BS_PACKAGE; otherwise a skinned warning says scan software is missing.
            Intent scanIntent = new Intent(BS_PACKAGE_SCAN);
            if (FindTargetAppPackage(scanIntent, m_activity))
            {
                m_activity.StartActivityForResult(scanIntent, REQ_CODE_SCAN);
                return;
            }

            BiomeMessageDialog.Show((string)SkinManager.Instance[SCAN_SOFTWARE_MESSAGE],
                (string)SkinManager.Instance[SCAN_SOFTWARE_CAPTION],
                BiomeMessageDialog.Buttons.OkOnly, BiomeBaseDialog.Mode.Warning, m_activity);
        }

        private void BarCodeHelper_PositiveEvent()
        {
            // If no activity can handle the intent, the ActivityNotFoundException is caught, shown
            // with the skinned market message and traced as a warning.
            Intent marketIntent = new Intent(Intent.ActionView);
            try
            {
                m_activity.StartActivity(marketIntent);
            }
            catch (ActivityNotFoundException ane)
            {
                BiomeMessageDialog.Show((string)SkinManager.Instance[ANDROID_MARKET_MESSAGE],
                    (string)SkinManager.Instance[ANDROID_MARKET_CAPTION],
                    BiomeMessageDialog.Buttons.OkOnly, m_activity);
                TraceFileHelper.Warning((string)SkinManager.Instance[ANDROID_MARKET_MESSAGE] + " " + ane.ToString());
            }
        }

        private static bool FindTargetAppPackage(Intent intent, Activity _activity)
        {
            // MatchDefaultOnly limits matches to activities accepting the default category, as
            // StartActivity requires; other packages handling the same action do not count.
            IList<ResolveInfo> matches = _activity.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            if (matches != null)
            {
                foreach (ResolveInfo info in matches)
                {
                    if (info.ActivityInfo.PackageName == BS_PACKAGE)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the SCAN_RESULT extra only for REQ_CODE_SCAN with an Ok result; any other
        /// request code, a cancel or a failure gives an empty string.
        /// </summary>
        public string GetScanResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            if (requestCode == REQ_CODE_SCAN)
            {
                if (resultCode == Android.App.Result.Ok)
                {
                    return data.GetStringExtra("SCAN_RESULT");
                }
            }
            return string.Empty;
        }

        #region IDisposable Implementation
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!m_bIsDisposed)
            {
                this.m_bIsDisposed = true;

                // Empty the static context
                MobileBarcodeScanner.Uninitialize(m_activity.Application);

                // m_activity is cleared only after Uninitialize has used its Application.
                m_activity = null;

                if (m_bellatixScanner != null)
                {
                    // Removing the handler keeps the BELLATIX scanner from calling back into this
                    // disposed manager.
                    m_bellatixScanner.OnScanResult -= new plBellaTixScanner.ScanResultDelegate(this.m_onScanResult);
                    m_bellatixScanner.StopScanner();
                    m_bellatixScanner = null;
                }
            }
        }
        #endregion
    }
}
