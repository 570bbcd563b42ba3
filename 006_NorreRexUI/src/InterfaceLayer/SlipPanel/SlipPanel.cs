/*
 * Animates images sliding horizontally across a panel. A caller hands a new image to setImage,
 * which keeps a copy of the previous one, then calls slide: an incoming image enters from the left
 * while the old one is pushed right, and with no incoming image the old one leaves to the left. A
 * 40 ms timer moves the destination rectangles each tick and redraws through Render, which
 * composes each frame in an off-screen bitmap. The slippingLeft, slippingRight and slippedRight
 * flags decide what the paint handlers draw.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace NorreRex.UI.InterfaceLayer.SlipPanel
{
	public class SlipPanel : System.Windows.Forms.Panel
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Pixels moved per timer tick; with the 40 ms interval that is 750 pixels per second.
		/// </summary>
		protected const int ANIMATION_SPEED = 30;
		protected System.Drawing.Image slippingImage;
		protected System.Drawing.Image lastSlippedImage;
		protected System.Drawing.Bitmap m_bmpBuffer;
		protected bool slippingRight = false;
		protected bool slippingLeft  = false;
		/// <summary>
		/// True once a slide-in has finished, so OnPaint keeps drawing the arrived image at the
		/// origin; cleared when a slide-left starts.
		/// </summary>
		protected bool slippedRight  = false;
		private System.Windows.Forms.Timer timer1;

		protected System.Drawing.Rectangle m_rectDest;
		protected System.Drawing.Rectangle m_rectLastDest;

		public SlipPanel()
		{
			InitializeComponent();
			this.Disposed += new EventHandler(SlipPanel_Disposed);
		}

		private void SlipPanel_Disposed(object sender, EventArgs e)
		{
			if(slippingImage!=null)
				slippingImage.Dispose();
			if(m_bmpBuffer!=null)
				m_bmpBuffer.Dispose();
			if(lastSlippedImage!=null)
				lastSlippedImage.Dispose();
		}

		/// <summary>
		/// Reuses the buffer only while its size matches the panel, otherwise disposes it and
		/// allocates a new one, so a resized panel gets a matching frame.
		/// </summary>
		protected void AllocateBuffer()
		{
			if(m_bmpBuffer!=null)
			{
				if(m_bmpBuffer.Width==this.Width && m_bmpBuffer.Height==this.Height)	return;
				else m_bmpBuffer.Dispose();
			}
			m_bmpBuffer = new Bitmap(this.Width,this.Height);
		}

		/// <summary>
		/// set image and move out the last image
		/// </summary>
		public void setImage(Image _slippingImage)
		{
			// Blocks until a running slide-left ends, pumping messages so the timer ticks that
			// finish it can still run.
			while(slippingLeft)
			{
				System.Threading.Thread.Sleep(10); //wait for animation complete, warning
				System.Windows.Forms.Application.DoEvents();
			}
			if(slippingImage!=null)
				lastSlippedImage = slippingImage.Clone() as Image;
			
			slippingImage = _slippingImage;
		}

		/// <summary>
		/// slide
		/// </summary>
		public void slide()
		{
			// An incoming image takes priority; the left slide runs only when no image is set and
			// no slide-left is already under way.
			if(slippingImage!=null)
				slideRight();
			else if(lastSlippedImage!=null && slippingLeft==false)
				slideLeft();
		}

		private void slideRight()
		{
			// Starts the incoming image one full width off the left edge. Example: width 100 moves
			// through X = -100, -70, -40, -10, and the tick that would reach 20 snaps to 0.
			m_rectDest = new Rectangle(slippingImage.Width*-1,0,slippingImage.Size.Width,slippingImage.Size.Height);
			m_rectLastDest = new Rectangle(Point.Empty,slippingImage.Size);
			timer1.Start();
			slippingRight = true;
		}

		private void slideLeft()
		{
			slippedRight = false; //concentrate on left
			slippingLeft = true;
			m_rectDest = new Rectangle(0,0,lastSlippedImage.Size.Width,lastSlippedImage.Size.Height);
			timer1.Start();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			if(slippedRight)
			{
				e.Graphics.DrawImage(slippingImage,0,0);
			}
			Render(e.Graphics);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if(slippingLeft==false)
				base.OnPaintBackground (e);
			else
				Render(e.Graphics);
		}

		protected void Render()
		{
			Graphics g = this.CreateGraphics();
			Render(g);
			g.Dispose();
		}

		protected void Render(System.Drawing.Graphics _gfxSurface)
		{
			AllocateBuffer();
			// SourceCopy overwrites pixels instead of blending, so each frame fully replaces the
			// one before.
			_gfxSurface.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

			if(slippingLeft==true)
			{
				using(Graphics gBuffer = Graphics.FromImage(m_bmpBuffer))
				{
					gBuffer.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
					if(this.BackgroundImage!=null)
						gBuffer.DrawImage(this.BackgroundImage,0,0);
					gBuffer.DrawImage(lastSlippedImage,m_rectDest);
				}
				_gfxSurface.DrawImage(m_bmpBuffer,this.ClientRectangle);
			}
			else if(slippingRight==true)
			{
				using(Graphics gBuffer = Graphics.FromImage(m_bmpBuffer))
				{
					try
					{
						gBuffer.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
						if (this.BackgroundImage != null)
							gBuffer.DrawImage(this.BackgroundImage, 0, 0);
						if (slippingImage != null)
							gBuffer.DrawImage(slippingImage, m_rectDest);
						if (lastSlippedImage != null)
							gBuffer.DrawImage(lastSlippedImage, m_rectLastDest);
						_gfxSurface.DrawImage(m_bmpBuffer, this.ClientRectangle);
					}
					catch(Exception)
					{
					}
				}
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			if(slippingLeft==true)
			{
				// Stops once the next step would carry the image past its own width. Example:
				// width 100 moves 0, -30, -60, -90, then -120 <= -100 ends the slide and repaints.
				if(m_rectDest.X-SlipPanel.ANIMATION_SPEED<=lastSlippedImage.Size.Width*-1)
				{
					slippingLeft = false;
					lastSlippedImage = null;
					timer1.Stop();
					this.Refresh();
				}
				else
				{
					m_rectDest.X-= SlipPanel.ANIMATION_SPEED;
					Render();
				}
			}
			else
			{
				if(m_rectDest.X+SlipPanel.ANIMATION_SPEED>=0)
				{
					m_rectDest.X=0;
					lastSlippedImage = null;
					Render();
					slippingRight=false;
					slippedRight=true;
					timer1.Stop();
				}
				else 
				{
					m_rectDest.X+=SlipPanel.ANIMATION_SPEED;
					if(lastSlippedImage!=null) 
						m_rectLastDest.X+=SlipPanel.ANIMATION_SPEED;
					Render();
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 40;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
