/*
 * A modal dialog that asks for two strings under two caller-supplied captions. The property
 * setters write both the text box and the backing field, so setting them before showing the dialog
 * pre-fills the boxes. Only Accept copies the typed text back into the fields; after a cancel, the
 * properties still return whatever was set before the dialog was shown, or null if nothing was
 * set.
 */
using System;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
	/// <summary>
	/// Asks for two lines of text (e.g. a name and a path). FirstValue and SecondValue hold what
	/// was typed once the dialog is accepted.
	/// </summary>
	public class frmDoubleStringDialog : Form
	{
		#region Variable Declarations

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel m_panelFirstValue;
		private System.Windows.Forms.Panel m_panelSecondValue;
		private System.Windows.Forms.Label m_lblMainText;
		private System.Windows.Forms.Label m_lblSecond;
		private TextBox m_firstValueTextBox;
		private TextBox m_secondValueTextBox;
		private Button m_cancelButton;
		private Button m_acceptButton;
		private string m_firstValue;
		private string m_secondValue;

		#endregion Variable Declarations

		#region Accessors

		/// <summary>
		/// The getter returns the stored field, not the live text box, so typing in the box does
		/// not change this value until Accept is pressed.
		/// </summary>
		public string FirstValue
		{
			get { return m_firstValue; }
			set
			{
				m_firstValueTextBox.Text = value;
				m_firstValue = value;
			}
		}

		public string SecondValue
		{
			get { return m_secondValue; }
			set
			{
				m_secondValueTextBox.Text = value;
				m_secondValue = value;
			}
		}

		#endregion Accessors

		#region Constructor

		public frmDoubleStringDialog(string _mainString, string _secondString, string _caption)
		{
			this.InitializeComponent();
			this.Text = _caption;
			m_lblMainText.Text = _mainString;
			m_lblSecond.Text = _secondString;
		}

		#endregion Constructor

		#region Methods

		/// <summary>
		/// Closing with Cancel leaves both stored values unchanged.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void cmdAccept_Click(object sender, System.EventArgs e)
		{
			// The values are copied from the text boxes only on accept.
			FirstValue = m_firstValueTextBox.Text;
			// The setters also write the text back into the boxes, which is harmless because the
			// text is the same.
			SecondValue = m_secondValueTextBox.Text;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion Methods

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			// components may be null here; the null-conditional operator skips disposing it in
			// that case.
			if (disposing)
				components?.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_panelFirstValue = new System.Windows.Forms.Panel();
			this.m_firstValueTextBox = new System.Windows.Forms.TextBox();
			this.m_lblMainText = new System.Windows.Forms.Label();
			this.m_panelSecondValue = new System.Windows.Forms.Panel();
			this.m_secondValueTextBox = new System.Windows.Forms.TextBox();
			this.m_lblSecond = new System.Windows.Forms.Label();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_acceptButton = new System.Windows.Forms.Button();
			this.m_panelFirstValue.SuspendLayout();
			this.m_panelSecondValue.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelFirstValue
			// 
			this.m_panelFirstValue.BackColor = System.Drawing.SystemColors.ControlLight;
			this.m_panelFirstValue.Controls.Add(this.m_firstValueTextBox);
			this.m_panelFirstValue.Controls.Add(this.m_lblMainText);
			this.m_panelFirstValue.Location = new System.Drawing.Point(12, 12);
			this.m_panelFirstValue.Name = "m_panelFirstValue";
			this.m_panelFirstValue.Padding = new System.Windows.Forms.Padding(2);
			this.m_panelFirstValue.Size = new System.Drawing.Size(350, 54);
			this.m_panelFirstValue.TabIndex = 0;
			// 
			// m_firstValueTextBox
			// 
			this.m_firstValueTextBox.Location = new System.Drawing.Point(5, 24);
			this.m_firstValueTextBox.Name = "m_txtFirstValue";
			this.m_firstValueTextBox.Size = new System.Drawing.Size(340, 20);
			this.m_firstValueTextBox.TabIndex = 1;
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
			// m_panelSecondValue
			// 
			this.m_panelSecondValue.BackColor = System.Drawing.SystemColors.ControlLight;
			this.m_panelSecondValue.Controls.Add(this.m_secondValueTextBox);
			this.m_panelSecondValue.Controls.Add(this.m_lblSecond);
			this.m_panelSecondValue.Location = new System.Drawing.Point(12, 72);
			this.m_panelSecondValue.Name = "m_panelSecondValue";
			this.m_panelSecondValue.Padding = new System.Windows.Forms.Padding(2);
			this.m_panelSecondValue.Size = new System.Drawing.Size(350, 54);
			this.m_panelSecondValue.TabIndex = 1;
			// 
			// m_secondValueTextBox
			// 
			this.m_secondValueTextBox.Location = new System.Drawing.Point(5, 24);
			this.m_secondValueTextBox.Name = "m_txtSecondValue";
			this.m_secondValueTextBox.Size = new System.Drawing.Size(340, 20);
			this.m_secondValueTextBox.TabIndex = 1;
			// 
			// m_lblSecond
			// 
			this.m_lblSecond.AutoSize = true;
			this.m_lblSecond.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_lblSecond.ForeColor = System.Drawing.Color.Red;
			this.m_lblSecond.Location = new System.Drawing.Point(6, 6);
			this.m_lblSecond.Name = "m_lblSecond";
			this.m_lblSecond.TabIndex = 0;
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_cancelButton.CausesValidation = false;
			this.m_cancelButton.Location = new System.Drawing.Point(21, 136);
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
			this.m_acceptButton.Location = new System.Drawing.Point(289, 136);
			this.m_acceptButton.Name = "cmdAccept";
			this.m_acceptButton.Size = new System.Drawing.Size(75, 23);
			this.m_acceptButton.TabIndex = 2;
			this.m_acceptButton.Text = "&Accept";
			this.m_acceptButton.UseVisualStyleBackColor = true;
			this.m_acceptButton.Click += new System.EventHandler(this.cmdAccept_Click);
			// 
			// frmDoubleStringDialog
			// 
			this.AcceptButton = this.m_acceptButton;
			this.CancelButton = this.m_cancelButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 171);
			this.Controls.Add(this.m_panelFirstValue);
			this.Controls.Add(this.m_panelSecondValue);
			this.Controls.Add(this.m_cancelButton);
			this.Controls.Add(this.m_acceptButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmDoubleStringDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.m_panelFirstValue.ResumeLayout(false);
			this.m_panelFirstValue.PerformLayout();
			this.m_panelSecondValue.ResumeLayout(false);
			this.m_panelSecondValue.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion Dispose
	}
}
