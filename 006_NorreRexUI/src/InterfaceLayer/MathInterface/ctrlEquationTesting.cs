/*
 * Opens an asset-type picker when Test... is clicked and raises ObjectChanged with the picked
 * object only after the user confirms with OK. The picker is loaded from the shared indexed
 * client, lasts for that one click, and is disposed when the handler leaves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.UI.InterfaceLayer.DialogBoxes;

namespace NorreRex.UI.InterfaceLayer.MathInterface
{
    /// <summary>
    /// Picks an object from the client's asset tree to test an equation on; ObjectChanged carries
    /// the picked object.
    /// </summary>
    public class ctrlEquationTesting : UserControl
    {
        private IContainer components;
        private Label lblHelp;
        private Button cmdSelect;

        public event EventHandler<BiomeObjectChangedEventArgs> ObjectChanged;

        public ctrlEquationTesting()
        {
            InitializeComponent();
        }

        private void cmdSelect_Click(object sender, EventArgs e)
        {
            using (frmSelectAssetType frm = new frmSelectAssetType())
            {
                // The picker is filled from the static shared client on every click, not from any
                // state kept in this control.
                frm.LoadClient(plBaseClientUI.SharedIndexedClient);
                // Cancel, or an event with no subscribers, ends the click with no event raised.
                if (frm.ShowDialog(this) == DialogResult.OK && ObjectChanged != null)
                {
                    ObjectChanged(this, new BiomeObjectChangedEventArgs(frm.SelectedBiomeObject));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            lblHelp = new Label();
            cmdSelect = new Button();
            SuspendLayout();

            // lblHelp
            lblHelp.Location = new Point(8, 8);
            lblHelp.Name = "lblHelp";
            lblHelp.Size = new Size(400, 20);
            lblHelp.TabIndex = 0;
            lblHelp.Text = "Select an object to evaluate the equation against.";

            // cmdSelect
            cmdSelect.Location = new Point(8, 32);
            cmdSelect.Name = "cmdSelect";
            cmdSelect.Size = new Size(90, 23);
            cmdSelect.TabIndex = 1;
            cmdSelect.Text = "&Test...";
            cmdSelect.Click += cmdSelect_Click;

            // ctrlEquationTesting
            Controls.Add(lblHelp);
            Controls.Add(cmdSelect);
            Name = "ctrlEquationTesting";
            Size = new Size(689, 174);
            ResumeLayout(false);
        }
    }
}
