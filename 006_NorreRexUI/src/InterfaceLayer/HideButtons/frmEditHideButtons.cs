/*
 * Copies each button of the given set into one grid row, then on OK builds a new set from the
 * rows, trimming names and splitting the skin path text. Cancel leaves HideButtons as it was set
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Objects;

namespace NorreRex.UI.InterfaceLayer.HideButtons
{
    /// <summary>
    /// Edits the buttons of a hide-button setting: one row a button, with whether it is hidden,
    /// its name, description and skin paths (comma separated). HideButtons holds the edited set
    /// once the dialog is accepted; rows without a name are dropped.
    /// </summary>
    public class frmEditHideButtons : System.Windows.Forms.Form
    {
        private IContainer components;
        private DataGridView m_grid;
        private DataGridViewCheckBoxColumn m_colHide;
        private DataGridViewTextBoxColumn m_colName;
        private DataGridViewTextBoxColumn m_colDescription;
        private DataGridViewTextBoxColumn m_colSkinPaths;
        private Panel m_panelButtons;
        private Button cmdOk;
        private Button cmdCancel;

        public HideButtonSet HideButtons { get; private set; }

        /// <param name="_hideButtons">The set to edit; null starts an empty one.</param>
        public frmEditHideButtons(HideButtonSet _hideButtons)
        {
            InitializeComponent();
            // When null is passed, HideButtons becomes a new empty set, so callers never read
            // null, even after Cancel.
            HideButtons = _hideButtons ?? new HideButtonSet();
            foreach (HideButton button in HideButtons.Buttons)
            {
                // The arguments must follow the column order that InitializeComponent adds: Hide,
                // Name, Description, Skin Paths.
                m_grid.Rows.Add(button.Hide, button.Name, button.Description, button.DisplaySkinPaths);
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Commits the cell being edited, so a value typed but not yet left is included.
            m_grid.EndEdit();
            var set = new HideButtonSet();
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                string name = Convert.ToString(row.Cells[m_colName.Index].Value);
                // Skips the grid's trailing new-entry row and any row whose name is empty or
                // whitespace.
                if (row.IsNewRow || string.IsNullOrWhiteSpace(name))
                    continue;
                // Convert.ToString turns an empty cell into "", so a missing value gives no paths;
                // for example, " a, ,b " gives ["a", "b"].
                string[] skinPaths = Convert.ToString(row.Cells[m_colSkinPaths.Index].Value)
                    .Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
                // An untouched checkbox cell can hold null, which is read as not hidden; the name
                // is trimmed, but the description is kept as typed.
                set.Buttons.Add(new HideButton(Convert.ToBoolean(row.Cells[m_colHide.Index].Value ?? false), name.Trim(),
                                               Convert.ToString(row.Cells[m_colDescription.Index].Value), skinPaths));
            }
            // A new set replaces the old one, so the set passed in is never changed.
            HideButtons = set;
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
            m_grid = new DataGridView();
            m_colHide = new DataGridViewCheckBoxColumn();
            m_colName = new DataGridViewTextBoxColumn();
            m_colDescription = new DataGridViewTextBoxColumn();
            m_colSkinPaths = new DataGridViewTextBoxColumn();
            m_panelButtons = new Panel();
            cmdCancel = new Button();
            cmdOk = new Button();
            ((ISupportInitialize)m_grid).BeginInit();
            m_panelButtons.SuspendLayout();
            SuspendLayout();

            // m_colHide
            m_colHide.HeaderText = "Hide";
            m_colHide.Name = "m_colHide";
            m_colHide.Width = 50;

            // m_colName
            m_colName.HeaderText = "Name";
            m_colName.Name = "m_colName";
            m_colName.Width = 140;

            // m_colDescription
            m_colDescription.HeaderText = "Description";
            m_colDescription.Name = "m_colDescription";
            m_colDescription.Width = 180;

            // m_colSkinPaths
            m_colSkinPaths.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_colSkinPaths.HeaderText = "Skin Paths";
            m_colSkinPaths.Name = "m_colSkinPaths";

            // m_grid
            m_grid.Columns.AddRange(new DataGridViewColumn[] { m_colHide, m_colName, m_colDescription, m_colSkinPaths });
            m_grid.Dock = DockStyle.Fill;
            m_grid.Name = "m_grid";
            m_grid.TabIndex = 0;

            // m_panelButtons
            m_panelButtons.Controls.Add(cmdCancel);
            m_panelButtons.Controls.Add(cmdOk);
            m_panelButtons.Dock = DockStyle.Bottom;
            m_panelButtons.Name = "m_panelButtons";
            m_panelButtons.Size = new Size(640, 40);
            m_panelButtons.TabIndex = 1;

            // cmdCancel
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(472, 9);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "&Cancel";

            // cmdOk
            cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdOk.Location = new Point(553, 9);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 3;
            cmdOk.Text = "&OK";
            cmdOk.Click += cmdOk_Click;

            // frmEditHideButtons
            CancelButton = cmdCancel;
            ClientSize = new Size(640, 400);
            Controls.Add(m_grid);
            Controls.Add(m_panelButtons);
            Name = "frmEditHideButtons";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Hidden Buttons";
            ((ISupportInitialize)m_grid).EndInit();
            m_panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
