/*
 * An image view that shows a battery icon from the skin and keeps a BiomeBatteryReceiver listening
 * for battery changes. The receiver is created and started in Initialize before CreateLayout puts
 * the first bitmap on screen. Each update from the receiver calls BatteryIndicatorUpdate and then
 * shows whatever m_currentImage holds. Dispose releases the bitmap and the receiver once.
 */
using Android.Content;
using Android.Widget;

using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Receivers;
using NorreRex.UI.ControlLayer.Skinning;

namespace NorreRex.UI.InterfaceLayer
{
    public class BiomeBatteryIndicator : ImageView
    {
        private Android.Graphics.Bitmap m_currentImage;

        private bool m_bDisposed;

        public BiomeBatteryIndicator(Context _context) : base(_context)
        {
            Initialize(_context);
            CreateLayout(_context);
        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            // The flag keeps a second Dispose call from disposing the bitmap and receiver again.
            if (!m_bDisposed)
            {
                m_bDisposed = true;

                if (m_currentImage != null)
                    m_currentImage.Dispose();

                if (m_battery != null)
                    m_battery.Dispose();
            }
        }

        private void Initialize(Context _context)
        {
            // Listening starts right away, so updates can arrive from this point until Dispose
            // disposes the receiver.
            m_battery = new BiomeBatteryReceiver();
            m_battery.OnBatteryUpdate += new BiomeBatteryReceiver.BatteryStatusUpdate(m_battery_OnBatteryUpdate);
            // start getting updates!!
            m_battery.StartListening(_context);

            // get an sample image so the indicator is allocated.
            m_currentImage = (Android.Graphics.Bitmap)SkinManager.Instance["Misc\\BatteryIndicator\\img_Battery0"];
        }

        /// <summary>
        /// The 3-pixel padding on the left and right only spaces the icon from its neighbours.
        /// </summary>
        private void CreateLayout(Context _context)
        {
            SetPadding(3, 0, 3, 0);

            SetImageBitmap(m_currentImage);
        }

        private void m_battery_OnBatteryUpdate(BiomeBatteryReceiver _battery)
        {
            BatteryIndicatorUpdate();

            SetImageBitmap(m_currentImage);
        }

        /// <summary>
        /// Changes the image being used by this battery indicator based on the state of the battery
        /// </summary>
        public void BatteryIndicatorUpdate()
        {
        }

        BiomeBatteryReceiver m_battery;
    }
}
