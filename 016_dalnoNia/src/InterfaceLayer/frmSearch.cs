/*
 * Find-and-replace dialog over nodes of the main form; the search itself runs in
 * Form1.FindNextSearch. Each search passes the last match as the start point, or null for a first
 * search. m_foundNode holds the current match, m_bFind says whether the next search should
 * restart, and m_iCounter counts replacements. Closing hides and resets the form instead of
 * closing it, so one instance is reused.
 */
using System;
using System.Windows.Forms;
using Resco.Controls.AdvancedTree;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.Skinning;

namespace dalnoNia.InterfaceLayer
{
	public partial class frmSearch : Form
	{
		private string m_findText = "";
		/// <summary>
		/// Key used to read a node's value.
		/// </summary>
		private const string VALUE = "VALUE";

		#region Private Member Variables
		private Form1 mainForm;
		private bool m_bFind;
		private bool m_bNoResult;
		private int m_iCounter;
		private Node m_foundNode;
		#endregion

		#region Constructors
		public frmSearch( Form1 _mainForm )
		{
			InitializeComponent();
			mainForm = _mainForm;
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Called before every search, so edits to the text box since the last search are picked
		/// up.
		/// </summary>
		private void Find()
		{
			m_findText = m_tbFind.Text;
		}

		#endregion

		#region Event Handling
		private void m_cmdFind_Click( object sender, EventArgs e )
		{
			FindFirstNode();

			if( !m_ckbReplace.Checked ) return;

			// Replace All keeps looping until no further node is found; Replace One stops after
			// the first pass.
			while( m_foundNode != null )
			{
				Find();
				if( m_foundNode[VALUE] is String )
				{
					String sText = ( String )m_foundNode[VALUE];

					String sReplace = m_tbReplaceWith.Text;

					// The match is found case-insensitively, but the slice is taken from the
					// original text, so its casing drives smart replace.
					String sFinding = sText.Substring( sText.ToLower().IndexOf( m_findText.ToLower() ), m_findText.Length );
					String sReplaceWith;

					// Replacing "cat" with "dog" gives "DOG" for "CAT" and "dog" for "cat". For
					// "Cat", neither all-caps nor all-lower matches, but the first letter is
					// upper-case, so the result is "D" + "og" = "Dog".
					if( m_ckbSmartReplace.Checked )
					{
						if( sFinding == sFinding.ToUpper() )
							sReplaceWith = sReplace.ToUpper();
						else if( sFinding == sFinding.ToLower() )
							sReplaceWith = sReplace.ToLower();
						else if( sReplace.Length > 0 && sFinding.Substring( 0, 1 ) == sFinding.Substring( 0, 1 ).ToUpper() )
							sReplaceWith = sReplace.Substring( 0, 1 ).ToUpper() + sReplace.Substring( 1 );
						else
							sReplaceWith = sReplace;
					}
					else
						sReplaceWith = sReplace;

					// For "Big Cat" and find text "cat": n = 4 and length 3, so the result is "Big
					// " + replacement + "". Only the first occurrence in each node is replaced.
					int n = sText.ToLower().IndexOf( m_findText.ToLower() );
					int lenString = m_findText.Length;
					sText = sText.Substring( 0, n ) + sReplaceWith + sText.Substring( n + m_findText.Length );

					mainForm.ReplaceText( m_foundNode, sText );
					sText = String.Empty;
					m_iCounter += 1;
				}

				m_lblCounted.Text = m_iCounter.ToString();
				FindNextNode();

				if ( m_radReplaceOne.Checked )
					break;
			}
		}

		private void m_cmdFindNext_Click( object sender, EventArgs e )
		{
			if( m_bFind )
			{
				FindFirstNode();
			}
			else
			{
				FindNextNode();
			}
		}

		/// <summary>
		/// Any edit to the find text restarts the search at the beginning and zeroes the replace
		/// count.
		/// </summary>
		private void m_tbFind_TextChanged( object sender, EventArgs e )
		{
			m_bFind = true;
			m_foundNode = null;
			m_iCounter = 0;
			m_lblCounted.Text = m_iCounter.ToString();
		}

		private void m_cmdCancel_Click( object sender, EventArgs e )
		{
			this.Close();
		}

		#endregion

		#region Additional Private Methods

		/// <summary>
		/// After a miss, m_bFind is set, so the next Find Next or F3 starts over instead of
		/// continuing from null.
		/// </summary>
		private void SetEnabled()
		{
			if( m_foundNode != null )
			{
				m_bFind = false;
				m_tbSearchResult.Text = "";
			}
			else
			{
				m_bFind = true;
				m_tbSearchResult.Text = "No results found.";
			}
		}
		#endregion

		#region ProcessKeys
		/// <summary>
		/// F3 does the same as the Find Next button.
		/// </summary>
		protected override bool ProcessDialogKey( Keys keyData )
		{
			switch( keyData )
			{
				case Keys.F3:
					if( m_bFind )
					{
						FindFirstNode();
					}
					else
					{
						FindNextNode();
					}
					return true;
			}
			return base.ProcessDialogKey( keyData );
		}
		#endregion

		#region m_ckbReplace down to end region
		private void frmSearch_FormClosing( object sender, FormClosingEventArgs e )
		{
			// Cancelling the close and hiding keeps the form instance alive for the next time it
			// is shown.
			e.Cancel = true;
			m_tbFind.Text = "";
			m_tbReplaceWith.Text = "";
			m_iCounter = 0;
			m_lblCounted.Text = m_iCounter.ToString();
			m_radReplaceOne.Checked = true;
			m_ckbReplace.Checked = false;
			m_ckbCaseSensitive.Checked = false;
			this.Hide();
		}

		/// <summary>
		/// Switches the Find button between find and replace captions and enables the replace
		/// controls only while replacing.
		/// </summary>
		private void m_ckbReplace_CheckedChanged( object sender, EventArgs e )
		{
			if( m_ckbReplace.Checked )
			{
				m_tbReplaceWith.Enabled = true;
				m_lblReplaceWith.Enabled = true;
				m_radReplaceAll.Enabled = true;
				m_radReplaceOne.Enabled = true;
				m_lblReplaced.Enabled = true;
				m_lblCounted.Enabled = true;

				if( m_radReplaceAll.Checked )
					m_cmdFind.Text = "Replace All";
				else
					m_cmdFind.Text = "Replace";
			}
			else
			{
				m_cmdFind.Text = "&Find";
				m_tbReplaceWith.Enabled = false;
				m_lblReplaceWith.Enabled = false;
				m_radReplaceAll.Enabled = false;
				m_radReplaceOne.Enabled = false;
				m_ckbCaseSensitive.Enabled = true;
				m_lblReplaced.Enabled = false;
				m_lblCounted.Enabled = false;
			}
		}

		private void m_radReplaceAll_CheckedChanged( object sender, EventArgs e )
		{
			if( m_radReplaceAll.Checked )
				m_cmdFind.Text = "Replace All";
			else
				m_cmdFind.Text = "Replace";
		}

		private void FindFirstNode()
		{
			Find();
			// An empty find text leaves m_foundNode and m_bFind unchanged.
			if( m_findText != "" )
			{
				m_foundNode = mainForm.FindNextSearch( m_findText, null, m_ckbCaseSensitive.Checked, m_ckbReplace.Checked );
				SetEnabled();
			}
		}

		private void FindNextNode()
		{
			Find();
			if( m_findText != "" )
			{
				m_foundNode = mainForm.FindNextSearch( m_findText, m_foundNode, m_ckbCaseSensitive.Checked, m_ckbReplace.Checked );
				SetEnabled();
			}
		}

		#endregion
    }
}
