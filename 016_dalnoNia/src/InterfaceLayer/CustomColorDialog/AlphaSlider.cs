/*
 * A vertical slider that paints a white-to-black gradient on its left and a black triangular
 * marker in a strip nTickWidth pixels wide on its right edge. A left-button press, drag or release
 * turns the pointer's Y into a marker position, converts that to a value, raises Scroll and sends
 * the value to the handle stored by SetParent. Load, Paint and Resize all repaint through
 * Redraw_Control, and every drawing method draws straight onto the control through CreateGraphics.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;

#endregion


namespace dalnoNia.InterfaceLayer.CustomColorDialog
{
	/// <summary>
	/// Summary description for AlphaSlider.</summary>
	public class AlphaSlider : System.Windows.Forms.UserControl
    {
        #region Events

        public event EventHandler Scroll;

        #endregion

        #region Member Variables

        /// <summary>
        /// The value range defaults to 0 to 255, and the tick sizes are in pixels.
        /// </summary>
        private int nMinimum;
		private int nMaximum = 255;
		private int nValue;
		private int nTickWidth = 8;
		private int nTickHeight = 4;
		private int nTickMargin = 2;

		/// <summary>
		/// Current marker Y in pixels, used to skip redraws when the position has not changed.
		/// </summary>
		int m_iMarker_Start_Y;
		private bool m_bDragging;

		private IntPtr _hParent;

		private System.ComponentModel.Container components;

	    #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Initializes a new instance of the AlphaSlider class.
        /// </summary>
        public AlphaSlider()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #endregion

        #region Component Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
			// 
			// ctrl1DColorBar
			// 
			this.Name = "ctrl1DColorBar";
			this.Size = new System.Drawing.Size(40, 264);
			this.Resize += new System.EventHandler(ctrl1DColorBar_Resize);
			this.Load += new System.EventHandler(ctrl1DColorBar_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(ctrl1DColorBar_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(ctrl1DColorBar_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(ctrl1DColorBar_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(ctrl1DColorBar_MouseDown);

		}
		#endregion

		#region User Event Handlers

		private void ctrl1DColorBar_Load(object sender, System.EventArgs e)
		{
			Redraw_Control();
		}

		private void ctrl1DColorBar_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
				return;
			m_bDragging = true;

			// Shifts the pointer up by nTickHeight and clamps it to between 0 and Height -
			// 2*nTickHeight, so a height of 264 gives 0 to 256.
			int y = e.Y;
			y -= nTickHeight;
			if(y < 0)
				y = 0;
			if(y > (this.Height - (nTickHeight * 2)))
				y = this.Height - (nTickHeight * 2);
			
			// An unchanged position neither redraws nor raises Scroll.
			if(y == m_iMarker_Start_Y)
				return;
			DrawSlider(y,false);

			if (Scroll!=null)
				Scroll(this, e);
		}

		private void ctrl1DColorBar_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Dragging is set only by a left-button press, so moves without one are ignored.
			if(!m_bDragging)
				return;

			int y = e.Y;
			y -= nTickHeight;
			if(y < 0)
				y = 0;
			if(y > (this.Height - (nTickHeight * 2)))
				y = this.Height - (nTickHeight * 2);
			
			if(y == m_iMarker_Start_Y)
				return;
			DrawSlider(y,false);

			if (Scroll!=null)
				Scroll(this, e);
		}

		private void ctrl1DColorBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
				return;
			// Ending the drag still applies the release point as the final position.
			m_bDragging = false;

			int y = e.Y;
			y -= nTickHeight;
			if(y < 0)
				y = 0;
			if(y > (this.Height - (nTickHeight * 2)))
				y = this.Height - (nTickHeight * 2);
			
			if(y == m_iMarker_Start_Y)
				return;
			DrawSlider(y,false);

			if (Scroll!=null)
				Scroll(this, e);
		}

		private void ctrl1DColorBar_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Redraw_Control();
		}

		private void ctrl1DColorBar_Resize(object sender, System.EventArgs e)
		{
			Redraw_Control();
		}

		#endregion

		#region Properties

		public int Minimum
		{
			get 
			{
				return this.nMinimum;
			}
			set 
			{
				this.nMinimum = value;
			}
		}

		public int Maximum
		{
			get 
			{
				return this.nMaximum;
			}
			set 
			{
				this.nMaximum = value;
			}
		}

		public int Value
		{
			get 
			{
				return this.nValue;
			}
			set 
			{
				this.nValue = value;
				// Passing false only resets the stored marker position and does not redraw.
				Reset_Slider(false);
			}
		}

		#endregion

		#region Custom Methods

		/// <summary>
		/// Paints the marker strip with the control colour so the old marker disappears.
		/// </summary>
		private void ClearSlider()
		{
			Graphics gr = this.CreateGraphics();
			System.Drawing.Brush br = SystemBrushes.Control;
			gr.FillRectangle(br,this.Width - nTickWidth, 0, nTickWidth, this.Height);
		}

		public void SetParent(IntPtr hParent)
		{
			_hParent = hParent;
		}

		private void DrawSlider(int position, bool Unconditional)
		{
			// When forced, the position arrives as a value and is scaled to pixels first.
			if(Unconditional)
				position = (position * this.Height - (nTickHeight * 2)) / (this.nMaximum - this.nMinimum);

			// Example with the default range and a height of 264: pointer Y 100 becomes 96, and
			// 96*255/256 gives 95.
			this.nValue = position *(this.nMaximum - this.nMinimum)/(this.Height - (nTickHeight*2));
			Trace.WriteLine(this.nValue);

			// Keeps the marker's tip inside the drawable strip, so positions at or beyond 256 at
			// height 264 become 259.
			if(position < nTickHeight) 
				position = nTickHeight;
			if(position >= this.Height - (nTickHeight*2))
				position = this.Height - nTickHeight-1;

			// A forced draw, as from painting, redraws even at the same position.
			if(m_iMarker_Start_Y == position && !Unconditional)
				return;
			else
				m_iMarker_Start_Y = position;

			ClearSlider();

			Graphics gr = this.CreateGraphics();
			Pen Pn = new Pen(Color.FromArgb(0,0,0));
			Brush br = Brushes.Black;

			Point[] ptl = new Point[4];
			ptl[0] = new Point(this.Width - nTickWidth, position);
			ptl[1] = new Point(this.Width - 0, position + nTickHeight*2);
			ptl[2] = new Point(this.Width - 0, position - nTickHeight*2);
			ptl[3] = new Point(this.Width - nTickWidth, position);

			gr.FillPolygon(br,ptl);
			gr.DrawPolygon(Pn,ptl);


			UInt32 value = (UInt32)nValue;
			 // Sends the value as wParam with a null lParam.
			 NativeMethods.SendMessage(_hParent, 20560u, value, null);

		}

		/// <summary>
		/// Gray lines on the top and left and white lines on the right and bottom give the bar a
		/// sunken edge.
		/// </summary>
		private void DrawBorder()
		{
			Graphics gr = this.CreateGraphics();
			Pen Pn = new Pen(Color.FromArgb(172,168,153));
			gr.DrawLine(Pn,this.Width - nTickWidth - nTickMargin, nTickHeight,0,nTickHeight);
			gr.DrawLine(Pn,0,nTickHeight,0,this.Height - nTickHeight);
			Pn = new Pen(Color.White);
			gr.DrawLine(Pn,this.Width - nTickWidth - nTickMargin, nTickHeight,this.Width - nTickWidth, this.Height - nTickHeight);
			gr.DrawLine(Pn,this.Width - nTickWidth,this.Height - nTickHeight, 0, this.Height - nTickHeight);
		}

		private void Draw_Alpha_Scale()
		{
			Graphics gr = this.CreateGraphics();
			Rectangle rect = this.ClientRectangle;
			// The brush spans the whole client area vertically, but the fill leaves nTickHeight
			// free at the top and bottom and stops before the margin and marker strip.
			LinearGradientBrush brush = new LinearGradientBrush(rect,Color.FromArgb(255,255,255,255),Color.FromArgb(255,0,0,0),LinearGradientMode.Vertical);
			gr.FillRectangle(brush,0,nTickHeight,this.Width - nTickWidth - nTickMargin,this.Height - (nTickHeight*2));
		}

		private void Redraw_Control()
		{
			// Forces the marker draw because a repaint or resize may have erased it.
			DrawSlider(this.nValue,true);
			DrawBorder();
			Draw_Alpha_Scale();
		}

		private void Reset_Slider(bool Redraw)
		{
			// Round receives a whole number and returns it unchanged, so this sets the stored
			// marker Y to 0.
			this.m_iMarker_Start_Y = this.Height - 8 - Round(this.Height - 8);
			if(Redraw)
				this.DrawSlider(nValue,true);
		}

		/// <summary>
		/// Truncates, then adds one if the first two fractional digits are 50 or more, so 2.57
		/// gives 3. For negatives the remainder is negative, so -2.6 stays at -2.
		/// </summary>
		private int Round(double val)
		{
			int res = (int)val;
			int temp = (int)(val * 100);
			if(temp % 100 >= 50)
				res ++;
			return res;
		}

		#endregion
	}
}
