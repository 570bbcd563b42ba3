using System;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.LoadingScreen
{

    /// <summary>
    /// Provides a modal window which is displayed during sync functions.
    /// </summary>
    public partial class frmCaching : Form
    {
        private cntSyncDisplay m_syncDisplay;

        /// <summary>
        /// Delegate which is used to close the window from another thread.
        /// </summary>
        public delegate void CloseDelegate();

        /// <summary>
        /// Initializes a new instance of the <see cref="frmCaching" /> class.
        /// </summary>
        public frmCaching()
        {
            InitializeComponent();

            loadSyncConfig();
        }

        /// <summary>
        /// Loads the sync config.
        /// </summary>
        private void loadSyncConfig()
        {
            m_syncDisplay = new cntSyncDisplay();

            this.Controls.Add(m_syncDisplay);

            m_syncDisplay.Dock = DockStyle.Fill;
            m_syncDisplay.Start();
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public void CloseMe()
        {
            if (this.InvokeRequired)
            {
                // CloseMe may be called from the sync thread. BeginInvoke queues the call on the
                // UI thread without blocking the caller, and the return keeps this thread away
                // from the controls.
                this.BeginInvoke(new CloseDelegate(CloseMe));
                return;
            }

            // The display started in loadSyncConfig is stopped before the form closes, so the two
            // calls stay paired.
            m_syncDisplay.Stop();

            Close();
        }
    }
}
