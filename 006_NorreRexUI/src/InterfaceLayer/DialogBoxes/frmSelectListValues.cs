/*
 * Fills a drop-down with every list type from the core controller's list manager when the form
 * loads, and refills the checked list with that type's values each time a type is chosen.
 * ItemCheck keeps a single check when SinglePick is on, and OK turns the checked items of the
 * chosen type into BonExpression.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Controllers;
using NorreRex.Objects;
using NorreRex.UI.Objects;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    /// <summary>
    /// Picks values of one list type. BonExpression gives each picked value as a BON reference,
    /// "@LT[type].LV[value]", joined by ", "; with SinglePick only one value can be checked.
    /// </summary>
    public class frmSelectListValues : System.Windows.Forms.Form
    {
        private IContainer components;
        private ComboBox m_cbListTypes;
        private CheckedListBox m_lbValues;
        private Button cmdOk;
        private Button cmdCancel;

        public bool SinglePick { get; set; }
        public string BonExpression { get; private set; }

        public frmSelectListValues()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Types are read on load, not in the constructor, and none is preselected, so the
            // value list stays empty until the user picks a type.
            foreach (ListType listType in MobileCoreController.GetInstance().ListManager.GetListTypes().Values)
            {
                m_cbListTypes.Items.Add(new ComboBoxItem(listType.Name, listType));
            }
        }

        private void m_cbListTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first means that switching type drops every value checked under the
            // previous type.
            m_lbValues.Items.Clear();
            // The Tag holds the ListType that OnLoad stored in each drop-down item.
            ListType listType = (ListType)((ComboBoxItem)m_cbListTypes.SelectedItem).Tag;
            foreach (ListValue value in MobileCoreController.GetInstance().ListManager.GetListValuesByType(listType.Guid).Values)
            {
                // The shown text is the value converted to a string; the Tag keeps the ListValue
                // so that OK can read its BonIdentifier.
                m_lbValues.Items.Add(new ComboBoxItem(Convert.ToString(value.Value), value));
            }
        }

        private void m_lbValues_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the new state is applied, so CheckedIndices still lacks
            // e.Index; unchecking every other index leaves only the new check, and the unchecks
            // this causes carry NewValue Unchecked and are skipped.
            if (SinglePick && e.NewValue == CheckState.Checked)
            {
                foreach (int index in m_lbValues.CheckedIndices)
                {
                    if (index != e.Index)
                        m_lbValues.SetItemChecked(index, false);
                }
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // With no type chosen, BonExpression stays null but the dialog still returns OK; with
            // a type and nothing checked, it becomes an empty string.
            if (m_cbListTypes.SelectedItem != null)
            {
                ListType listType = (ListType)((ComboBoxItem)m_cbListTypes.SelectedItem).Tag;
                List<string> references = new List<string>();
                foreach (ComboBoxItem item in m_lbValues.CheckedItems)
                {
                    references.Add(string.Format("@LT[{0}].LV[{1}]", listType.BonIdentifier, ((ListValue)item.Tag).BonIdentifier));
                }
                // For example, type identifier Colour with values Red and Blue checked gives
                // "@LT[Colour].LV[Red], @LT[Colour].LV[Blue]".
                BonExpression = string.Join(", ", references);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            m_cbListTypes = new ComboBox();
            m_lbValues = new CheckedListBox();
            cmdCancel = new Button();
            cmdOk = new Button();
            SuspendLayout();

            // m_cbListTypes
            m_cbListTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbListTypes.Location = new Point(12, 12);
            m_cbListTypes.Name = "m_cbListTypes";
            m_cbListTypes.Size = new Size(320, 21);
            m_cbListTypes.TabIndex = 0;
            m_cbListTypes.SelectedIndexChanged += m_cbListTypes_SelectedIndexChanged;

            // m_lbValues
            m_lbValues.CheckOnClick = true;
            m_lbValues.Location = new Point(12, 40);
            m_lbValues.Name = "m_lbValues";
            m_lbValues.Size = new Size(320, 244);
            m_lbValues.TabIndex = 1;
            m_lbValues.ItemCheck += m_lbValues_ItemCheck;

            // cmdCancel
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(176, 292);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 3;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Location = new Point(257, 292);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 2;
            cmdOk.Text = "&OK";
            cmdOk.Click += cmdOk_Click;

            // frmSelectListValues
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            ClientSize = new Size(344, 327);
            Controls.Add(m_cbListTypes);
            Controls.Add(m_lbValues);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmSelectListValues";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select List Values";
            ResumeLayout(false);
        }
    }
}
