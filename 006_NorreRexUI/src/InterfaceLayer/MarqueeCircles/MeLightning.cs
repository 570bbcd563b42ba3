/*
 * Plays a looping frame animation in a transparent, double-buffered control. The constructor loads
 * the frames once, from the static skin if one is set, otherwise from imlAnimations.
 * startAnimation starts a thread-pool timer whose callback advances and wraps currentImageIndex,
 * sends a repaint to the UI thread and raises DisplayingNewImage. OnPaint draws the current frame,
 * and stopAnimation hides the control and disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;

using NorreRex.Helpers;

using NorreRex.UI.ControlLayer.Skinning;


namespace NorreRex.UI.InterfaceLayer.MarqueeCircles
{
    public partial class meLightning : UserControl, IDisposable
    {
        /// <summary>
        /// Shared by every instance and read only in the constructor, so it must be set before
        /// construction for the skin frames to be used.
        /// </summary>
        public static SkinManager Skin { get; set; }

        private List<Image> lightImageList = new List<Image>();
        private Int32 currentImageIndex;

        public delegate void refresher();

        Thread timerThread;
        System.Threading.Timer threadTimer;

        public meLightning()
        {
            // The control stays hidden until startAnimation calls Show.
            this.Hide();

            InitializeComponent();

            currentImageIndex = 0;

            if (Skin != null)
            {
                // The name is this prefix plus two digits: a = 7 gives me_ani0007 and a = 12 gives
                // me_ani0012.
                String path = @"LogoAnimation\me_ani00";
                for (Int32 a = 1; a <= 90; ++a)
                {
                    if (a < 10)
                    {
                        lightImageList.Add((Bitmap)Skin[path + "0" + a.ToString()]);
                    }
                    else
                    {
                        lightImageList.Add((Bitmap)Skin[path + a.ToString()]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < imlAnimations.Images.Count; ++i)
                {
                    lightImageList.Add(imlAnimations.Images[i]);
                }
            }
        }

        public void startAnimation()
        {
            this.Show();
            currentImageIndex = 0;

            TimerCallback tcb = this.timerTick;

            // The first callback comes after 30 ms and then every 30 ms, on a thread-pool thread.
            threadTimer = new System.Threading.Timer(tcb, null, 30, 30);

        }

        public void stopAnimation()
        {
            this.Hide();
            if (threadTimer != null)
                threadTimer.Dispose();
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            render(e.Graphics);
            base.OnPaint(e);
        }

        protected void render(Graphics gfx)
        {
            // Stretches the frame over the control, which needs at least one frame because index 0
            // is drawn before any tick.
            gfx.DrawImage(lightImageList[currentImageIndex], 0, 0, this.Width, this.Height);
        }


        public void timerTick()
        {
            try
            {
                currentImageIndex++;
                refresher ra = new refresher(doRefresh);
                // Wraps past the last frame, so with 90 frames, index 89 is followed by 0.
                if (currentImageIndex >= lightImageList.Count)
                {
                    currentImageIndex = 0;
                }
                this.Refresh();
                OnDisplayingNewImage();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        public void timerTick(object o)
        {
            try
            {
                currentImageIndex++;
                refresher ra = new refresher(doRefresh);
                if (currentImageIndex >= lightImageList.Count)
                {
                    currentImageIndex = 0;
                }
                // From the thread-pool timer this is true, and the repaint is posted; from tmrMain
                // the repaint runs at once.
                if (this.InvokeRequired)
                {
                    try
                    {
                        this.BeginInvoke(ra, null);
                    }
                    catch (Exception ex)
                    {
                        TraceFileHelper.Exception(ex);
                    }
                }
                else
                {
                    this.Refresh(); // No point in trying to refresh the screen if we cant access it!
                }

                // Raised on the calling thread, so handlers may run off the UI thread.
                OnDisplayingNewImage();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }

        private void OnDisplayingNewImage()
        {
            if (DisplayingNewImage != null)
                DisplayingNewImage(this, new EventArgs());
        }
        public event EventHandler DisplayingNewImage;

        /// <summary>
        /// Posts itself to the UI thread when needed, and there Refresh repaints synchronously.
        /// </summary>
        public void doRefresh()
        {
            refresher ra = new refresher(doRefresh);
            if (this.InvokeRequired)
            {
                this.BeginInvoke(ra, null);
            }
            else
            {
                this.Refresh();
            }
        }



        void IDisposable.Dispose()
        {
            if (threadTimer != null)
                threadTimer.Dispose(); // Make sure nothing in the background is still refeing to this
        }

        /// <summary>
        /// Sends the designer timer's 30 ms tick down the same advance-and-repaint path.
        /// </summary>
        private void tmrMain_Tick(object sender, EventArgs e)
        {
            this.timerTick(null);
        }
    }
}
