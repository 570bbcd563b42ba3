using System;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Interfaces;
using NorreRex.Objects;
using System.ComponentModel;

namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    /// <summary>
    /// A Control that shows a condition and allows the user to edit that condition or delete it.
    /// </summary>
    public partial class ctrlInnerCondition : UserControl, NorreRex.UI.Interfaces.IRemovable, NorreRex.UI.Interfaces.IShowEntireConditionText
    {
        /// <summary>Occurs when the object is removed from the display.</summary>
        public event EventHandler Removed;
        /// <summary>Occurs when the object is in the process of being removed from the display.</summary>
        public event HandledEventHandler Removing;

        private QuestionType m_questionType;
        private ConditionCollection m_conditionCollection;
        private IDocumentType m_documentType;
        private IClientDataProvider m_dataProvider;
        /// <summary>The full conditions created by the user that have not yet been saved to the database.</summary>
        public ConditionCollection UnsavedCondition { get; set; }

        /// <summary>
        /// Gets the condition managed by this control.
        /// </summary>
        public ConditionCollection Condition
        {
            get { return m_conditionCollection; }
        }

        /// <summary>
        /// Every constructor goes through here, so Condition is never null, even before any
        /// condition is set.
        /// </summary>
        private ctrlInnerCondition()
        {
            InitializeComponent();
            m_conditionCollection = new ConditionCollection();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_documentType">The current document.</param>
        /// <param name="_questionType">The current question type this condition applies to.</param>
        /// <param name="_dataProvider">A data provider to get extra non-stored information.</param>
        public ctrlInnerCondition(IDocumentType _documentType, QuestionType _questionType, IClientDataProvider _dataProvider)
            : this()
        {
            m_questionType = _questionType;
            m_documentType = _documentType;
            m_dataProvider = _dataProvider;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_documentType">The current document.</param>
        /// <param name="_questionType">The current question type this condition applies to.</param>
        /// <param name="_dataProvider">A data provider to get extra non-stored information.</param>
        /// <param name="_conditionCollection">A populated condition to customize this control for.</param>
        public ctrlInnerCondition(IDocumentType _documentType, QuestionType _questionType, IClientDataProvider _dataProvider, ConditionCollection _conditionCollection)
            : this(_documentType, _questionType, _dataProvider)
        {
            //populate this control
            SetCondition(_conditionCollection);
        }

        #region IRemovable Members

        /// <summary>
        /// Gets or sets if this control can be removed from the display.
        /// </summary>
        public bool Removable
        {
            get
            {
                // Always removable; the setter ignores its value.
                return true;
            }
            set
            { }
        }

        #endregion

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            //fire event
            OnRemoving();
        }

        /// <summary>
        /// Fires when the control is removed.
        /// </summary>
        public void OnRemoving()
        {
            bool bCanRemove = true;
            //raise the Removing event first since cancelling this is "more polite" than raising Removed.
            //The object isn't supposed to get removed until the user is done with it so to raise this event first is more polite.
            if (Removing != null)
            {
                HandledEventArgs ee = new HandledEventArgs();
                Removing(this, ee);
                // One handler setting Handled cancels removal, and Removed is then not raised.
                // This control never takes itself off its parent; that is left to Removed
                // listeners.
                if (ee.Handled)
                {  
                    //do not remove
                    bCanRemove = false;
                }
            }

            //if we can still remove
            if (bCanRemove)
            {
                //fire event
                if (Removed != null)
                {
                    Removed(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Fires when the end-user wants to see the entire condition text (usually they can't see it since the text is longer than the physical display).
        /// </summary>
        public event EventHandler ShowEntireConditionText;
        /// <summary>
        /// Fires when the end-user wants to see the entire condition text (usually they can't see it since the text is longer than the physical display).
        /// </summary>
        public void OnShowEntireConditionText()
        {
            //fire event
            if (ShowEntireConditionText != null)
            {
                ShowEntireConditionText(this, new EventArgs());
            }
        }

        /// <summary>
        /// Needs m_documentType set, which the chained constructors do before calling this. Setting
        /// chkNot.Checked to a different value raises chkNot_CheckedChanged_1, which is how a
        /// loaded negated condition gets its colour.
        /// </summary>
        private void SetCondition(ConditionCollection _conditionCollection)
        {
            //private
            m_conditionCollection = _conditionCollection;

            //set text display
            m_txtCondition.Text = m_conditionCollection.ToConditionString(m_documentType.AllQuestionTypes);
            //set chk
            this.chkNot.Checked = _conditionCollection.IsConditionNot;
        }

        private void cmdEdit_Click(object sender, EventArgs e)
        {
            //Show Enhanced Condition Control
            frmCondition frmCond;
            //if there actually is a question type
            if (m_questionType != null)
            {
                frmCond = new frmCondition(m_questionType, m_documentType, m_dataProvider, m_conditionCollection);
            }
            else
            {
                // With no question type, the dialog is opened without one.
                frmCond = new frmCondition(m_documentType, m_dataProvider, m_conditionCollection);
            }
            //pass on ShowEntireConditionText events
            frmCond.ShowEntireConditionText += new EventHandler(frmCondition_ShowEntireConditionText);
            if (frmCond.ShowDialog(this) == DialogResult.OK)
            {
                // The displayed condition is replaced only on OK.
                SetCondition(frmCond.Condition);
            }
            // Cleared whether the dialog was accepted or cancelled, so afterwards the panel's own
            // condition is what is shown.
            UnsavedCondition = null; //the saved condition is actually shown
        }

        private void frmCondition_ShowEntireConditionText(object sender, EventArgs e)
        {
            if (sender is frmCondition)
            {
                // Stores the dialog's current, unsaved condition before raising the event, so
                // listeners can show text the user has not confirmed yet. Any other sender keeps
                // the previous value.
                UnsavedCondition = ((frmCondition)sender).Condition;
            }
            OnShowEntireConditionText();
        }

        private void chkNot_CheckedChanged_1(object sender, EventArgs e)
        {
            if (chkNot.Checked)
            {
                this.BackColor = System.Drawing.Color.Salmon;
                // Changes the same collection Condition returns, so callers see the flag at once.
                m_conditionCollection.IsConditionNot = true;
            }
            else
            {
                this.BackColor = System.Drawing.Color.Gainsboro;
                m_conditionCollection.IsConditionNot = false;
            }
            // Redraws the text to match the changed flag. chkNot is given the value it already
            // holds, so this does not loop back into the handler.
            SetCondition(m_conditionCollection);
        }
    }
}
