/*
 * A modal picker for a fixed set of named identifiers with default values. Each subclass supplies
 * the set through CommonIdentifiers, OnLoad lists it in a checked list box, and Add copies every
 * checked name and default value into Identifiers. Cancel leaves Identifiers as it was, which is
 * empty if the dialog was never accepted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes.CommonIdentifiers
{
    /// <summary>
    /// Offers the identifiers the product reads from one kind of object, each with its default
    /// value. Identifiers holds the checked ones once the dialog is accepted.
    /// </summary>
    public abstract class AbstractCommonIdentifiersDialog : System.Windows.Forms.Form
    {
        private IContainer components;
        private Label lblHelp;
        private CheckedListBox m_lbIdentifiers;
        private Button cmdOk;
        private Button cmdCancel;

        /// <summary>
        /// Created in the constructor and cleared on each accept, so it holds only the last
        /// accepted selection.
        /// </summary>
        public Dictionary<string, string> Identifiers { get; private set; }

        /// <summary>
        /// The identifier names with their default values, in the order shown.
        /// </summary>
        protected abstract IEnumerable<KeyValuePair<string, string>> CommonIdentifiers { get; }

        protected AbstractCommonIdentifiersDialog()
        {
            InitializeComponent();
            Identifiers = new Dictionary<string, string>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The subclass enumeration runs once per load, and each load appends its items to the
            // list.
            foreach (KeyValuePair<string, string> identifier in CommonIdentifiers)
            {
                m_lbIdentifiers.Items.Add(new IdentifierItem(identifier));
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The indexer is used instead of Add, so a repeated name overwrites the earlier value
            // rather than throwing.
            Identifiers.Clear();
            foreach (IdentifierItem item in m_lbIdentifiers.CheckedItems)
            {
                Identifiers[item.Identifier.Key] = item.Identifier.Value;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private class IdentifierItem
        {
            public readonly KeyValuePair<string, string> Identifier;

            public IdentifierItem(KeyValuePair<string, string> _identifier)
            {
                Identifier = _identifier;
            }

            public override string ToString()
            {
                // An empty value shows the name alone; otherwise the line reads "name = value"
                // with CRLF shown as a space, for example "A\r\nB" is displayed as "name = A B".
                // The stored value itself is unchanged.
                return string.IsNullOrEmpty(Identifier.Value) ? Identifier.Key : Identifier.Key + " = " + Identifier.Value.Replace("\r\n", " ");
            }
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
            lblHelp = new Label();
            m_lbIdentifiers = new CheckedListBox();
            cmdCancel = new Button();
            cmdOk = new Button();
            SuspendLayout();

            // lblHelp
            lblHelp.Location = new Point(12, 9);
            lblHelp.Name = "lblHelp";
            lblHelp.Size = new Size(420, 20);
            lblHelp.TabIndex = 0;
            lblHelp.Text = "Check the identifiers to add.";

            // m_lbIdentifiers
            m_lbIdentifiers.CheckOnClick = true;
            m_lbIdentifiers.HorizontalScrollbar = true;
            m_lbIdentifiers.Location = new Point(12, 32);
            m_lbIdentifiers.Name = "m_lbIdentifiers";
            m_lbIdentifiers.Size = new Size(420, 244);
            m_lbIdentifiers.TabIndex = 1;

            // cmdCancel
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(276, 284);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 3;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Location = new Point(357, 284);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 2;
            cmdOk.Text = "&Add";
            cmdOk.Click += cmdOk_Click;

            // AbstractCommonIdentifiersDialog
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            ClientSize = new Size(444, 319);
            Controls.Add(lblHelp);
            Controls.Add(m_lbIdentifiers);
            Controls.Add(cmdCancel);
            Controls.Add(cmdOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "AbstractCommonIdentifiersDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Common Identifiers";
            ResumeLayout(false);
        }
    }
}
