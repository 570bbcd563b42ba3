/*
 * Shows a bold red prompt above a text box, with the caption as the window title; the
 * three-argument constructor prefills the box through Value. Accept copies the box's text into
 * Value and returns OK, and Cancel returns Cancel, so Value then keeps whatever was prefilled.
 */
using System;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
	/// <summary>
	/// Asks for one line of text. Value holds what was typed once the dialog is accepted.
	/// </summary>
	public class frmSingleStringDialog : Form
	{
		#region Variable Declarations

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel m_panelValue;
		private System.Windows.Forms.Label m_lblMainText;
		private TextBox m_valueTextBox;
		private Button m_cancelButton;
		private Button m_acceptButton;
		private string m_value;

		#endregion Variable Declarations

		#region Accessors

		public string Value
		{
			get { return m_value; }
			set
			{
				m_valueTextBox.Text = value;
				m_value = value;
			}
		}

		#endregion Accessors

		#region Constructor

		public frmSingleStringDialog(string _mainString, string _caption)
		{
			this.InitializeComponent();
			this.Text = _caption;
			m_lblMainText.Text = _mainString;
		}

		public frmSingleStringDialog(string _mainString, string _caption, string _value)
			: this(_mainString, _caption)
		{
			this.Value = _value;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// The result is set in code because the button has no DialogResult of its own;
		/// CausesValidation is off, so Cancel closes without validating the text box.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void cmdAccept_Click(object sender, System.EventArgs e)
		{
			// The value is copied from the text box only on accept.
			Value = m_valueTextBox.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion Methods

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never creates components, so the null-conditional call is
			// needed.
			if (disposing)
				components?.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_panelValue = new System.Windows.Forms.Panel();
			this.m_valueTextBox = new System.Windows.Forms.TextBox();
			this.m_lblMainText = new System.Windows.Forms.Label();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_acceptButton = new System.Windows.Forms.Button();
			this.m_panelValue.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelValue
			// 
			this.m_panelValue.BackColor = System.Drawing.SystemColors.ControlLight;
			this.m_panelValue.Controls.Add(this.m_valueTextBox);
			this.m_panelValue.Controls.Add(this.m_lblMainText);
			this.m_panelValue.Location = new System.Drawing.Point(12, 12);
			this.m_panelValue.Name = "m_panelValue";
			this.m_panelValue.Padding = new System.Windows.Forms.Padding(2);
			this.m_panelValue.Size = new System.Drawing.Size(350, 54);
			this.m_panelValue.TabIndex = 0;
			// 
			// m_valueTextBox
			// 
			this.m_valueTextBox.Location = new System.Drawing.Point(5, 24);
			this.m_valueTextBox.Name = "m_txtValue";
			this.m_valueTextBox.Size = new System.Drawing.Size(340, 20);
			this.m_valueTextBox.TabIndex = 1;
			// 
			// m_lblMainText
			// 
			this.m_lblMainText.AutoSize = true;
			this.m_lblMainText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblMainText.ForeColor = System.Drawing.Color.Red;
			this.m_lblMainText.Location = new System.Drawing.Point(6, 6);
			this.m_lblMainText.Name = "m_lblMainText";
			this.m_lblMainText.TabIndex = 0;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_cancelButton.CausesValidation = false;
			this.m_cancelButton.Location = new System.Drawing.Point(21, 76);
			this.m_cancelButton.Name = "cmdCancel";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_cancelButton.TabIndex = 3;
			this.m_cancelButton.Text = "&Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = true;
			this.m_cancelButton.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// m_acceptButton
			// 
			this.m_acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_acceptButton.Location = new System.Drawing.Point(289, 76);
			this.m_acceptButton.Name = "cmdAccept";
			this.m_acceptButton.Size = new System.Drawing.Size(75, 23);
			this.m_acceptButton.TabIndex = 2;
			this.m_acceptButton.Text = "&Accept";
			this.m_acceptButton.UseVisualStyleBackColor = true;
			this.m_acceptButton.Click += new System.EventHandler(this.cmdAccept_Click);
			// 
			// frmSingleStringDialog
			// 
			this.AcceptButton = this.m_acceptButton;
			this.CancelButton = this.m_cancelButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 111);
			this.Controls.Add(this.m_panelValue);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_acceptButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmSingleStringDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.m_panelValue.ResumeLayout(false);
			this.m_panelValue.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion Dispose
	}
}
