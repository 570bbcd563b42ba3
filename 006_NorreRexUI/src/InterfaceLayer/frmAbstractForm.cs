/*
 * Base XtraForm for the desktop interface that can raise itself to the front and announce, through
 * a static event, that a form has finished loading.
 */
using System;
using System.Windows.Forms;
using NorreRex.UI.Interfaces;
using DevExpress.XtraEditors;

namespace NorreRex.UI.InterfaceLayer
{
    public partial class frmAbstractForm : XtraForm, IDesktopMainForm
    {
        public delegate void FormLoadedHandler1(object sender, EventArgs e);

        public static event FormLoadedHandler1 FormLoaded;
        public delegate void UnloadForm();

        public frmAbstractForm()
        {
            InitializeComponent();
        }

        public void showMe()
        {
            // Toggling TopMost on and back off lifts the window above others without leaving it
            // pinned on top.
            this.TopMost = true;
            this.WindowState = FormWindowState.Normal;
            this.Focus();
            this.BringToFront();
            this.TopMost = false;
            this.Show();
        }

        protected void LoadingFinished()
        {
            // FormLoaded is static, so each subscriber hears from every form that calls
            // LoadingFinished, with that form as sender.
            if (FormLoaded != null)
            {
                FormLoaded(this, new EventArgs());
            }
        }
    }
}
