/*
 * Loads two chosen skin files one after the other and exports each into one "Merge" folder under
 * the application's startup folder. The folder is emptied first, and Path reports it once both
 * exports finish.
 */
using System;
using System.IO;
using System.Windows.Forms;

using NorreRex.UI.ControlLayer.Skinning;

namespace dalnoNia.InterfaceLayer
{
	/// <summary>
	/// Merges two skins into one folder beside the application: skin A is exported first and skin
	/// B over it, so B's parts win where both have them. Form1 imports the folder as a new skin.
	/// </summary>
	public class MergeSkinsDialog : Form
	{
		public MergeSkinsDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The folder holding the merged skin.
		/// </summary>
		public string Path { get; private set; }

		private void m_btnSkinA_Click( object sender, EventArgs e )
		{
			if ( m_dlgOpenFile.ShowDialog( this ) == DialogResult.OK )
				m_tbSkinA.Text = m_dlgOpenFile.FileName;
		}

		private void m_btnSkinB_Click( object sender, EventArgs e )
		{
			if ( m_dlgOpenFile.ShowDialog( this ) == DialogResult.OK )
				m_tbSkinB.Text = m_dlgOpenFile.FileName;
		}

		private void m_btnOk_Click( object sender, EventArgs e )
		{
			// Both boxes must name existing files before anything is deleted or written.
			if ( !File.Exists( m_tbSkinA.Text ) || !File.Exists( m_tbSkinB.Text ) )
			{
				MessageBox.Show( this, "Please enter 2 valid paths.", "Paths Required",
					MessageBoxButtons.OK, MessageBoxIcon.Error );

				return;
			}

			// The folder and its contents are removed first, so files from an earlier merge cannot
			// mix into this one.
			string strFolder = System.IO.Path.Combine( Application.StartupPath, "Merge" );
			if ( Directory.Exists( strFolder ) )
				Directory.Delete( strFolder, true );

			Cursor.Current = Cursors.WaitCursor;
			// The order is the point: A is exported first, then B into the same folder.
			foreach ( string strSkin in new string[] { m_tbSkinA.Text, m_tbSkinB.Text } )
			{
				// Each skin gets its own manager, which is disposed once its export is done.
				SkinManager manager = new SkinManager();
				manager.LoadSkin( strSkin, false, true );
				SkinFileSystemReflector.ExportToFileSystem( manager, strFolder, true );
				manager.Dispose();
			}
			Cursor.Current = Cursors.Default;

			// Set only after a finished merge; after Cancel it stays null.
			Path = strFolder;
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
			this.m_lblSkinA = new System.Windows.Forms.Label();
			this.m_tbSkinA = new System.Windows.Forms.TextBox();
			this.m_btnSkinA = new System.Windows.Forms.Button();
			this.m_lblSkinB = new System.Windows.Forms.Label();
			this.m_tbSkinB = new System.Windows.Forms.TextBox();
			this.m_btnSkinB = new System.Windows.Forms.Button();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// m_lblSkinA
			// 
			this.m_lblSkinA.Location = new System.Drawing.Point(12, 9);
			this.m_lblSkinA.Size = new System.Drawing.Size(300, 15);
			this.m_lblSkinA.Text = "Skin A (base):";
			// 
			// m_tbSkinA
			// 
			this.m_tbSkinA.Location = new System.Drawing.Point(12, 27);
			this.m_tbSkinA.Name = "m_tbSkinA";
			this.m_tbSkinA.Size = new System.Drawing.Size(320, 20);
			// 
			// m_btnSkinA
			// 
			this.m_btnSkinA.Location = new System.Drawing.Point(338, 25);
			this.m_btnSkinA.Name = "m_btnSkinA";
			this.m_btnSkinA.Size = new System.Drawing.Size(30, 23);
			this.m_btnSkinA.Text = "...";
			this.m_btnSkinA.Click += new System.EventHandler(this.m_btnSkinA_Click);
			// 
			// m_lblSkinB
			// 
			this.m_lblSkinB.Location = new System.Drawing.Point(12, 53);
			this.m_lblSkinB.Size = new System.Drawing.Size(300, 15);
			this.m_lblSkinB.Text = "Skin B (merged over A):";
			// 
			// m_tbSkinB
			// 
			this.m_tbSkinB.Location = new System.Drawing.Point(12, 71);
			this.m_tbSkinB.Name = "m_tbSkinB";
			this.m_tbSkinB.Size = new System.Drawing.Size(320, 20);
			// 
			// m_btnSkinB
			// 
			this.m_btnSkinB.Location = new System.Drawing.Point(338, 69);
			this.m_btnSkinB.Name = "m_btnSkinB";
			this.m_btnSkinB.Size = new System.Drawing.Size(30, 23);
			this.m_btnSkinB.Text = "...";
			this.m_btnSkinB.Click += new System.EventHandler(this.m_btnSkinB_Click);
			// 
			// m_btnOk
			// 
			this.m_btnOk.Location = new System.Drawing.Point(12, 102);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.Text = "Merge";
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Location = new System.Drawing.Point(293, 102);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// m_dlgOpenFile
			// 
			this.m_dlgOpenFile.Filter = "Skin File|*";
			this.m_dlgOpenFile.Title = "Open Skin";
			// 
			// MergeSkinsDialog
			// 
			this.ClientSize = new System.Drawing.Size(380, 135);
			this.Controls.Add(this.m_lblSkinA);
			this.Controls.Add(this.m_tbSkinA);
			this.Controls.Add(this.m_btnSkinA);
			this.Controls.Add(this.m_lblSkinB);
			this.Controls.Add(this.m_tbSkinB);
			this.Controls.Add(this.m_btnSkinB);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "MergeSkinsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Merge Skins";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label m_lblSkinA;
		private System.Windows.Forms.TextBox m_tbSkinA;
		private System.Windows.Forms.Button m_btnSkinA;
		private System.Windows.Forms.Label m_lblSkinB;
		private System.Windows.Forms.TextBox m_tbSkinB;
		private System.Windows.Forms.Button m_btnSkinB;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
		private System.Windows.Forms.OpenFileDialog m_dlgOpenFile;
	}
}
