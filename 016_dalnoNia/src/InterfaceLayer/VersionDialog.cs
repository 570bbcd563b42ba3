/*
 * A modal dialog that loads a version string into a text box and returns the edited text through
 * NewVersion. OK and Cancel set DialogResult, and Enter and Esc trigger them through AcceptButton
 * and CancelButton.
 */
using System;
using System.Windows.Forms;

namespace dalnoNia.InterfaceLayer
{
	/// <summary>
	/// Shows the app version a skin is made for and takes a new one (a trailing * matches any
	/// build, see SkinManager.LoadSkinNoVersion).
	/// </summary>
	public class VersionDialog : Form
	{
		public VersionDialog( string _strVersion )
		{
			InitializeComponent();

			// A null version is shown as an empty box.
			m_tbVersion.Text = _strVersion ?? "";
		}

		public string NewVersion
		{
			get { return m_tbVersion.Text; }
		}

		private void InitializeComponent()
		{
			this.m_lblVersion = new System.Windows.Forms.Label();
			this.m_tbVersion = new System.Windows.Forms.TextBox();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblVersion
			// 
			this.m_lblVersion.Location = new System.Drawing.Point(12, 9);
			this.m_lblVersion.Size = new System.Drawing.Size(200, 15);
			this.m_lblVersion.Text = "App version:";
			// 
			// m_tbVersion
			// 
			this.m_tbVersion.Location = new System.Drawing.Point(12, 27);
			this.m_tbVersion.Name = "m_tbVersion";
			this.m_tbVersion.Size = new System.Drawing.Size(213, 20);
			this.m_tbVersion.TabIndex = 0;
			// 
			// m_btnOk
			// 
			this.m_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOk.Location = new System.Drawing.Point(12, 56);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.TabIndex = 1;
			this.m_btnOk.Text = "OK";
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(150, 56);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 2;
			this.m_btnCancel.Text = "Cancel";
			// 
			// VersionDialog
			// 
			this.AcceptButton = this.m_btnOk;
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(236, 89);
			this.Controls.Add(this.m_lblVersion);
			this.Controls.Add(this.m_tbVersion);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "VersionDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Version";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label m_lblVersion;
		private System.Windows.Forms.TextBox m_tbVersion;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
	}
}
