/*
 * A dialog that loads two skin files, walks their trees of sections and components in parallel,
 * and lists each part of skin A beside the part of skin B whose name matches case-insensitively.
 * The Compare click first checks that both paths exist, then loads each file through its own
 * SkinManager, builds the list and binds it to the grid. Both managers are disposed in the finally
 * block. The two recursive overloads share m_differences and its label, raising the count for each
 * part of A that has no match. The row style handler then shades those same rows.
 */
using dalnoNia.Objects;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Skinning;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace dalnoNia.InterfaceLayer
{
	public partial class CompareDialog : Form
	{
		/// <summary>
		/// Counts the unmatched parts of A in the current comparison; both recursive overloads only
		/// ever increment it.
		/// </summary>
		private int m_differences;
		
		public CompareDialog()
		{
			InitializeComponent();
		}
		
		private void m_beSkinB_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (m_ofdSkinB.ShowDialog(this) == DialogResult.OK)
			{
				m_beSkinB.Text = m_ofdSkinB.FileName;
			}
		}
	
		private void m_beSkinA_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (m_ofdSkinA.ShowDialog(this) == DialogResult.OK)
			{
				m_beSkinA.Text = m_ofdSkinA.FileName;
			}
		}
	
		private void m_btnCompare_Click(object sender, EventArgs e)
		{
			if (!System.IO.File.Exists(m_beSkinA.Text) || !System.IO.File.Exists(m_beSkinB.Text))
			{
				MessageBox.Show(this, "Please enter 2 valid paths.", "Paths Required", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			
			// Reset here because each Compare rebuilds the whole list and the walk never lowers
			// the count.
			m_differences = 0;
			m_lblDifferences.Text = m_differences.ToString();
			Cursor.Current = Cursors.WaitCursor;

			SkinManager manager = null;
			SkinManager manager2 = null;
			try
			{
				manager = new SkinManager();
				manager.LoadSkin(m_beSkinA.Text, false);
				
				manager2 = new SkinManager();
				manager2.LoadSkin(m_beSkinB.Text, false);
				
				List<CompareItem> comparison = GenerateComparison(manager.Skin, manager2.Skin);
				
				m_gcComparison.DataSource = comparison;
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
				MessageBox.Show(this, "Unable to generate comparison.", "Comparison Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				
				// Either manager can still be null if its constructor threw before the assignment.
				if (manager != null)
				{
					manager.Dispose();
				}
				
				if (manager2 != null)
				{
					manager2.Dispose();
				}
			}
		}
		
		private List<CompareItem> GenerateComparison(Skin _a, Skin _b)
		{
			List<CompareItem> items = new List<CompareItem>();
			
			// The first row holds the two skin names. It is never counted, and the RowStyle
			// handler skips row handle 0, so differing names are not shaded.
			CompareItem first = new CompareItem();
			first.SkinPartA = _a.Name;
			first.SkinPartB = _b.Name;
			items.Add(first);
			
			// The root path is one backslash, so a top-level section "Main" becomes two
			// backslashes then "Main", and its subsection "Sub" becomes that path, a backslash and
			// "Sub".
			GenerateComparison(_a.Sections, _b.Sections, "\\", ref items);
			
			return items;
		}
		
		private void GenerateComparison(List<SkinSection> _sectionsA, List<SkinSection> _sectionsB, string _currentPath, ref List<CompareItem> _items)
		{
		    foreach (SkinSection sectionA in _sectionsA)
		    {
		       // These stay null when B has no matching section, so every child of an unmatched
		       // section is listed with an empty B cell and counted.
		       List<SkinSection> b_subSections = null;
		       List<SkinComponent> b_components = null;
		       
		       CompareItem item = new CompareItem();
		       item.SkinPartA = _currentPath + "\\" + sectionA.Name;
		        
		       if (_sectionsB != null)
		       {
		       		foreach (SkinSection sectionB in _sectionsB)
		       		{
		       			if (sectionB.Name.Equals(sectionA.Name, StringComparison.InvariantCultureIgnoreCase))
		       			{
		       				item.SkinPartB = _currentPath + "\\" + sectionB.Name;
		       				
		       				b_subSections = sectionB.Sections;
		       				b_components = sectionB.Components;
		       				
		       				break;
		       			}
		       		}
		       }
		       
		       // SkinPartB is null when nothing matched, and Equals(null) is false. A match is
		       // built from the same path and an equal name, so only unmatched parts are counted.
		       if (!item.SkinPartA.Equals(item.SkinPartB, StringComparison.InvariantCultureIgnoreCase))
		       {
		       		m_differences++;
		       		m_lblDifferences.Text = m_differences.ToString();
		       }
		       
		       _items.Add(item);
		       
		       // Components get the parent's path rather than item.SkinPartA, so a component's
		       // path leaves out its own section's name, while subsections get the full path.
		       GenerateComparison(sectionA.Components, b_components, _currentPath, ref _items);
		       GenerateComparison(sectionA.Sections, b_subSections, item.SkinPartA, ref _items);
		   }
		}
		
		private void GenerateComparison(List<SkinComponent> _componentsA, List<SkinComponent> _componentsB, string _currentPath, ref List<CompareItem> _items)
		{
		   foreach (SkinComponent componentA in _componentsA)
		   {
		      CompareItem item = new CompareItem();
		      item.SkinPartA = _currentPath + "\\" + componentA.Name;
		      
		      if (_componentsB != null)
		      {
		      		foreach (SkinComponent componentB in _componentsB)
		      		{
		      			if (componentB.Name.Equals(componentA.Name, StringComparison.InvariantCultureIgnoreCase))
		      			{
		      				item.SkinPartB = _currentPath + "\\" + componentB.Name;
		      				
		      				break;
		      			}
		      		}
		      }
		      
		      if (!item.SkinPartA.Equals(item.SkinPartB, StringComparison.InvariantCultureIgnoreCase))
		      {
		      		m_differences++;
		      		m_lblDifferences.Text = m_differences.ToString();
		      }
		      
		      _items.Add(item);
		   }
		}
		
		private void m_gvComparison_RowStyle(object sender, RowStyleEventArgs e)
		{
			// Handle 0 is the skin-name row added first by GenerateComparison.
			if (e.RowHandle > 0)
			{
				string a = m_gvComparison.GetRowCellDisplayText(e.RowHandle, m_gvComparison.Columns[0]);
				string b = m_gvComparison.GetRowCellDisplayText(e.RowHandle, m_gvComparison.Columns[1]);
				
				// This compares the shown text, so an empty B cell from a missing match also
				// differs and gets shaded.
				if (!a.Equals(b, StringComparison.InvariantCultureIgnoreCase))
				{
					e.Appearance.BackColor = System.Drawing.Color.Salmon;
				}
			}
		}
	}
}
