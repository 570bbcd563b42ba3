/*
 * Shows a nested BonConditionCollection as read-only text and edits it in a modal window built on
 * the fly around a ctrlBONCondition. An edit starts from UnsavedCondition when there is one, and
 * otherwise from Condition. OK copies the edited collection into UnsavedCondition and redraws the
 * text, while the Condition property is only ever set in the constructor. Double-clicking the text
 * raises ShowEntireConditionText, and Delete runs the same Removing/Removed handshake as the
 * single condition row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.UI.InterfaceLayer.DialogBoxes;

namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    /// <summary>
    /// A nested BON rule shown as its text. Edit opens the rule in its own window; an accepted
    /// edit is kept in UnsavedCondition, a cancelled one is reverted.
    /// </summary>
    public class ctrlBONInnerCondition : UserControl, NorreRex.UI.Interfaces.IRemovable, NorreRex.UI.Interfaces.IShowEntireConditionText
    {
        private IContainer components;
        private TextBox m_txtCondition;
        private Button cmdEdit;
        private Button cmdDelete;

        /// <summary>Occurs when the object is removed from the display.</summary>
        public event EventHandler Removed;
        /// <summary>Occurs when the object is in the process of being removed from the display.</summary>
        public event HandledEventHandler Removing;
        public event EventHandler ShowEntireConditionText;

        public BonConditionCollection Condition { get; private set; }

        /// <summary>The rule as last accepted in the edit window, not yet saved.</summary>
        public BonConditionCollection UnsavedCondition { get; set; }

        public bool Removable
        {
            get { return true; }
            set { }
        }

        public ctrlBONInnerCondition()
            : this(new BonConditionCollection())
        {
        }

        public ctrlBONInnerCondition(BonConditionCollection _condition)
        {
            InitializeComponent();
            Condition = _condition;
            ShowCondition(_condition);
        }

        private void ShowCondition(BonConditionCollection _condition)
        {
            try
            {
                m_txtCondition.Text = _condition.ToConditionString();
            }
            catch (Exception)
            {
                // An incomplete rule has no text yet.
                m_txtCondition.Text = string.Empty;
            }
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            // Starting from UnsavedCondition lets a second Edit continue from the last accepted
            // edit instead of the stored rule.
            ctrlBONCondition ctrl = new ctrlBONCondition(UnsavedCondition ?? Condition) { Dock = DockStyle.Fill };
            ctrl.EditSideChanged += ctrl_EditSideChanged;

            // The using block disposes the form and, with it, its child controls once the dialog
            // closes, so ctrl is read only inside it.
            using (System.Windows.Forms.Form frm = new System.Windows.Forms.Form { Text = "Condition", ClientSize = new Size(640, 360), StartPosition = FormStartPosition.CenterParent })
            {
                // This button's DialogResult closes the modal form with OK. Closing it any other
                // way returns a different result and takes the revert branch.
                Button cmdOk = new Button { Text = "&OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                frm.Controls.Add(ctrl);
                frm.Controls.Add(cmdOk);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // UpdateCondition runs before ctrl.Condition is read, and both happen before
                    // the control is disposed.
                    ctrl.UpdateCondition();
                    UnsavedCondition = ctrl.Condition;
                    ShowCondition(UnsavedCondition);
                }
                else
                {
                    ctrl.RevertConditions();
                }
            }
        }

        /// <summary>
        /// A side picked in the nested rule is edited in the BON builder.
        /// </summary>
        private void ctrl_EditSideChanged(object sender, BonExpressionEventArgs e)
        {
            // The caption names the side being edited. The builder is handed the expression object
            // itself, and the dialog result is not checked.
            using (frmBONBuilder frmBon = new frmBONBuilder("Condition BON", null, e.IsLeftSide ? "Left Expression" : "Right Expression"))
            {
                frmBon.SetExpression(e.Expression, null);
                frmBon.ShowDialog(this);
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // Removed is raised only when no Removing handler sets Handled. With no Removing
            // subscriber, Removed fires at once.
            if (Removing != null)
            {
                HandledEventArgs ee = new HandledEventArgs();
                Removing(this, ee);
                if (ee.Handled)
                    return;
            }
            if (Removed != null)
            {
                Removed(this, new EventArgs());
            }
        }

        /// <summary>
        /// The sender is this box, so a host that forwards the event, such as AndOrListBox, still
        /// knows which condition to show in full.
        /// </summary>
        private void m_txtCondition_DoubleClick(object sender, EventArgs e)
        {
            if (ShowEntireConditionText != null)
            {
                ShowEntireConditionText(this, new EventArgs());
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
            m_txtCondition = new TextBox();
            cmdEdit = new Button();
            cmdDelete = new Button();
            SuspendLayout();

            // m_txtCondition
            m_txtCondition.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            m_txtCondition.Location = new Point(3, 4);
            m_txtCondition.Name = "m_txtCondition";
            m_txtCondition.ReadOnly = true;
            m_txtCondition.Size = new Size(420, 20);
            m_txtCondition.TabIndex = 0;
            m_txtCondition.DoubleClick += m_txtCondition_DoubleClick;

            // cmdEdit
            cmdEdit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdEdit.Location = new Point(429, 3);
            cmdEdit.Name = "cmdEdit";
            cmdEdit.Size = new Size(75, 23);
            cmdEdit.TabIndex = 1;
            cmdEdit.Text = "&Edit...";
            cmdEdit.Click += cmdEdit_Click;

            // cmdDelete
            cmdDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdDelete.Location = new Point(510, 3);
            cmdDelete.Name = "cmdDelete";
            cmdDelete.Size = new Size(23, 23);
            cmdDelete.TabIndex = 2;
            cmdDelete.Text = "X";
            cmdDelete.Click += cmdDelete_Click;

            // ctrlBONInnerCondition
            Controls.Add(m_txtCondition);
            Controls.Add(cmdEdit);
            Controls.Add(cmdDelete);
            Name = "ctrlBONInnerCondition";
            Size = new Size(537, 29);
            ResumeLayout(false);
        }
    }
}
