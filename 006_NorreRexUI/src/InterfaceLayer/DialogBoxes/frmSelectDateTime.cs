/*
 * Shows a DateTimePicker in a custom format down to seconds; OK copies the picker into Value and
 * closes, while Cancel closes through the button's own DialogResult without touching Value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    /// <summary>
    /// Asks for a date and time. Value holds it once the dialog is accepted, and is null otherwise.
    /// </summary>
    public class frmSelectDateTime : System.Windows.Forms.Form
    {
        private IContainer components;
        private DateTimePicker m_dtpValue;
        private Button cmdOk;
        private Button cmdCancel;

        public DateTime? Value { get; private set; }

        public frmSelectDateTime()
        {
            InitializeComponent();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Value is assigned only here, so a cancelled dialog leaves it null; the picker's
            // Value is never null, so an accepted dialog always yields a date.
            Value = m_dtpValue.Value;
            DialogResult = DialogResult.OK;
            Close();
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
            m_dtpValue = new DateTimePicker();
            cmdCancel = new Button();
            cmdOk = new Button();
            SuspendLayout();

            // m_dtpValue
            m_dtpValue.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            m_dtpValue.Format = DateTimePickerFormat.Custom;
            m_dtpValue.Location = new Point(12, 12);
            m_dtpValue.Name = "m_dtpValue";
            m_dtpValue.Size = new Size(240, 20);
            m_dtpValue.TabIndex = 0;

            // cmdCancel
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(96, 44);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Location = new Point(177, 44);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 1;
            cmdOk.Text = "&OK";
            cmdOk.Click += cmdOk_Click;

            // frmSelectDateTime
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            ClientSize = new Size(264, 79);
            Controls.Add(m_dtpValue);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmSelectDateTime";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select Date and Time";
            ResumeLayout(false);
        }
    }
}
