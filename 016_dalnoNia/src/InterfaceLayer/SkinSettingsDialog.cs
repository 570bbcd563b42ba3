/*
 * Collects a skin name and an import-from-folder choice, and closes with OK only when the name
 * holds more than whitespace.
 */
using System;
using System.Windows.Forms;

namespace dalnoNia.InterfaceLayer
{
	/// <summary>
	/// Asks for a skin's name, and whether the new skin is imported from a folder of skin files.
	/// </summary>
	public class SkinSettingsDialog : Form
	{
		public SkinSettingsDialog( bool _bImport )
		{
			InitializeComponent();

			// The caller presets the checkbox; the user may still change it.
			m_ckbFromFileSystem.Checked = _bImport;
		}

		public string SkinName
		{
			// Returns the text untrimmed, even though validation trims it.
			get { return m_tbName.Text; }
		}

		public bool SkinFromFileSystem
		{
			get { return m_ckbFromFileSystem.Checked; }
		}

		private void m_btnOk_Click( object sender, EventArgs e )
		{
			// Trimming rejects a name made only of spaces.
			if ( m_tbName.Text.Trim() == "" )
			{
				MessageBox.Show( "Please give the skin a name.",
					"Skin Name", MessageBoxButtons.OK,
					MessageBoxIcon.Warning );

				return;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		private void m_btnCancel_Click( object sender, EventArgs e )
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void InitializeComponent()
		{
			this.m_lblName = new System.Windows.Forms.Label();
			this.m_tbName = new System.Windows.Forms.TextBox();
			this.m_ckbFromFileSystem = new System.Windows.Forms.CheckBox();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblName
			// 
			this.m_lblName.Location = new System.Drawing.Point(12, 9);
			this.m_lblName.Size = new System.Drawing.Size(200, 15);
			this.m_lblName.Text = "Skin name:";
			// 
			// m_tbName
			// 
			this.m_tbName.Location = new System.Drawing.Point(12, 27);
			this.m_tbName.Name = "m_tbName";
			this.m_tbName.Size = new System.Drawing.Size(213, 20);
			this.m_tbName.TabIndex = 0;
			// 
			// m_ckbFromFileSystem
			// 
			this.m_ckbFromFileSystem.Location = new System.Drawing.Point(12, 53);
			this.m_ckbFromFileSystem.Name = "m_ckbFromFileSystem";
			this.m_ckbFromFileSystem.Size = new System.Drawing.Size(213, 20);
			this.m_ckbFromFileSystem.TabIndex = 1;
			this.m_ckbFromFileSystem.Text = "Import from a folder";
			// 
			// m_btnOk
			// 
			this.m_btnOk.Location = new System.Drawing.Point(12, 82);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.TabIndex = 2;
			this.m_btnOk.Text = "OK";
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Location = new System.Drawing.Point(150, 82);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 3;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// SkinSettingsDialog
			// 
			this.AcceptButton = this.m_btnOk;
			this.ClientSize = new System.Drawing.Size(236, 115);
			this.Controls.Add(this.m_lblName);
			this.Controls.Add(this.m_tbName);
			this.Controls.Add(this.m_ckbFromFileSystem);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SkinSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Skin Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label m_lblName;
		private System.Windows.Forms.TextBox m_tbName;
		private System.Windows.Forms.CheckBox m_ckbFromFileSystem;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
	}
}
