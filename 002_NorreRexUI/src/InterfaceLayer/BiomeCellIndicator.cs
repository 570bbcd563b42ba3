/*
 * Shows the cellular signal as one of six skin bitmaps. The constructor creates a
 * BiomeCellReceiver, starts it listening and shows the lowest image. Each UpdateIndicator call
 * refreshes the receiver, swaps in the bitmap for SignalLevel / SIGNAL_MAX and sets it on the
 * view.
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
    public class BiomeCellIndicator : ImageView
    {
        #region Member Variables

        private BiomeCellReceiver m_cell;
        private Bitmap m_currentImage;
        /// <summary>
        /// Keeps Dispose from releasing the receiver twice.
        /// </summary>
        private bool m_bDisposed;

        #endregion

        #region Constructor

        public BiomeCellIndicator(Context _context) : base(_context)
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

                m_cell.Dispose();
            }
        }

        #region Initialize & Create

        private void Initialize(Context _context)
        {
            m_cell = new BiomeCellReceiver();
            m_cell.StartListening(_context);
            m_currentImage = (Bitmap)SkinManager.Instance["Misc\\CellIndicator\\img_Cell0"];
        }

        public void UpdateIndicator()
        {
            if (m_cell != null)
            {
                m_cell.Update();
            }
            CellIndicatorUpdate();
            // CellIndicatorUpdate only swaps the field, so the new bitmap is applied here.
            SetImageBitmap(m_currentImage);
        }

        private void CreateLayout(Context _context)
        {
            this.SetPadding(3, 0, 3, 0);
            SetImageBitmap(m_currentImage);
        }

        public void CellIndicatorUpdate()
        {
            // Float division gives the fraction of the maximum; e.g. level 3 of 5 gives 0.6, which
            // lands in the img_Cell80 band.
            float signal = (float)m_cell.SignalLevel / ((float)BiomeCellReceiver.SIGNAL_MAX);

            if (m_currentImage != null)
            {
                // The view lets go of the old bitmap before it is disposed, so it is never left
                // drawing a disposed bitmap.
                SetImageBitmap(null);
                m_currentImage.Dispose();
            }

            // The bands are half-open: below 0.1 picks img_Cell0 and below 0.2 picks img_Cell20.
            // The bands then rise in steps of 0.2, and 0.8 or more picks img_Cell100.
            if (signal < .1f)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\CellIndicator\\img_Cell0"];
            }
            else if (signal < .2f)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\CellIndicator\\img_Cell20"];
            }
            else if (signal < .4f)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\CellIndicator\\img_Cell40"];
            }
            else if (signal < .6f)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\CellIndicator\\img_Cell60"];
            }
            else if (signal < .8f)
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\CellIndicator\\img_Cell80"];
            }
            else
            {
                m_currentImage = (Bitmap)SkinManager.Instance["Misc\\CellIndicator\\img_Cell100"];
            }
        }

        #endregion
    }
}
