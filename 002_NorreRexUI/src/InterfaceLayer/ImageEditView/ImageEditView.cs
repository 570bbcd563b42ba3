/*
 * An ImageView that edits a bitmap: one manipulator, chosen by Mode, receives each touch and
 * paints its overlay after the image, and CommitChanges bakes the edits into a new bitmap. Two
 * transforms are kept apart. ImageMatrix is the on-screen transform that panning, zooming and
 * rotating change, while m_appliedMatrix records only the rotations from Rotate and is applied to
 * the pixels at commit. Setting Mode disposes the current manipulator and creates a new one, so
 * DrawColor, Stroke and HasDrawing reach the drawing manipulator only while it is first in the
 * list. Stroke size and colour are loaded from and saved to RegistryHelper under DrawingSettings.
 */
using System;
using System.Collections.Generic;

using Android.Views;
using Android.Graphics;
using Android.Content;
using Android.Widget;
using Android.Util;


using NorreRex.Helpers;
using NorreRex.UI.Constants;

namespace NorreRex.UI.InterfaceLayer.ImageEditView
{
    public class ImageEditView : ImageView, View.IOnTouchListener
    {
        /// <summary>
        /// The blob the shown picture came from, when it came from one.
        /// </summary>
        public NorreRex.Objects.BlobPointer BlobPointer { get; set; }

        protected bool m_bDisposed;

        internal Matrix m_appliedMatrix = new Matrix();
        /// <summary>
        /// Bounds of the loaded bitmap in its own pixels, from (0,0) to its width and height. It is
        /// mapped through ImageMatrix to find where the image sits on screen.
        /// </summary>
        internal RectF m_origImageRect;
        internal Bitmap m_image;

        Paint m_textPaint;
        Color m_drawColor = Color.LimeGreen;
        float m_strokeSize = 10;

        internal ImageEditViewMode m_mode;
        /// <summary>
        /// Manipulators get touches and draw in list order. AttachManipulator is only called with
        /// false in this class, so the list holds one entry.
        /// </summary>
        List<AbstractImageManipulator> m_lManipulators;

        public bool ShowModeText { get; set; }
        public ImageEditViewMode Mode
        {
            get
            {
                return m_mode;
            }
            set
            {
                m_mode = value;
                AttachManipulator(false);
            }
        }

        public Matrix AppliedMatrix { get { return m_appliedMatrix; } }

        public Color DrawColor
        {
            get
            {
                return m_drawColor;
            }
            set
            {
                if (m_lManipulators.Count > 0 && m_lManipulators[0] is imDraw)
                {
                    ((imDraw)m_lManipulators[0]).DrawColor = value;
                }

                m_drawColor = value;
                // Saved as the packed ARGB integer, which Initialize parses back with
                // int.TryParse.
                RegistryHelper.Save("DrawingSettings", "StrokeColor", m_drawColor.ToArgb());
            }
        }

        public float Stroke
        {
            get
            {
                return m_strokeSize;
            }
            set
            {
                if (m_lManipulators.Count > 0 && m_lManipulators[0] is imDraw)
                {
                    ((imDraw)m_lManipulators[0]).Stroke = value;
                }

                m_strokeSize = value;
                RegistryHelper.Save("DrawingSettings", "StrokeSize", m_strokeSize);
            }
        }

        public bool HasDrawing
        {
            get
            {
                if (m_lManipulators.Count > 0 && m_lManipulators[0] is imDraw)
                {
                    return ((imDraw)m_lManipulators[0]).HasDrawing;
                }
                else
                {
                    return false;
                }
            }
        }

        public float Zoom
        {
            get
            {
                // Reads the X scale entry of the on-screen matrix. imMove uses this value to keep
                // pinch zoom within its limits.
                float[] values = new float[9];
                ImageMatrix.GetValues(values);
                return values[Android.Graphics.Matrix.MscaleX];
            }
        }

        public ImageEditView(Context context): base(context)
        {
            Initialize();
        }

        public ImageEditView(Context context, IAttributeSet attrs): base(context, attrs)
        {
            Initialize();
        }

        public ImageEditView(Context context, IAttributeSet attrs, int defStyle): base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {
            this.ShowModeText = true;
            // The list must exist before Mode is assigned below, because the Mode setter clears
            // this list and adds to it.
            this.m_lManipulators = new List<AbstractImageManipulator>();
            this.SetOnTouchListener(this);
            this.Mode = ImageEditViewMode.Move;

            // Settings come back as strings. A missing or unparsable value falls back to stroke 10
            // or LimeGreen.
            if (!float.TryParse((string)RegistryHelper.Load("DrawingSettings", "StrokeSize"), out m_strokeSize))
            {
                m_strokeSize = 10;
            }
            int nColor;
            if (!int.TryParse((string)RegistryHelper.Load("DrawingSettings", "StrokeColor"), out nColor))
            {
                m_drawColor = Android.Graphics.Color.LimeGreen;
            }
            else
            {
                m_drawColor = new Android.Graphics.Color(nColor);
            }

            m_textPaint = new Paint();
            m_textPaint.Color = Color.White;
            m_textPaint.TextSize = 35;
            m_textPaint.SetShadowLayer(2, 2, 2, Android.Graphics.Color.Black);
            m_textPaint.AntiAlias = true;
        }

        public void CommitChanges()
        {
            try
            {

                System.GC.Collect();

                // Applies the recorded rotations to the current pixels. With 90 degrees recorded,
                // a 400x300 bitmap comes out 300x400, and filtering smooths the resampling.
                Bitmap bmp = Bitmap.CreateBitmap(Bitmap, 0, 0, Bitmap.Width, Bitmap.Height, m_appliedMatrix, true);
                // The source is released and nulled before Load below, so Load's DisposeDrawables
                // finds nothing left to dispose.
                m_image.Dispose();
                m_image = null;

                // Each manipulator may swap bmp through the ref parameter, as imCrop does when it
                // crops.
                foreach (AbstractImageManipulator manipulator in m_lManipulators)
                {
                    manipulator.Commit(ref bmp);
                }
                // The current view transform is copied, cleared while the new bitmap loads, then
                // set back, so the view keeps its transform across the reload.
                Matrix matrix = new Matrix(ImageMatrix);
                ImageMatrix.Reset();
                // The recorded rotations are now part of the pixels, so the record restarts from
                // identity.
                ResetAppliedMatrix();
                this.Load(bmp);
                ImageMatrix.Set(matrix);
                matrix.Dispose();

                // Returns to panning; the setter disposes the manipulators used for this commit.
                Mode = ImageEditViewMode.Move;
            }
            catch (System.Exception ex)
            {
                // The exception is logged and then rethrown, so callers still see the failure.
                TraceFileHelper.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Each manipulator drops its pending work. The bitmap and both matrices are left as they
        /// are.
        /// </summary>
        public void CancelChanges()
        {
            foreach (AbstractImageManipulator manipulator in m_lManipulators)
            {
                manipulator.Cancel();
            }
            this.Invalidate();
        }

        public void ResetAppliedMatrix()
        {
            m_appliedMatrix = new Matrix();
        }

        /// <summary>
        /// Every manipulator sees the event, because |= does not short-circuit. The event counts as
        /// handled if any of them returns true, which imMove and imCrop always do.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            bool bReturn = false;

            foreach (AbstractImageManipulator manipulator in m_lManipulators)
            {
                bReturn |= manipulator.OnTouch(v, e);
            }
            return bReturn;
        }

        public Canvas SharedCanvas { get; private set; }

        /// <summary>
        /// Joins manipulator names with '|' and cuts the final separator, so with only imMove
        /// attached the label reads "Move".
        /// </summary>
        private string GetModeText()
        {
            System.Text.StringBuilder sbReturn = new System.Text.StringBuilder();
            foreach (AbstractImageManipulator manipulator in m_lManipulators)
            {
                sbReturn.AppendFormat("{0}|", manipulator.Name);
            }
            return sbReturn.ToString(0, sbReturn.Length - 1);
        }

        protected override void OnDraw(Canvas _canvas)
        {
            // Only the first canvas passed in is kept.
            if (this.SharedCanvas == null)
            {
                this.SharedCanvas = _canvas;
            }

            // A failure in the base image draw is logged instead of thrown, so the mode label and
            // the overlays are still drawn.
            try
            {

                base.OnDraw(_canvas);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Failed to load image into editor, " + ex.Message);
                TraceFileHelper.Exception(ex);
            }

            if (ShowModeText)
            {
                _canvas.DrawText(this.GetModeText(), 30, 30, m_textPaint);
            }

            // Overlays are drawn after the image and label, so they appear on top.
            foreach (AbstractImageManipulator manipulator in m_lManipulators)
            {
                manipulator.OnDraw(_canvas);
            }
        }

        /// <summary>
        /// With _bAppend false, the existing manipulators are disposed first. A mode other than
        /// Move, Crop or Draw adds nothing.
        /// </summary>
        void AttachManipulator(bool _bAppend)
        {
            if (!_bAppend)
            {
                this.ClearManipulators();
            }

			switch (this.Mode)
			{
				case ImageEditViewMode.Move:
					m_lManipulators.Add(new imMove(this));
					break;
				case ImageEditViewMode.Crop:
					m_lManipulators.Add(new imCrop(this));
					break;
				case ImageEditViewMode.Draw:
					m_lManipulators.Add(new imDraw(this));
					break;
			}
			this.Invalidate();
        }

		/// <summary>
		/// Disposes the previous bitmap before taking the new one. m_origImageRect is updated only
		/// when _bmp is not null.
		/// </summary>
		public void Load(Bitmap _bmp)
		{
			DisposeDrawables();

			m_image = _bmp;
			if (m_image != null)
			{
				this.SetImageBitmap(m_image);
				m_origImageRect = new RectF(0, 0, m_image.Width, m_image.Height);
			}
		}

        public bool HasImage
        {
            get
            {
                if (m_image != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the on-screen transform to identity without touching m_appliedMatrix.
        /// </summary>
        public void test()
        {
            this.ImageMatrix.Reset();
            this.Invalidate();
        }

		/// <summary>
		/// Example: a 400x300 bitmap under scale 2 with translation (10,20) maps to
		/// (10,20)-(810,620).
		/// </summary>
		public RectF GetScaledImageRect()
		{
			RectF rectReturn = new RectF(m_origImageRect);
			ImageMatrix.MapRect(rectReturn);
			return rectReturn;
		}

        /// <summary>
        /// Distance in pixels between the first two pointers, or -1 when there is one pointer.
        /// Pointers at (0,0) and (30,40) give 50.
        /// </summary>
        internal float GetDistance(MotionEvent _event)
        {
            if (_event.PointerCount > 1)
            {
                float x = _event.GetX(0) - _event.GetX(1);
                float y = _event.GetY(0) - _event.GetY(1);
                return FloatMath.Sqrt(x * x + y * y);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Needs at least two pointers. For (0,0) and (30,41) the sums are 30 and 41, and
        /// truncation gives (15,20).
        /// </summary>
        internal Point GetMidPoint(MotionEvent _event)
        {
            float x = _event.GetX(0) + _event.GetX(1);
            float y = _event.GetY(0) + _event.GetY(1);
            return new Point((int)(x / 2), (int)(y / 2));
        }

		/// <summary>
		/// Acts only in Move mode with an image loaded. It rotates about the centre of the image as
		/// shown on screen. The same rotation goes into m_appliedMatrix so CommitChanges bakes it
		/// into the pixels, while pans and zooms stay view-only.
		/// </summary>
		public void Rotate(float _degrees)
		{

			switch (this.Mode)
			{
				case ImageEditViewMode.Move:
					{
						if (m_image != null)
						{
							RectF rect = this.GetScaledImageRect();
							this.ImageMatrix.PostRotate(_degrees, rect.CenterX(), rect.CenterY());
							m_appliedMatrix.PostRotate(_degrees, rect.CenterX(), rect.CenterY());
							this.Invalidate();
						}
						break;
                    }
			}
		}


		public Bitmap Bitmap
		{
			get
			{
				return m_image;
			}
		}

        protected void ClearManipulators()
        {
            if (m_lManipulators != null)
            {
                foreach (AbstractImageManipulator manipulator in m_lManipulators)
                {
                    manipulator.Dispose();
                }
                m_lManipulators.Clear();
            }
        }

        protected void DisposeDrawables()
        {
            if (m_image != null)
            {
                m_image.Dispose();
                m_image = null;
            }
        }

        /// <summary>
        /// Base disposal runs first. The m_bDisposed flag keeps the rest from running twice, and
        /// ClearManipulators disposes and removes the manipulators.
        /// </summary>
        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);

            if (m_bDisposed == false)
            {
                m_bDisposed = true;

                if (m_textPaint != null)
                {
                    m_textPaint.Dispose();
                    m_textPaint = null;
                }

                if (this.m_appliedMatrix != null)
                {
                    this.m_appliedMatrix.Dispose();
                }
                if (this.m_origImageRect != null)
                {
                    this.m_origImageRect.Dispose();
                }

                DisposeDrawables();
                ClearManipulators();
            }
        }
    }
}
