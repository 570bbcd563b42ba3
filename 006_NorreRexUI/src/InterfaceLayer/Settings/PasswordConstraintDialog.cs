/*
 * Expression reads and writes the text box directly. Test passes the expression and the sample
 * password to PasswordChangeHelper.IsPasswordStringValid and reports only whether the result is
 * Allow. OK tries to build a Regex and, when that throws, keeps the dialog open and shows the
 * parser's message. Cancel closes without any check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NorreRex.Enums;
using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer.Settings
{
    /// <summary>
    /// Edits the PASSWORD_CONSTRAINT setting: the regular expression a new password must match.
    /// A sample password can be tried against it the way the server checks passwords; OK refuses
    /// an expression that does not parse. Empty allows any password.
    /// </summary>
    public class PasswordConstraintDialog : System.Windows.Forms.Form
    {
        private IContainer components;
        private Label lblExpression;
        private TextBox m_txtExpression;
        private Label lblTest;
        private TextBox m_txtTestPassword;
        private Button cmdTest;
        private Button cmdOk;
        private Button cmdCancel;

        /// <summary>
        /// No copy is kept; the value is always the box's current text, so Test and OK see any
        /// edits made after it was set.
        /// </summary>
        public string Expression
        {
            get { return m_txtExpression.Text; }
            set { m_txtExpression.Text = value; }
        }

        public PasswordConstraintDialog()
        {
            InitializeComponent();
        }

        private void cmdTest_Click(object sender, EventArgs e)
        {
            // The expression is passed as typed, line breaks included.
            PasswordResult result = PasswordChangeHelper.IsPasswordStringValid(Expression, m_txtTestPassword.Text);
            MessageBox.Show(this, result == PasswordResult.Allow ? "The password meets the constraint." : "The password does not meet the constraint.", Text);
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The box is multi-line, so Environment.NewLine is stripped before parsing.
                // Expression itself still returns the text with its line breaks.
                new Regex(Expression.Replace(Environment.NewLine, ""));
            }
            catch (ArgumentException ex)
            {
                // Returning here leaves DialogResult unset, so the dialog stays open for another
                // try.
                MessageBox.Show(this, "The expression is not a valid regular expression: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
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
            lblExpression = new Label();
            m_txtExpression = new TextBox();
            lblTest = new Label();
            m_txtTestPassword = new TextBox();
            cmdTest = new Button();
            cmdCancel = new Button();
            cmdOk = new Button();
            SuspendLayout();

            // lblExpression
            lblExpression.Location = new Point(12, 9);
            lblExpression.Name = "lblExpression";
            lblExpression.Size = new Size(400, 20);
            lblExpression.TabIndex = 0;
            lblExpression.Text = "Regular expression a password must match:";

            // m_txtExpression
            m_txtExpression.Location = new Point(12, 30);
            m_txtExpression.Multiline = true;
            m_txtExpression.Name = "m_txtExpression";
            m_txtExpression.Size = new Size(400, 60);
            m_txtExpression.TabIndex = 1;

            // lblTest
            lblTest.Location = new Point(12, 101);
            lblTest.Name = "lblTest";
            lblTest.Size = new Size(90, 20);
            lblTest.TabIndex = 2;
            lblTest.Text = "Test password:";

            // m_txtTestPassword
            m_txtTestPassword.Location = new Point(104, 98);
            m_txtTestPassword.Name = "m_txtTestPassword";
            m_txtTestPassword.Size = new Size(227, 20);
            m_txtTestPassword.TabIndex = 3;

            // cmdTest
            cmdTest.Location = new Point(337, 96);
            cmdTest.Name = "cmdTest";
            cmdTest.Size = new Size(75, 23);
            cmdTest.TabIndex = 4;
            cmdTest.Text = "&Test";
            cmdTest.Click += cmdTest_Click;

            // cmdCancel
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(256, 132);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 6;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Location = new Point(337, 132);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 5;
            cmdOk.Text = "&OK";
            cmdOk.Click += cmdOk_Click;

            // PasswordConstraintDialog
            CancelButton = cmdCancel;
            ClientSize = new Size(424, 167);
            Controls.Add(lblExpression);
            Controls.Add(m_txtExpression);
            Controls.Add(lblTest);
            Controls.Add(m_txtTestPassword);
            Controls.Add(cmdTest);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "PasswordConstraintDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Password Constraint";
            ResumeLayout(false);
        }
    }
}
