/*
 * A WinForms control that shows an image in a picture box inside an auto-scrolling area, zooms it
 * with the mouse wheel and pans it by dragging with the left button. Load sizes the box to the
 * image and sets its minimum and maximum sizes, the wheel handler resizes the box through Zoom and
 * then re-scrolls, and the down, move and up handlers share m_bTrack and m_ptMouse to drive
 * Scroll. The drag handlers are attached to both the control and the picture box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// ZoomIn/ZoomOut PictureBox
    /// </summary>
    public class ctrlImageViewer : UserControl
    {
        /// <summary>
        /// 
        ///  nMaxMinSize
        ///  MaxSize = Image.Size * (nMaxMinSize - 1)
        ///  MinSize = Image.Size / nMaxMinSize
        /// 
        /// </summary>
        double m_nMaxMinSize = 6;

        /// <summary>
        /// Each wheel step multiplies the box size by this, or divides by it when scrolling down: a
        /// 400-pixel width becomes 500 or 320.
        /// </summary>
        double m_nZoomFactor = 1.25;

        /// <summary>
        /// m_bTrack
        /// </summary>
        bool m_bTrack;

        /// <summary>
        /// m_ptMouse
        /// </summary>
        Point m_ptMouse = new Point();

        int index;

        /// <summary>
        /// InitializeComponent must run first so that m_pbImage exists; the wheel handler is
        /// attached here because the designer code does not attach it.
        /// </summary>
        public ctrlImageViewer()
        {
            InitializeComponent();

            m_pbImage.Cursor = Cursors.Hand;
            m_pbImage.MouseWheel +=new MouseEventHandler(m_pbImage_MouseWheel);
        }

        void m_pbImage_MouseWheel(object sender, MouseEventArgs e)
        {
            // Only the sign of Delta is used, so a larger delta still zooms by one step.
            if (e.Delta == 0) return;

            double nZoomFactor = 1;
            if (e.Delta < 0) nZoomFactor = 1 / m_nZoomFactor;
            else nZoomFactor = m_nZoomFactor;

            // AutoScrollPosition is negative when scrolled, so this is the scroll offset minus the
            // mouse position; scrolled 100 with the mouse at 30 gives 70.
            int

            // Location of PictureBox before Zoomed
            iPoint1DeltaX = -this.AutoScrollPosition.X - e.Location.X,
            iPoint1DeltaY = -this.AutoScrollPosition.Y - e.Location.Y;

            Point
                // Mouse Point Old ( AutoScroll Delta )
                mouseOff1 = new Point(iPoint1DeltaX, iPoint1DeltaY),

                // Panel ( Parent PictureBox AutoScrollPosition ) Point Old
                pointTopLeftOld = this.AutoScrollPosition,

                // Mouse Point New ( AutoScroll Delta )
                mouseOff2 = ZoomScale(mouseOff1,nZoomFactor),

                // Panel ( Parent PictureBox AutoScrollPosition ) Point New
                pointTopLeftNew = ZoomScale(pointTopLeftOld, nZoomFactor);

            

            
            // Worked example, zooming in on a 375-wide control: iWidth is 197, 70 scales to 87,
            // the old position -100 scales to -125, mouseOffNew.X is 110, and the new scroll is
            // 15.
            int 
                  iWidth = (this.Width + 20) / 2, // includes AutoScroll Width
                  iHeigth = (this.Height + 20) / 2; // includes AutoScroll Height

                // Center Point to Old AutoScroll Delta 
            Point mouseOffNew = new Point (iWidth - System.Math.Abs(mouseOff2.X), iHeigth - System.Math.Abs(mouseOff2.Y));

                // The box is resized before the scroll is set, so the scroll range already
                // reflects the new size when the position is applied.
                Zoom( nZoomFactor );

                // Updata Panel Scroll 
                this.AutoScrollPosition = new Point
                (
                        -(pointTopLeftNew.X  + mouseOffNew.X),
                        -(pointTopLeftNew.Y  + mouseOffNew.Y)
                );               
        }

        /// <summary>
        /// The int casts truncate toward zero, so 87.5 becomes 87 and -87.5 becomes -87.
        /// </summary>
        Point ZoomScale(Point _pt, double _scale)
        {
            return new Point
                (
                    (int)(_pt.X * _scale),
                    (int)(_pt.Y * _scale)
                );
        }

        public void Load(Image _image)
        {
            // A null image leaves the current image and sizes untouched.
            if (_image != null)
            {
                m_pbImage.Image = _image;
                // With m_nMaxMinSize at 6, a 600x300 image gets a minimum of 100x50 and a maximum
                // of 3000x1500.
                int
                    iMinWidth = (int)(m_pbImage.Image.Width / m_nMaxMinSize),
                    iMinHeigth = (int)(m_pbImage.Image.Height / m_nMaxMinSize),

                    iMaxWidth = (int)(m_pbImage.Image.Width * (m_nMaxMinSize-1)),
                    iMaxHeight = (int)(m_pbImage.Image.Height * (m_nMaxMinSize-1)) ;

                Size sizePictureBox = new Size
                    (
                        m_pbImage.Image.Width,
                        m_pbImage.Image.Height
                    );

                m_pbImage.Size = sizePictureBox;
                // StretchImage makes the image fill the box as Zoom resizes it.
                m_pbImage.SizeMode = PictureBoxSizeMode.StretchImage;
                m_pbImage.MinimumSize = new Size(iMinWidth, iMinHeigth);
                m_pbImage.MaximumSize = new Size(iMaxWidth, iMaxHeight);
            }
        }

        private void m_pbImage_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag, and the start point is stored relative to
            // whichever control raised the event.
            if (e.Button == MouseButtons.Left)
            {
                m_bTrack = true;
                m_ptMouse = e.Location;
            }
        }

        private void m_pbImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bTrack)
            {
                // 滾動視框
                this.Scroll(e.Location);
            }
        }

        private void m_pbImage_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button ends the drag.
            m_bTrack = false;
            m_ptMouse = Point.Empty;
        }

        private void Zoom(double _iZoom)
        {
            // Scales the current box size, not the image size, so repeated steps compound and each
            // one truncates: 600 becomes 750 and then 600 again.
            Size Dimension = new Size
                (
                    (int) (m_pbImage.Width * _iZoom),
                    (int) (m_pbImage.Height * _iZoom)
                );

            m_pbImage.Size = Dimension;
        }

        private void Scroll(Point _pt)
        {
            // Adds the distance from the drag start point to the current scroll offset, so moving
            // the mouse 10 pixels left scrolls 10 pixels further right.
            this.AutoScrollPosition = new Point
                (
                    -this.AutoScrollPosition.X + (m_ptMouse.X - _pt.X),
                    -this.AutoScrollPosition.Y + (m_ptMouse.Y - _pt.Y)
                );
        }

        private void m_pbImage_MouseEnter(object sender, EventArgs e)
        {
            // WinForms sends wheel events to the focused control, so focusing the box here lets
            // m_pbImage_MouseWheel receive them.
            if (!m_pbImage.Focused)
                m_pbImage.Focus();
        }

        #region UI InterfaceLayer

        /// <summary>
        /// This is the only child control, so its size sets the auto-scroll range.
        /// </summary>
        private System.Windows.Forms.PictureBox m_pbImage;

        #endregion

        #region Smarter Component

        /// <summary> 
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only when disposing is true, while the base class
            // is always called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pbImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.m_pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // m_pbImage
            // 
            this.m_pbImage.Location = new System.Drawing.Point(0, 0);
            this.m_pbImage.Name = "m_pbImage";
            this.m_pbImage.Size = new System.Drawing.Size(375, 297);
            this.m_pbImage.TabIndex = 0;
            this.m_pbImage.TabStop = false;
            this.m_pbImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_pbImage_MouseDown);
            this.m_pbImage.MouseEnter += new System.EventHandler(this.m_pbImage_MouseEnter);
            this.m_pbImage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_pbImage_MouseMove);
            this.m_pbImage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_pbImage_MouseUp);
            // 
            // ctrlImageViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_pbImage);
            this.Name = "ctrlImageViewer";
            this.Size = new System.Drawing.Size(375, 297);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_pbImage_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_pbImage_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_pbImage_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.m_pbImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
