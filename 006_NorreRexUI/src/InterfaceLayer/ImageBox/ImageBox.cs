/*
 * A Windows Forms control that shows a bitmap with zoom and panning, and lets the user draw
 * freehand strokes, place one shape, or drag out a crop rectangle over it. SetRectangles turns the
 * origin and zoom into a source rectangle in image pixels and a destination rectangle on the
 * control, with bumper bars filling any margin, and PaintImage composes these into an offscreen
 * bitmap before copying it to the screen. Strokes and shapes are rendered first into a
 * control-sized buffer filled with a key color; TransferDrawingBufferToImage stretches the non-key
 * pixels back onto the visible part of the image, making them permanent. Mouse handlers branch on
 * PenMode, and m_ptMouseDownPos equal to Point.Empty means no button is held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NorreRex.UI.InterfaceLayer.ImageBox.DrawingShapes;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer.ImageBox
{
	public class ImageBox : Control
	{
		/// <summary>
		/// What a drag does in Shapes mode: OnMouseDown picks Move or ScaleRotate from where the
		/// click lands, and OnMouseUp returns to Default.
		/// </summary>
		private enum ShapeMode
		{
			Default, Move, ScaleRotate
		}

        /// <summary>
        /// Holds the points of one freehand stroke, in control coordinates, as collected between
        /// mouse down and mouse up.
        /// </summary>
        public class Line
        {
            private List<Point> m_lPoints;
            private Color m_clrLineColor;
            
            public List<Point> Points
            {
                get
                {
                    return m_lPoints;
                }

                set
                {
                    m_lPoints = value;
                }
            }

            public Color LineColor
            {
                get
                {
                    return m_clrLineColor;
                }
                set
                {
                    m_clrLineColor = value;
                }
            }

            public Line()
            {
                m_clrLineColor = System.Drawing.Color.Black;
                m_lPoints = new List<Point>();
            }
        }

		// color to make transparent
		private Color m_clrLineLayerTransparentColor;
		/// <summary>
		/// The stroke in progress; AllocateDrawingBuffer and OnMouseDown replace it with an empty
		/// one.
		/// </summary>
		private ImageBox.Line m_lnCurrentLine;
		private Pen	m_penDrawingLine;
		/// <summary>
		/// Control-sized layer in control coordinates, cleared to the key color; it exists in Draw
		/// mode, or in Shapes mode once a shape has been rendered into it.
		/// </summary>
		private Bitmap m_bmpDrawingBuffer;
		private Bitmap m_bmpImage;
		/// <summary>
		/// Screen pixels per image pixel: at 2.0 each image pixel covers 2x2 control pixels.
		/// </summary>
		private float m_nZoom;
		/// <summary>
		/// Zoom at which the whole image fits the control, refreshed on new image, rotation and
		/// resize.
		/// </summary>
		private float m_nZoomFit;
		private PenMode	m_pmCurrentPen;
		/// <summary>
		/// Where the current drag began, in control coordinates, or Point.Empty while no button is
		/// held.
		/// </summary>
		private Point m_ptMouseDownPos;
		/// <summary>
		/// Image pixel shown at the top-left of the visible area; SetRectangles keeps the visible
		/// area inside the image.
		/// </summary>
		private Point m_ptOrigin;
		private Point m_ptOriginBeforeMove;
		/// <summary>
		/// Part of the image that is visible, in image pixels.
		/// </summary>
		private Rectangle m_rectImageSource;
		/// <summary>
		/// Where that part lands on the control, i.e. the control minus any bumpers.
		/// </summary>
		private Rectangle m_rectDrawLocation;
		/// <summary>
		/// Margin bars painted in the background color when the image at this zoom is smaller than
		/// the control along that axis.
		/// </summary>
		private Rectangle m_rectBumperTop;
		private Rectangle m_rectBumperBottom;
		private Rectangle m_rectBumperLeft;
		private Rectangle m_rectBumperRight;
		private float m_nMovementSlowdownFactor;
		private Pen m_penBumperPen;
		private Brush m_brBumperBrush;
		private bool m_bStopZoomingAtFit;
		/// <summary>
		/// Crop selection in control coordinates; width and height go negative when dragged up or
		/// to the left.
		/// </summary>
		private Rectangle m_rectCrop;
		private Pen m_penCrop;
		private Pen m_penAltCrop;
		private Pen m_penCurrentCropPen;
		private bool m_bMovingCrop;
		private bool m_bScaleDrawingLines;
		private shpBase m_shpCurrentShape;
		private Pen m_penShapePen;
		private ShapeMode m_smCurrentShapeMode;
		private bool m_bShowDrawingLayer;

		public Bitmap Image
		{
			get
			{
				return m_bmpImage;
			}
			set
			{
				// Zoom resets to 1 but the origin is kept, and SetRectangles clamps it to the new
				// image; assigning null only clears the field.
				m_bmpImage = value;
				if (m_bmpImage != null)
				{
					m_nZoom = 1.0f;					
					m_nZoomFit = GetFitZoom();
					SetRectangles();
					PaintImage();
				}
			}
		}

		/// <summary>
		/// Accepts only a bitmap of the current size, ignoring any other, so origin, zoom and
		/// rectangles stay valid; the old bitmap is disposed, so callers must not use it
		/// afterwards.
		/// </summary>
		public void ResetImage(Bitmap _bmpNewImage)
		{
			if (m_bmpImage != null)
				if ((_bmpNewImage.Size.Height != m_bmpImage.Size.Height) || (_bmpNewImage.Size.Width != m_bmpImage.Size.Width))
					return;

			if (m_bmpImage != null)
			{
				m_bmpImage.Dispose();
				m_bmpImage = null;
			}
			m_bmpImage = _bmpNewImage;
			PaintImage();
		}

		/// <summary>
		/// The getter maps the runtime type of the current shape back to the enum and reports
		/// Square when there is none.
		/// </summary>
		public Shape CurrentShape
		{
			get
			{
				if (m_shpCurrentShape == null)
					return Shape.Square;
				System.Type tCurShape = m_shpCurrentShape.GetType();
				if (tCurShape == typeof(NorreRex.UI.InterfaceLayer.ImageBox.DrawingShapes.shpArrow))
					return Shape.Arrow;
				else if (tCurShape == typeof(shpCircle))
					return Shape.Circle;
				else if(tCurShape == typeof(shpLine))
					return Shape.Line;
				else
					return Shape.Square;
			}
			set
			{
				// Renders the outgoing shape into the buffer first, so replacing it keeps what the
				// user placed.
				TransferShapeToDrawingBuffer();
				switch (value)
				{
					case Shape.Arrow:
						m_shpCurrentShape = new DrawingShapes.shpArrow(new Point(0, 0), 60);
						break;
					case Shape.Circle:
						m_shpCurrentShape = new shpCircle(new Point(0, 0), 60);
						break;
					case Shape.Line:
						m_shpCurrentShape = new shpLine(new Point(0, 0), 60);
						break;
					default:
						m_shpCurrentShape = new DrawingShapes.shpSquare(new Point(0, 0), 60);
						break;
				}
			}
		}
			
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				m_brBumperBrush = new SolidBrush(value);
			}
		}


		/// <summary>
		/// Leaving a mode settles its pending work: Draw merges the last stroke and frees the
		/// buffer, Crop drops the selection, and Shapes merges the shape into the image and
		/// discards it. Entering Draw allocates a fresh buffer; entering Shapes creates no shape,
		/// so CurrentShape must be set before mouse input because OnMouseDown uses it directly.
		/// </summary>
		public PenMode PenMode
		{
			get
			{
				return m_pmCurrentPen;
			}
			set
			{
				if (value != m_pmCurrentPen)
				{
					if (m_pmCurrentPen == PenMode.Draw)
					{
						TransferLinesToDrawingBuffer();
						TransferDrawingBufferToImage();
						if(m_bmpDrawingBuffer != null)
						{
							m_bmpDrawingBuffer.Dispose();
							m_bmpDrawingBuffer = null;
						}
					}
					if (m_pmCurrentPen == PenMode.Crop)
					{
						m_rectCrop = Rectangle.Empty;
						PaintImage();
					}
					if (m_pmCurrentPen == PenMode.Shapes)
					{
						TransferShapeToDrawingBuffer();
						TransferDrawingBufferToImage();
						if (m_bmpDrawingBuffer != null)
						{
							m_bmpDrawingBuffer.Dispose();
							m_bmpDrawingBuffer = null;
						}
						m_shpCurrentShape = null;
						PaintImage();
					}
					if(value == PenMode.Draw)
					{
						AllocateDrawingBuffer();
					}
					m_pmCurrentPen = value;					
				}
			}
		}

		public bool StopZoomingAtFit	// don't let the image get smaller than the box
		{
			get
			{
				return m_bStopZoomingAtFit;
			}
			set
			{
				m_bStopZoomingAtFit = value;
			}
		}

		public Pen DrawingPen
		{
			get
			{
				return m_penDrawingLine;
			}
			set
			{
				m_penDrawingLine = value;
			}
		}

		public bool ShowDrawingLayer
		{
			get
			{
				return m_bShowDrawingLayer;
			}
			set
			{
				if (m_bShowDrawingLayer != value)
				{
					m_bShowDrawingLayer = value;
					PaintImage();
				}
			}
		}

		public bool ScaleDrawingLines
		{
			get
			{
				return m_bScaleDrawingLines;
			}
			set
			{
				m_bScaleDrawingLines = value;
			}
		}

		/// <summary>
		/// Maps the crop rectangle to image pixels by dividing by zoom and adding the source
		/// offset, e.g. zoom 2, source X 100, crop X 40 gives 120; the origin is floored at 0 and
		/// each side capped at the image size.
		/// </summary>
		public Rectangle CropRectangle
		{
			get
			{
				if (m_bmpImage == null)
					return Rectangle.Empty;
				Rectangle rectNormCrop = new Rectangle((int)((m_rectCrop.X / m_nZoom) + m_rectImageSource.X), (int)((m_rectCrop.Y / m_nZoom) + m_rectImageSource.Y), (int)(m_rectCrop.Width / m_nZoom), (int)(m_rectCrop.Height/m_nZoom));
				if (rectNormCrop.X < 0)
					rectNormCrop.X = 0;
				if (rectNormCrop.Y < 0)
					rectNormCrop.Y = 0;
				if (rectNormCrop.Width > m_bmpImage.Width)
					rectNormCrop.Width = m_bmpImage.Width;
				if (rectNormCrop.Height > m_bmpImage.Height)
					rectNormCrop.Height = m_bmpImage.Height;
				return rectNormCrop;
			}
		}

		// allows color and width to be set
		public Pen ShapePen
		{
			get
			{
				return m_penShapePen;
			}
			set
			{
				m_penShapePen = value;
			}
		}

		/// <summary>
		/// Without an image the raw value, even -1, is simply stored. Otherwise pending strokes and
		/// shape are merged first, because the buffer is tied to the old source rectangle, and the
		/// crop is dropped.
		/// </summary>
		public float Zoom
		{
			get
			{
				return m_nZoom;
			}
			set
			{
				m_nZoom = value;
				if (m_bmpImage != null)
				{
					m_rectCrop = Rectangle.Empty;
					TransferLinesToDrawingBuffer();
					TransferShapeToDrawingBuffer();
					TransferDrawingBufferToImage();
					// -1 means fit to the control, other non-positive values become 0.1, and
					// StopZoomingAtFit floors the result at the fit zoom.
					if (m_nZoom == -1.0f)
						m_nZoom = GetFitZoom();
					else if (m_nZoom <= 0.0f)
						m_nZoom = 0.1f;

					if (m_bStopZoomingAtFit && m_nZoom <= m_nZoomFit)
						m_nZoom = m_nZoomFit;

					// Still uses the old source size, shifting the origin by half the change in
					// visible size to keep the center fixed: 400 visible at zoom 1 on a 400-wide
					// control, then zoom 2 shows 200, so X moves by (400-200)/2 = 100.
					m_ptOrigin.X += (int)((m_rectImageSource.Width - ((float)Width / m_nZoom)) / 2.0f);
					m_ptOrigin.Y += (int)((m_rectImageSource.Height - ((float)Height / m_nZoom)) / 2.0f);
					SetRectangles();
					PaintImage();
				}
			}
		}

		public ImageBox()
		{
			Initialize();
			// The GDI objects and bitmaps this control holds are released when it is disposed.
			this.Disposed += new EventHandler(Disposing_proc);
		}

		private void Disposing_proc(object sender, EventArgs e)
		{
			if (m_penDrawingLine != null)
				m_penDrawingLine.Dispose();
			if (m_bmpDrawingBuffer != null)
				m_bmpDrawingBuffer.Dispose();
			if (m_bmpImage != null)
			{
				m_bmpImage.Dispose();
				m_bmpImage = null;
			}
			if (m_penBumperPen != null)
				m_penBumperPen.Dispose();
			if (m_brBumperBrush != null)
				m_brBumperBrush.Dispose();
			if (m_penCrop != null)
				m_penCrop.Dispose();
			if (m_penAltCrop != null)
				m_penAltCrop.Dispose();
			if (m_penCurrentCropPen != null)
				m_penCurrentCropPen.Dispose();
			if (m_penShapePen != null)
				m_penShapePen.Dispose();
		}

		private void Initialize()
		{
			m_nZoom = 1.0f;
			m_ptOrigin = new Point(0, 0);
			m_penBumperPen = new Pen(BackColor, 1);
			m_brBumperBrush = new SolidBrush(BackColor);
			m_rectImageSource = Rectangle.Empty;
			m_rectDrawLocation = Rectangle.Empty;
			m_rectBumperBottom = Rectangle.Empty;
			m_rectBumperLeft = Rectangle.Empty;
			m_rectBumperRight = Rectangle.Empty;
			m_rectBumperTop = Rectangle.Empty;
			m_ptOriginBeforeMove = Point.Empty;
			m_nMovementSlowdownFactor = 1.0f;
			m_bStopZoomingAtFit = false;
			m_nZoomFit = 1.0f;
			m_lnCurrentLine = null;
			m_penDrawingLine = new Pen(Color.Red, 10);
			m_bmpDrawingBuffer = null;
			m_bmpImage = null;
			// Buffer pixels of exactly this color are treated as empty when merged into the image.
			m_clrLineLayerTransparentColor = Color.FromArgb(255, 0, 255);
			m_pmCurrentPen = PenMode.None;
			m_rectCrop = Rectangle.Empty;
			m_penCrop = new Pen(Color.Red, 3);
			m_penAltCrop = new Pen(Color.LimeGreen, 3);
			m_penCurrentCropPen = m_penCrop;

			m_bMovingCrop = false;
			m_bScaleDrawingLines = true;

			m_shpCurrentShape = null;
			m_penShapePen = new Pen(Color.Red, 1);
			m_smCurrentShapeMode = ShapeMode.Default;

			m_bShowDrawingLayer = true;
		}

		public void RotateRight()
		{
			// The bitmap is replaced by reference; width and height swap, so the fit zoom and
			// rectangles are recomputed, with SetRectangles clamping the old origin.
			ImageUtility.RotateRight(ref m_bmpImage);
			m_nZoomFit = GetFitZoom();
			SetRectangles();
			PaintImage();
		}

		public void RotateLeft()
		{
			ImageUtility.RotateLeft(ref m_bmpImage);
			m_nZoomFit = GetFitZoom();
			SetRectangles();
			PaintImage();
		}

		private void AllocateDrawingBuffer()
		{
			// Sized to the control at this moment and cleared to the key color so untouched pixels
			// stay transparent on merge; it also starts an empty stroke, which
			// TransferLinesToDrawingBuffer relies on.
			m_bmpDrawingBuffer = new Bitmap(Width, Height);
			Graphics.FromImage(m_bmpDrawingBuffer).Clear(m_clrLineLayerTransparentColor);
			m_lnCurrentLine = new Line();
		}

		protected override void OnResize(EventArgs e)
		{
			if (m_bmpImage != null)
			{
                // The stroke is pushed into the buffer before the geometry changes.
                if(this.PenMode == PenMode.Draw)
                {
                    TransferLinesToDrawingBuffer();
                }

				m_nZoomFit = GetFitZoom();
				SetRectangles();		
				PaintImage();
			}
			base.OnResize(e);
		}

		/// <summary>
		/// The smaller of the two ratios lets the whole image fit: 800x600 control and 1600x900
		/// image give 0.5 and 0.667, so 0.5. Without an image the control's own smaller dimension
		/// is returned.
		/// </summary>
		private float GetFitZoom()
		{
			float nZoomHeight = 0.0f;
			float nZoomWidth = 0.0f;

			if (m_bmpImage != null)
			{
				nZoomHeight = ((float)Height / (float)m_bmpImage.Height);
				nZoomWidth = ((float)Width / (float)m_bmpImage.Width);

			}
			else
			{
				nZoomHeight = (float)Height;
				nZoomWidth = (float)Width;
			}
			return Math.Min(nZoomHeight, nZoomWidth);
		}

		/// <summary>
		/// The visible source is the control size divided by zoom from the origin. An axis where
		/// that exceeds the image shows the whole image centred with bumpers of half the spillover
		/// each: 800 wide, image 300, zoom 2 gives source 400, spillover (400-300)*2 = 200, bumpers
		/// 100, draw area 100..700. Otherwise the origin is pulled back so the source stays within
		/// the image.
		/// </summary>
		private void SetRectangles()
		{
			m_rectBumperTop = Rectangle.Empty;
			m_rectBumperBottom = Rectangle.Empty;
			m_rectBumperLeft = Rectangle.Empty;
			m_rectBumperRight = Rectangle.Empty;

			if (m_bmpImage != null)
			{
				m_rectImageSource = new Rectangle(m_ptOrigin.X, m_ptOrigin.Y, (int)((float)Width / m_nZoom), (int)((float)Height / m_nZoom));

				if (m_rectImageSource.Width > m_bmpImage.Width)
				{
					// the vertical part of the picture  Width / 2 is the middle
					int nWidthSpillOver = (int)((m_rectImageSource.Width - m_bmpImage.Width) * m_nZoom);
				

                    
                    m_rectImageSource.Width = m_bmpImage.Width;
					m_rectImageSource.X = 0;
                    
                    m_ptOrigin.X = 0;

					m_rectBumperLeft = new Rectangle(0, 0, nWidthSpillOver / 2, Height);
					m_rectBumperRight = new Rectangle(Width - (nWidthSpillOver / 2), 0, nWidthSpillOver / 2, Height);
				}
				else
				{
					if (m_ptOrigin.X < 0)
					{
						m_ptOrigin.X = 0;
						m_rectImageSource.X = 0;
					}
						
					else if ((m_ptOrigin.X + m_rectImageSource.Width) > m_bmpImage.Width)
					{
						m_ptOrigin.X -= ((m_ptOrigin.X + m_rectImageSource.Width) - m_bmpImage.Width);
						m_rectImageSource.X = m_ptOrigin.X;
					}
				}
				if (m_rectImageSource.Height > m_bmpImage.Height)
				{
					// the horizontal part of the picture
					int nHeightSpillOver = (int)((m_rectImageSource.Height - m_bmpImage.Height) * m_nZoom);

					m_rectImageSource.Height = m_bmpImage.Height;
					m_rectImageSource.Y = 0;
					
					m_ptOrigin.Y = 0;

					m_rectBumperTop = new Rectangle(0, 0, Width, nHeightSpillOver / 2);
					m_rectBumperBottom = new Rectangle(0, Height - (nHeightSpillOver / 2), Width, nHeightSpillOver / 2);
				}
				else
				{
					if (m_ptOrigin.Y < 0)
					{
						m_ptOrigin.Y = 0;						
						m_rectImageSource.Y = m_ptOrigin.Y;						
					}
					else if ((m_ptOrigin.Y + m_rectImageSource.Height) > m_bmpImage.Height)
					{
						m_ptOrigin.Y -= ((m_ptOrigin.Y + m_rectImageSource.Height) - m_bmpImage.Height);
						m_rectImageSource.Y = m_ptOrigin.Y;
					}
				}
				m_rectDrawLocation = new Rectangle(m_rectBumperLeft.Width, m_rectBumperTop.Height, Width - (m_rectBumperLeft.Width + m_rectBumperRight.Width), Height - (m_rectBumperTop.Height + m_rectBumperBottom.Height));
			}			
		}

		private void PaintImage()
		{
			PaintImage(null);
		}

		/// <summary>
		/// With no Graphics given, one is created from the control and disposed here. Nothing is
		/// drawn without an image or with a zero-sized control; OnPaintBackground covers the empty
		/// case.
		/// </summary>
		private void PaintImage(Graphics _gfxDest)
		{
			Graphics gfxTarget = _gfxDest;
			if (gfxTarget == null)
			{
				gfxTarget = CreateGraphics();
			}
			if (m_bmpImage != null && Width > 0 && Height > 0)
			{
				using (Bitmap bmpDisp = new Bitmap(Width, Height))
				{
					Graphics gfxImage = Graphics.FromImage(m_bmpImage);
					Graphics gfxDisp = Graphics.FromImage(bmpDisp);

					// The visible image part is scaled from the source rectangle into the draw
					// location on the offscreen bitmap.
					GfxUtility.StretchBlt(m_bmpImage, new Rectangle(m_rectImageSource.X, m_rectImageSource.Y, m_rectImageSource.Width, m_rectImageSource.Height), bmpDisp, new Rectangle(m_rectDrawLocation.X, m_rectDrawLocation.Y, m_rectDrawLocation.Width, m_rectDrawLocation.Height), true);

					if (m_rectCrop != Rectangle.Empty)
						PaintCrop(gfxDisp);
					if (m_pmCurrentPen == PenMode.Shapes && m_shpCurrentShape != null)
					{
						Pen penTemp = GetPenTemp();
						m_shpCurrentShape.Render(gfxDisp, penTemp);
						penTemp.Dispose();						
					}

					gfxImage.Dispose();

					// fill bumpers, if any
					if (m_rectBumperBottom != Rectangle.Empty)
					{
						gfxDisp.FillRectangle(m_brBumperBrush, m_rectBumperBottom);
						gfxDisp.DrawRectangle(m_penBumperPen, m_rectBumperBottom);
						gfxDisp.FillRectangle(m_brBumperBrush, m_rectBumperTop);
						gfxDisp.DrawRectangle(m_penBumperPen, m_rectBumperTop);
					}
					if (m_rectBumperLeft != Rectangle.Empty)
					{
						gfxDisp.FillRectangle(m_brBumperBrush, m_rectBumperLeft);
						gfxDisp.DrawRectangle(m_penBumperPen, m_rectBumperLeft);
						gfxDisp.FillRectangle(m_brBumperBrush, m_rectBumperRight);
						gfxDisp.DrawRectangle(m_penBumperPen, m_rectBumperRight);
					}

					GfxUtility.BltToGfx(bmpDisp, gfxTarget, new Rectangle(0, 0, Width, Height));

					gfxDisp.Dispose();
				}
			}
			if (_gfxDest == null)
				gfxTarget.Dispose();
		}

		/// <summary>
		/// Renders the current stroke into the buffer and empties its points so the next stroke
		/// starts fresh; nothing happens when no buffer exists.
		/// </summary>
		private void TransferLinesToDrawingBuffer()
		{
			if (m_bmpDrawingBuffer != null)
			{
				Graphics gfxBuff = Graphics.FromImage(m_bmpDrawingBuffer);

				PaintDrawing(gfxBuff);

				if (gfxBuff != null)
					gfxBuff.Dispose();

				m_lnCurrentLine.Points.Clear();
			}			
		}

		private void PaintDrawing()
		{
            PaintDrawing(null);
        }

        /// <summary>
        /// At least two points are needed for a polyline; the whole stroke is redrawn each call,
        /// straight onto the control when no Graphics is given.
        /// </summary>
        private void PaintDrawing(Graphics _gfx)
        {
            if (m_lnCurrentLine.Points.Count <= 1)
                return;
            Graphics gfx = _gfx;
            if (gfx == null)
            {
                gfx = CreateGraphics();
            }

            Pen penTemp = GetPenTemp();

            Point[] pPotins = m_lnCurrentLine.Points.ToArray() as Point[];

            gfx.DrawLines(penTemp, pPotins);

            if (_gfx == null)
                gfx.Dispose();

            penTemp.Dispose();
        }

		/// <summary>
		/// Width is 1% of the mean image side, with integer division first: 1600x900 gives 2500/2 =
		/// 1250, times 0.01 is 12.5, which Convert.ToInt32 rounds to even as 12, then multiplied by
		/// zoom when scaling is on. Needs an image; the caller disposes the clone.
		/// </summary>
		private Pen GetPenTemp()
		{
			Pen penTemp = (Pen)m_penDrawingLine.Clone();
			penTemp.Width = (float)Convert.ToInt32((m_bmpImage.Width + m_bmpImage.Height) / 2 * 0.01);
			if(m_bScaleDrawingLines)
				penTemp.Width *= m_nZoom;
			return penTemp;
		}

		/// <summary>
		/// The outline uses the red pen while a new selection is dragged and the green one while an
		/// existing selection is moved.
		/// </summary>
		private void PaintCrop(Graphics _gfxDest)
		{
			Graphics gfx = _gfxDest;
			if (gfx == null)
			{
				gfx = CreateGraphics();
			}

			gfx.DrawRectangle(m_penCurrentCropPen, m_rectCrop);
		}

		/// <summary>
		/// Converts the crop to image pixels, removing the bumper offset, and flips negative sizes:
		/// zoom 2, draw X 0, source X 50, crop X 100, width -40 gives X 100, width -20, then width
		/// 20 and X 80. Returns null with no crop or when a side is 5 pixels or less; the result is
		/// not clamped to the image and belongs to the caller.
		/// </summary>
		public Bitmap GetCroppedImage()
		{
			Bitmap bmpNewImage = null;
			if (m_rectCrop != Rectangle.Empty)
			{
				Rectangle rectSource = new Rectangle()
				{
					X = (int)(((float)(m_rectCrop.X - m_rectDrawLocation.X) / m_nZoom) + m_rectImageSource.X),
					Y = (int)(((float)(m_rectCrop.Y - m_rectDrawLocation.Y) / m_nZoom) + m_rectImageSource.Y),
					Width = (int)((float)m_rectCrop.Width / m_nZoom),
					Height = (int)((float)m_rectCrop.Height / m_nZoom)
				};

				if (rectSource.Width < 0)
				{
					rectSource.Width *=-1;
					rectSource.X -= rectSource.Width;
				}
				if (rectSource.Height < 0)
				{
					rectSource.Height *= -1;
					rectSource.Y -= rectSource.Height;
				}
				if (rectSource.Width > 5 && rectSource.Height > 5)
				{
					bmpNewImage = new Bitmap(rectSource.Width, rectSource.Height);
					Graphics gfxNew = Graphics.FromImage(bmpNewImage);

					gfxNew.DrawImage(m_bmpImage, new Rectangle(0, 0, bmpNewImage.Width, bmpNewImage.Height), rectSource, GraphicsUnit.Pixel);
					gfxNew.Dispose();
				}
			}
			return bmpNewImage;
		}

		/// <summary>
		/// Stretches the draw-location part of the buffer onto the visible source rectangle of the
		/// image, scaling by 1/zoom, with the key color skipped, then clears the buffer. It must
		/// run before the source rectangle changes, or marks land in the wrong place.
		/// </summary>
		private void TransferDrawingBufferToImage()
		{
			if (m_bmpDrawingBuffer != null && m_bmpImage != null)
			{
				ImageAttributes attrTransferAttributes = new ImageAttributes();
				attrTransferAttributes.SetColorKey(m_clrLineLayerTransparentColor, m_clrLineLayerTransparentColor);
				
				Graphics gfxBuffer = Graphics.FromImage(m_bmpDrawingBuffer);

				Graphics gfxDest = Graphics.FromImage(m_bmpImage);
				gfxDest.DrawImage(m_bmpDrawingBuffer, m_rectImageSource, m_rectDrawLocation.X, m_rectDrawLocation.Y, m_rectDrawLocation.Width, m_rectDrawLocation.Height, GraphicsUnit.Pixel, attrTransferAttributes);
				
				gfxBuffer.Clear(m_clrLineLayerTransparentColor);
				gfxBuffer.Dispose();
				gfxDest.Dispose();
			}
		}

		/// <summary>
		/// Allocates the buffer on first use; the shape itself stays set, so it is still shown and
		/// can be edited.
		/// </summary>
		private void TransferShapeToDrawingBuffer()
		{
			if (m_shpCurrentShape != null)
			{
				if (m_bmpDrawingBuffer == null)
					AllocateDrawingBuffer();
				Pen penOrg = GetPenTemp();
				Graphics gfx = Graphics.FromImage(m_bmpDrawingBuffer);
				m_shpCurrentShape.Render(gfx, penOrg, false);
				gfx.Dispose();

				penOrg.Dispose();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			PaintImage(e.Graphics);
			base.OnPaint(e);
		}

		/// <summary>
		/// Panning divides the drag by zoom and adds it to the origin saved at mouse down, so a
		/// 100-pixel drag left at zoom 2 moves the origin 50 image pixels right, clamped to the
		/// image.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_bmpImage == null)
				return;

			Point ptMouseMove = new Point(e.X, e.Y);
			if (m_pmCurrentPen == PenMode.None)
			{	// moving view					
				if (m_ptMouseDownPos != Point.Empty)
				{
					int x = (int)(((float)(m_ptMouseDownPos.X - e.X) / m_nZoom) * m_nMovementSlowdownFactor);
					int y = (int)(((float)(m_ptMouseDownPos.Y - e.Y) / m_nZoom) * m_nMovementSlowdownFactor);

					m_ptOrigin = new Point(m_ptOriginBeforeMove.X, m_ptOriginBeforeMove.Y);
					m_ptOrigin.X += x;
					m_ptOrigin.Y += y;

					if (m_ptOrigin.X < 0)
						m_ptOrigin.X = 0;
					else if ((m_ptOrigin.X + m_rectImageSource.Width) > m_bmpImage.Width)
						m_ptOrigin.X = m_bmpImage.Width - m_rectImageSource.Width;

					if (m_ptOrigin.Y < 0)
						m_ptOrigin.Y = 0;
					else if ((m_ptOrigin.Y + m_rectImageSource.Height) > m_bmpImage.Height)
						m_ptOrigin.Y = m_bmpImage.Height - m_rectImageSource.Height;

					SetRectangles();
					PaintImage();
				}
			}
			else if (m_pmCurrentPen == PenMode.Draw)
			{	// drawing
				if (m_ptMouseDownPos != Point.Empty)
				{
					if (m_lnCurrentLine == null)
					{
						m_lnCurrentLine = new Line();
						m_lnCurrentLine.LineColor = m_penDrawingLine.Color;
					}
					m_lnCurrentLine.Points.Add(ptMouseMove);
					PaintDrawing();
				}
			}
			else if (m_pmCurrentPen == PenMode.Crop)
			{
				// Crop updates only while the pointer is inside the draw location: a new selection
				// drags its far corner, a moved one is centred on the pointer.
				if (m_rectCrop != Rectangle.Empty && m_rectDrawLocation.Contains(ptMouseMove))
				{
					if ((m_ptMouseDownPos != Point.Empty))
					{
						if (!m_bMovingCrop)
						{
							m_rectCrop.Width = (e.X - m_rectCrop.X);
							m_rectCrop.Height = (e.Y - m_rectCrop.Y);
						}
						else
						{
							m_rectCrop.X = e.X - (m_rectCrop.Width / 2);
							m_rectCrop.Y = e.Y - (m_rectCrop.Height / 2);
						}
						PaintImage();
					}
				}
			}
			else if (m_pmCurrentPen == PenMode.Shapes)
			{
				if (m_ptMouseDownPos != Point.Empty)
				{
					if (m_smCurrentShapeMode == ShapeMode.Move)
					{
						m_shpCurrentShape.Center = ptMouseMove;
					}
					else if (m_smCurrentShapeMode == ShapeMode.ScaleRotate)
					{
						m_shpCurrentShape.Scale(ptMouseMove);
						m_shpCurrentShape.Rotate(ptMouseMove);
					}
					PaintImage();
				}
				
			}

			base.OnMouseMove(e);
		}

		/// <summary>
		/// In Crop mode a click outside the current selection starts a new one and a click inside
		/// moves it. In Shapes mode a hidden shape appears centred at the click in Move mode; a
		/// visible one enters ScaleRotate on a knob, Move on its center, and otherwise stays
		/// Default.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_ptMouseDownPos = new Point(e.X, e.Y);
			if (m_pmCurrentPen == PenMode.None)
			{
				m_ptOriginBeforeMove = new Point(m_ptOrigin.X, m_ptOrigin.Y);
			}
			else if (m_pmCurrentPen == PenMode.Draw)
			{
				m_lnCurrentLine = new Line();
				m_lnCurrentLine.LineColor = m_penDrawingLine.Color;
				m_lnCurrentLine.Points.Add(new Point(e.X, e.Y));
				PaintDrawing();				
			}
			else if (m_pmCurrentPen == PenMode.Crop)
			{
				if (m_rectDrawLocation.Contains(new Point(e.X, e.Y)))
				{
					if (m_rectCrop == Rectangle.Empty || !m_rectCrop.Contains(new Point(e.X, e.Y)))
					{
						m_rectCrop = new Rectangle(e.X, e.Y, 0, 0);
						m_penCurrentCropPen = m_penCrop;
						m_bMovingCrop = false;
					}
					else
					{
						m_penCurrentCropPen = m_penAltCrop;
						m_bMovingCrop = true;
					}
					PaintImage();
				}
			}
			else if (m_pmCurrentPen == PenMode.Shapes)
			{
				if (m_shpCurrentShape.Visible)
				{
					if (m_shpCurrentShape.SetSelectedKnob(new Point(e.X, e.Y)))
					{
						m_smCurrentShapeMode = ShapeMode.ScaleRotate;
					}
					else if (m_shpCurrentShape.IsCenterSelected(new Point(e.X, e.Y)))
					{
						m_smCurrentShapeMode = ShapeMode.Move;
					}
				}
				else
				{	// make it visible and tie it to the mouse
					m_shpCurrentShape.Center = m_ptMouseDownPos;
					m_shpCurrentShape.Visible = true;
					m_smCurrentShapeMode = ShapeMode.Move;
				}
				PaintImage();
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Strokes and the buffer are merged on every release, whatever the mode, so a finished
			// stroke becomes image pixels at once.
			TransferLinesToDrawingBuffer();
			TransferDrawingBufferToImage();

			m_ptMouseDownPos = Point.Empty;
			m_ptOriginBeforeMove = Point.Empty;
			if (m_pmCurrentPen == PenMode.Crop)
			{
				m_penCurrentCropPen = m_penCrop;
                if(m_bMovingCrop)
                {
                    m_bMovingCrop = false;
                    PaintImage();
                }
				else if (Math.Abs(m_rectCrop.Width * m_rectCrop.Height) < 50)
				{
					m_rectCrop = Rectangle.Empty;
					PaintImage();
				}
			}
			else if (m_pmCurrentPen == PenMode.Shapes)
			{
				// The shape stays unmerged after release; it reaches the image on a mode change, a
				// new shape or a zoom change.
				m_smCurrentShapeMode = ShapeMode.Default;
				m_shpCurrentShape.ResetSelectedKnob();
				PaintImage();
			}

			base.OnMouseUp(e);

		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{

			// With an image, the composed bitmap covers the whole control, so the background is
			// filled only when there is none.
			if (m_bmpImage == null)
			{
				e.Graphics.FillRectangle(m_brBumperBrush, 0, 0, Width, Height);
				
				base.OnPaintBackground(e);
			}

		}

	}
}
