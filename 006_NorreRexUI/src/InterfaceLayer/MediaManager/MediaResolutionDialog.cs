using System;
using System.Windows.Forms;


namespace NorreRex.UI.InterfaceLayer.MediaManager
{
    /// <summary>
    /// This dialog asks the user whether a photo should be loaded at full
    /// resolution or downscaled for mobile devices.
    /// </summary>
    public partial class MediaResolutionDialog : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Returns a flag on whether or not the user set the thumbnails to be
        /// low-resolution.
        /// </summary>
        public bool LowRes { get; set; }

        /// <summary>
        /// The default constructor for the <code>MediaResolutionDialog</code> class.
        /// </summary>
        public MediaResolutionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the low resolution flag to true.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void m_btnLowRes_Click(object sender, EventArgs e)
        {
            // Both resolution buttons return DialogResult.OK, so callers must read LowRes to tell
            // them apart. Enter presses Low-Res because it is the AcceptButton.
            LowRes = true;

            this.Close();
        }

        /// <summary>
        /// Sets the low resolution flag to false.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void m_btnHighRes_Click(object sender, EventArgs e)
        {
            LowRes = false;

            this.Close();
        }

        /// <summary>
        /// Closes this form without a selection.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event data.</param>
        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Escape also lands here because this is the CancelButton, and with no control box
            // these buttons are the only exits. The result is DialogResult.Cancel and LowRes keeps
            // its prior value.
            this.Close();
        }
    }
}
