using System;
using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.LoadingScreen
{
    /// <summary>
    /// The content of frmCaching: a caption and a running marquee bar while a sync is going on.
    /// </summary>
    public class cntSyncDisplay : UserControl
    {
        private Label m_lblCaption;
        private System.Windows.Forms.ProgressBar m_pbSync;

        public cntSyncDisplay()
        {
            m_lblCaption = new Label();
            m_pbSync = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();

            m_lblCaption.Dock = DockStyle.Fill;
            m_lblCaption.TextAlign = ContentAlignment.MiddleCenter;
            m_lblCaption.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            m_lblCaption.Text = "Synchronizing, please wait...";

            m_pbSync.Dock = DockStyle.Bottom;
            m_pbSync.Height = 24;
            m_pbSync.Style = ProgressBarStyle.Marquee;
            m_pbSync.MarqueeAnimationSpeed = 0;

            this.Controls.Add(m_lblCaption);
            this.Controls.Add(m_pbSync);
            this.Name = "cntSyncDisplay";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Starts the marquee.
        /// </summary>
        public void Start()
        {
            m_pbSync.MarqueeAnimationSpeed = 30;
        }

        /// <summary>
        /// Stops the marquee.
        /// </summary>
        public void Stop()
        {
            m_pbSync.MarqueeAnimationSpeed = 0;
        }
    }
}
