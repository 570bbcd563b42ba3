/*
 * Shows the Wi-Fi level as one of six skin bitmaps. The constructor creates a BiomeWiFiReceiver,
 * starts it listening and shows the img_WiFi0 image. UpdateIndicator refreshes the receiver, swaps
 * in the bitmap for its WiFiLevel and sets it on the view, and Dispose releases the bitmap and
 * receiver once.
 */
#region Using Directives

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using NorreRex.UI.ControlLayer.Receivers;
using NorreRex.UI.ControlLayer.Skinning;

#endregion

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeWiFiIndicator : ImageView
    {
        #region Member Variables

        private Bitmap m_currentImage;
        private BiomeWiFiReceiver m_wifiReceiver;
        /// <summary>
        /// Makes a repeat Dispose call release nothing a second time.
        /// </summary>
        private bool m_bDisposed;

        #endregion

        #region Constructor

        public BiomeWiFiIndicator(Context _context) : base(_context)
        {
            Initialize(_context);
            CreateLayout(_context);
        }

        #endregion

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            if (!m_bDisposed)
            {
                m_bDisposed = true;

                // The current bitmap is released here as well as the receiver.
                if (m_currentImage != null)
                {
                    m_currentImage.Dispose();
                }

                if (m_wifiReceiver != null)
                {
                    m_wifiReceiver.Dispose();
                }
            }
        }

        #region Initialize & Create

        private void Initialize(Context _context)
        {
            // Listening starts at construction; UpdateIndicator then polls the receiver's current
            // level.
            m_wifiReceiver = new BiomeWiFiReceiver();
            m_wifiReceiver.StartListening(_context);
            m_currentImage = (Bitmap)SkinManager.Instance["Misc\\WiFiIndicator\\img_WiFi0"];
        }

        private void CreateLayout(Context _context)
        {
            this.SetPadding(3, 3, 3, 3);
            SetImageBitmap(m_currentImage);
        }

        public void UpdateIndicator()
        {
            m_wifiReceiver.Update();
            WiFiIndicatorUpdate();
            // WiFiIndicatorUpdate only replaces the field, so the new bitmap is applied here.
            SetImageBitmap(m_currentImage);
        }

        public void WiFiIndicatorUpdate()
        {
            int wifiLevel = m_wifiReceiver.WiFiLevel;

            if (m_currentImage != null)
            {
                // The view drops the old bitmap before it is disposed, so it never draws a
                // disposed one.
                SetImageBitmap(null);
                m_currentImage.Dispose();
            }

            // Levels 1 to 5 map to img_WiFi0 through img_WiFi80, e.g. level 3 picks img_WiFi40;
            // any other value, such as 0 or 6, picks img_WiFi100.
            if (wifiLevel == 1)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\WiFiIndicator\\img_WiFi0"];
            }
            else if (wifiLevel == 2)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\WiFiIndicator\\img_WiFi20"];
            }
            else if (wifiLevel == 3)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\WiFiIndicator\\img_WiFi40"];
            }
            else if (wifiLevel == 4)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\WiFiIndicator\\img_WiFi60"];
            }
            else if (wifiLevel == 5)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\WiFiIndicator\\img_WiFi80"];
            }
            else
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\WiFiIndicator\\img_WiFi100"];
            }
        }

        #endregion
    }
}
