/*
 * Checks an entered section name in order: not empty, not used by a sibling section, not used by a
 * sibling component, and free of characters that are invalid in file names. Only when all checks
 * pass does it build Section and close with OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using NorreRex.UI.ControlLayer.Skinning;

namespace dalnoNia.InterfaceLayer
{
	/// <summary>
	/// Asks for a section's name; the name must be free among the sibling sections and components.
	/// </summary>
	public class SectionSettingsDialog : Form
	{
		/// <summary>
		/// Either sibling list may be null, and then its check is skipped.
		/// </summary>
		private List<SkinSection> m_lSiblingSections;
		private List<SkinComponent> m_lSiblingComps;
		/// <summary>
		/// Null when a new section is being created.
		/// </summary>
		private string m_strOldName;

		public SectionSettingsDialog( List<SkinSection> _lSiblingSections, List<SkinComponent> _lSiblingComps )
			: this( _lSiblingSections, _lSiblingComps, null )
		{
		}

		/// <summary>
		/// With a name the dialog renames that section, so keeping its own name is allowed.
		/// </summary>
		public SectionSettingsDialog( List<SkinSection> _lSiblingSections, List<SkinComponent> _lSiblingComps, string _strName )
		{
			InitializeComponent();

			m_lSiblingSections = _lSiblingSections;
			m_lSiblingComps = _lSiblingComps;
			m_strOldName = _strName;
			m_tbName.Text = _strName ?? "";
		}

		/// <summary>
		/// A new section carrying the entered name.
		/// </summary>
		public SkinSection Section { get; private set; }

		private void m_btnOk_Click( object sender, EventArgs e )
		{
			string strName = m_tbName.Text;
			if ( strName == "" )
			{
				MessageBox.Show( "Please give the section a name.",
					"Section Name", MessageBoxButtons.OK,
					MessageBoxIcon.Warning );

				return;
			}

			// Comparison ignores case: renaming "Header" to "HEADER" counts as the section's own
			// name and skips the section check. Sibling components are still checked.
			bool bOwnName = m_strOldName != null && m_strOldName.ToUpper() == strName.ToUpper();
			if ( m_lSiblingSections != null && !bOwnName )
			{
				foreach( SkinSection s in m_lSiblingSections )
				{
					if ( s.Name.ToUpper() == strName.ToUpper() )
					{
						MessageBox.Show( "That name is already taken by a section.",
							"Name Taken", MessageBoxButtons.OK,
							MessageBoxIcon.Warning );

						return;
					}
				}
			}

			if ( m_lSiblingComps != null )
			{
				foreach( SkinComponent c in m_lSiblingComps )
				{
					if ( c.Name.ToUpper() == strName.ToUpper() )
					{
						MessageBox.Show( "That name is already taken by a component.",
							"Name Taken", MessageBoxButtons.OK,
							MessageBoxIcon.Warning );

						return;
					}
				}
			}

			// Any single character from GetInvalidFileNameChars rejects the name.
			foreach ( char c1 in Path.GetInvalidFileNameChars() )
			{
				if ( strName.Contains( c1.ToString() ) )
				{
					MessageBox.Show( "Name contains invalid characters.",
						"Invalid Name", MessageBoxButtons.OK,
						MessageBoxIcon.Information );

					return;
				}
			}

			// A fresh section carrying only the name; it stays null unless OK succeeds.
			Section = new SkinSection();
			Section.Name = strName;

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
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblName
			// 
			this.m_lblName.Location = new System.Drawing.Point(12, 9);
			this.m_lblName.Size = new System.Drawing.Size(200, 15);
			this.m_lblName.Text = "Section name:";
			// 
			// m_tbName
			// 
			this.m_tbName.Location = new System.Drawing.Point(12, 27);
			this.m_tbName.Name = "m_tbName";
			this.m_tbName.Size = new System.Drawing.Size(213, 20);
			this.m_tbName.TabIndex = 0;
			// 
			// m_btnOk
			// 
			this.m_btnOk.Location = new System.Drawing.Point(12, 56);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.Size = new System.Drawing.Size(75, 23);
			this.m_btnOk.TabIndex = 1;
			this.m_btnOk.Text = "OK";
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.Location = new System.Drawing.Point(150, 56);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 2;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// SectionSettingsDialog
			// 
			this.AcceptButton = this.m_btnOk;
			this.ClientSize = new System.Drawing.Size(236, 89);
			this.Controls.Add(this.m_lblName);
			this.Controls.Add(this.m_tbName);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SectionSettingsDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Section Settings";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label m_lblName;
		private System.Windows.Forms.TextBox m_tbName;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancel;
	}
}
