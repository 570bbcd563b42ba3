/*
 * Modal dialog for creating a new skin component. On Load it fills the hosted ComponentDetails
 * editor with a fresh SkinComponent. OK accepts only after the edited name passes checks: it must
 * not be empty, must not match any sibling section or component name ignoring case, and must not
 * contain characters that are invalid in file names. After the dialog closes, callers read the
 * result through the three getters, which forward to the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using NorreRex.UI.ControlLayer.Skinning;

namespace dalnoNia.InterfaceLayer
{
    public partial class ComponentSettingsDialog : Form
    {
        /// <summary>
        /// Names already used beside the new component; either list may be null, and then its
        /// duplicate check is skipped.
        /// </summary>
        private List<SkinSection> m_lSiblingSections;
        private List<SkinComponent> m_lSiblingComps;

        public ComponentSettingsDialog( List<SkinSection> _lSiblingSections, List<SkinComponent> _lSiblingComps )
        {
            InitializeComponent();

            m_lSiblingComps = _lSiblingComps;
            m_lSiblingSections = _lSiblingSections;
        }

        /// <summary>
        /// Leaves both sibling lists null, so only the empty-name and invalid-character checks
        /// apply.
        /// </summary>
        private ComponentSettingsDialog()
        {
            InitializeComponent();
        }

        private void m_btnOk_Click( object sender, EventArgs e )
        {
            SkinComponent c = GetComponent();
            // Each failed check shows a warning and returns without setting DialogResult, so the
            // dialog stays open for correction.
            if ( c.Name == "" )
            {
                MessageBox.Show( "Please give the component a name.",
					"Component Name", MessageBoxButtons.OK,
					MessageBoxIcon.Warning );

                return;
            }

			if ( m_lSiblingSections != null )
			{
				foreach( SkinSection s in m_lSiblingSections )
				{
					// Both names are upper-cased before comparing, so "Header" and "HEADER" count
					// as the same name.
					if ( s.Name.ToUpper() == c.Name.ToUpper() )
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
				foreach( SkinComponent uiC in m_lSiblingComps )
				{
					if ( uiC.Name.ToUpper() == c.Name.ToUpper() )
					{
						MessageBox.Show( "That name is already taken by a component.",
							"Name Taken", MessageBoxButtons.OK,
							MessageBoxIcon.Warning );

						return;
					}
				}
			}

			// Rejects the name if it contains any character that Path.GetInvalidFileNameChars
			// reports, such as a path separator.
			char[] invChars = Path.GetInvalidFileNameChars();
			foreach ( char c1 in invChars )
			{
				if ( c.Name.Contains( c1.ToString() ) )
				{
                    MessageBox.Show( "Name contains invalid characters.",
                        "Invalid Name", MessageBoxButtons.OK,
						MessageBoxIcon.Information );

					return;						
				}
			}

            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click( object sender, EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            // Cancel disposes the preview image because no caller will collect it; OK leaves it
            // alive for GetComponentPreviewValue.
            object prevValue = m_ndDetails.GetComponentPreviewValue();
            if ( prevValue != null && prevValue is Image )
                (( Image )prevValue).Dispose();

            Close();
        }

        private void ComponentSettingsDialog_Load( object sender, EventArgs e )
        {
            // Starts the editor from a new, empty component, with null as the second argument.
            m_ndDetails.SetComponent( new SkinComponent(), null );
        }

        public SkinComponent GetComponent()
        {
            return m_ndDetails.GetComponent();
        }

        public object GetComponentPreviewValue()
        {
            return m_ndDetails.GetComponentPreviewValue();
        }

        public object GetComponentRealValue()
        {
            return m_ndDetails.GetComponentRealValue();
        }
    }
}
