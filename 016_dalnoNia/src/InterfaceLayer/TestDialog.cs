/*
 * Resolves a typed component path through SkinManager and shows the result: a picture for an
 * Image, a swatch and text for a Color, and text for anything else.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.UI.ControlLayer.Skinning;

namespace dalnoNia.InterfaceLayer
{
	/// <summary>
	/// Looks a component up by the path the apps use (e.g. PageBase\pLogin\Title) and shows the value
	/// the skin gives them.
	/// </summary>
	public class TestDialog : Form
	{
		public TestDialog()
		{
			InitializeComponent();
		}

		public SkinManager SkinManager { get; set; }

		private void m_btnTest_Click( object sender, EventArgs e )
		{
			// Clears the last result so an old picture or colour does not stay after a failed
			// lookup.
			m_pbValue.Image = null;
			m_pbValue.BackColor = SystemColors.Control;
			m_lblValue.Text = "";

			// With no SkinManager set, the path is reported as not found.
			object value = SkinManager != null ? SkinManager.LoadComponentValue( m_tbPath.Text ) : null;
			if ( value == null )
				m_lblValue.Text = "Component not found.";
			else if ( value is Image )
				m_pbValue.Image = ( Image )value;
			else if ( value is Color )
			{
				// A colour fills the picture box background and shows its text form.
				m_pbValue.BackColor = ( Color )value;
				m_lblValue.Text = value.ToString();
			}
			else
				m_lblValue.Text = value.ToString();
		}

		private void InitializeComponent()
		{
			this.m_lblPath = new System.Windows.Forms.Label();
			this.m_tbPath = new System.Windows.Forms.TextBox();
			this.m_btnTest = new System.Windows.Forms.Button();
			this.m_lblValue = new System.Windows.Forms.Label();
			this.m_pbValue = new System.Windows.Forms.PictureBox();
			this.m_btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblPath
			// 
			this.m_lblPath.Location = new System.Drawing.Point(12, 9);
			this.m_lblPath.Size = new System.Drawing.Size(300, 15);
			this.m_lblPath.Text = "Component path (Section\\Sub\\Component):";
			// 
			// m_tbPath
			// 
			this.m_tbPath.Location = new System.Drawing.Point(12, 27);
			this.m_tbPath.Name = "m_tbPath";
			this.m_tbPath.Size = new System.Drawing.Size(275, 20);
			this.m_tbPath.TabIndex = 0;
			// 
			// m_btnTest
			// 
			this.m_btnTest.Location = new System.Drawing.Point(293, 25);
			this.m_btnTest.Name = "m_btnTest";
			this.m_btnTest.Size = new System.Drawing.Size(75, 23);
			this.m_btnTest.TabIndex = 1;
			this.m_btnTest.Text = "Test";
			this.m_btnTest.Click += new System.EventHandler(this.m_btnTest_Click);
			// 
			// m_lblValue
			// 
			this.m_lblValue.Location = new System.Drawing.Point(12, 56);
			this.m_lblValue.Name = "m_lblValue";
			this.m_lblValue.Size = new System.Drawing.Size(356, 40);
			// 
			// m_pbValue
			// 
			this.m_pbValue.Location = new System.Drawing.Point(12, 100);
			this.m_pbValue.Name = "m_pbValue";
			this.m_pbValue.Size = new System.Drawing.Size(200, 200);
			this.m_pbValue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			// 
			// m_btnClose
			// 
			this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnClose.Location = new System.Drawing.Point(293, 277);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Size = new System.Drawing.Size(75, 23);
			this.m_btnClose.TabIndex = 2;
			this.m_btnClose.Text = "Close";
			// 
			// TestDialog
			// 
			this.AcceptButton = this.m_btnTest;
			this.CancelButton = this.m_btnClose;
			this.ClientSize = new System.Drawing.Size(380, 310);
			this.Controls.Add(this.m_lblPath);
			this.Controls.Add(this.m_tbPath);
			this.Controls.Add(this.m_btnTest);
			this.Controls.Add(this.m_lblValue);
			this.Controls.Add(this.m_pbValue);
			this.Controls.Add(this.m_btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "TestDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Test Component";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label m_lblPath;
		private System.Windows.Forms.TextBox m_tbPath;
		private System.Windows.Forms.Button m_btnTest;
		private System.Windows.Forms.Label m_lblValue;
		private System.Windows.Forms.PictureBox m_pbValue;
		private System.Windows.Forms.Button m_btnClose;
	}
}
