/*
 * Base for query-editing dialogs, holding the query being edited, either passed in or newly
 * created, which subclasses fill through BuildQuery before saving or executing. Save shows a save
 * dialog for that query and records SaveQuery in Result on OK. Execute fills an empty name,
 * records ExecuteQuery and closes with OK. HandleClosing prompts to save when the dirty flag is
 * set and the form is not executing. The flag is static, so every instance of this class and its
 * subclasses reads and clears the same value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Objects;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    public class frmAbstractQuery : frmAbstractForm
    {

        public CreateQueryDialogResult Result { get; set; }
        protected NorreRex.Objects.Query m_currentQuery;
        protected static bool m_bIsDirty = false;
        private System.ComponentModel.IContainer components = null;

        public bool CheckAgainstExistingQueries { get; set; }

        public NorreRex.Objects.Query Query
        {
            get { return m_currentQuery; }
        }

        public static bool IsDirtyQuery
        {
            get { return m_bIsDirty; }
        }

        /// <summary>
        /// Passing true makes any call to this constructor from code a compile error, leaving it
        /// reachable only by reflection, as the designer uses.
        /// </summary>
        [Obsolete("Designer only", true)]
        private frmAbstractQuery()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null argument yields a new empty Query, so m_currentQuery is never null after
        /// construction.
        /// </summary>
        public frmAbstractQuery(NorreRex.Objects.Query _query = null)
        {
            InitializeComponent();
            CheckAgainstExistingQueries = true;
            if (_query != null)
            {
                m_currentQuery = _query;
            }
            else
            {
                m_currentQuery = new NorreRex.Objects.Query();
            }


        }

        /// <summary>
        /// Default to return null.
        /// </summary>
        protected virtual NorreRex.Objects.Query BuildQuery()
        {
            return null;
        }

        protected virtual void Save()
        {
            // The returned query is discarded; only changes BuildQuery makes to m_currentQuery
            // reach the save dialog.
            BuildQuery();
            frmSaveQuery save = new frmSaveQuery(m_currentQuery)
            {
                CheckExisting = CheckAgainstExistingQueries
            };

            DialogResult saveResult = save.ShowDialog();

            if (saveResult == DialogResult.OK)
            {
                Result = CreateQueryDialogResult.SaveQuery;
                // Here the flag is cleared only on OK, but HandleClosing clears it after either
                // answer, even if this dialog was cancelled.
                m_bIsDirty = false;
            }

        }

        protected virtual void Execute()
        {
            BuildQuery();

            if (string.IsNullOrEmpty(m_currentQuery.Name))
            {
                m_currentQuery.Name = "Unnamed Query";
            }
            Result = CreateQueryDialogResult.ExecuteQuery;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected virtual void Cancel()
        {

            Result = CreateQueryDialogResult.Cancel;
        }

        protected virtual void HandleClosing()
        {
            // Execute sets Result before closing, so a form closed by executing never shows this
            // prompt.
            if (m_bIsDirty && (Result != CreateQueryDialogResult.ExecuteQuery))
            {
                // prompt to save changes

                DialogResult doSave =
                    XtraMessageBox.Show("Changes have been made to the query. Would you like to save?", "Save Query?",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (doSave == DialogResult.Yes)
                {
                    Save();
                }
                else
                {
                    Cancel();
                }

                m_bIsDirty = false;
            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "frmAbstractQuery";
        }
    }

}
