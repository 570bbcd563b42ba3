/*
 * A single-row editor for one condition: a question box, an operator box, a values text box and a
 * delete button. A constructor fills the operator list, then one of the Initialize overloads fills
 * the question list and can preload an existing condition. Each read of Condition builds a new
 * condition object from whatever is currently on screen, so edits after a read are not reflected
 * in the earlier result. The delete button does not remove the row itself; it only raises Removing
 * and then Removed for the host to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.UI.Objects;

namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    /// <summary>
    /// One condition on a document's answers: the question, the operator and the values, several
    /// values separated by ";". Condition builds the core condition for the question's answer
    /// type (QuestionHelper.GetNewConditionFromQuestionType); values that do not convert to that
    /// type are left out.
    /// </summary>
    public class ctrlConditionEntry : UserControl, NorreRex.UI.InterfaceLayer.Common.IInitialize, NorreRex.UI.Interfaces.IRemovable
    {
        /// <summary>
        /// Used both to split the typed text in Condition and, followed by a space, to join
        /// preloaded values in Initialize, so "1; 2" round-trips to the values 1 and 2.
        /// </summary>
        private const char VALUE_SEPARATOR = ';';
        /// <summary>
        /// All 14 operators, listed in the order the operator box shows them; the first one,
        /// Equals, is the default because the constructor selects index 0.
        /// </summary>
        private static readonly FilterOperator[] OPERATORS =
        {
            FilterOperator.Equals, FilterOperator.NotEquals, FilterOperator.GreaterThan, FilterOperator.GreaterThanOrEqual,
            FilterOperator.LessThan, FilterOperator.LessThanOrEqual, FilterOperator.ContainsText, FilterOperator.NotContainsText,
            FilterOperator.In, FilterOperator.NotIn, FilterOperator.IncludesAny, FilterOperator.IncludesAll,
            FilterOperator.Null, FilterOperator.NotNull
        };

        private IContainer components;
        private ComboBox cbQuestion;
        private ComboBox cbOperator;
        private TextBox txtValues;
        private Button cmdDelete;

        private IDocumentType m_documentType;
        /// <summary>
        /// Kept so that Initialize(object) can reuse the provider from an earlier call; it stays
        /// null if no earlier call supplied one.
        /// </summary>
        private IClientDataProvider m_dataProvider;

        /// <summary>Occurs when the object is removed from the display.</summary>
        public event EventHandler Removed;
        /// <summary>Occurs when the object is in the process of being removed from the display.</summary>
        public event HandledEventHandler Removing;

        /// <summary>
        /// Always reports true; assignments are ignored.
        /// </summary>
        public bool Removable
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Only the operator box is filled here; the question box stays empty until an Initialize
        /// overload runs.
        /// </summary>
        public ctrlConditionEntry()
        {
            InitializeComponent();
            foreach (FilterOperator op in OPERATORS)
            {
                cbOperator.Items.Add(op);
            }
            cbOperator.SelectedIndex = 0;
        }

        /// <summary>
        /// With no question type, any question of the document type can be picked.
        /// </summary>
        public ctrlConditionEntry(IDocumentType _documentType, IClientDataProvider _dataProvider)
            : this()
        {
            Initialize(null, _documentType, _dataProvider, null);
        }

        public ctrlConditionEntry(QuestionType _questionType, IDocumentType _documentType, IClientDataProvider _dataProvider)
            : this()
        {
            Initialize(_questionType, _documentType, _dataProvider, null);
        }

        /// <summary>
        /// The condition as entered; null while no question is picked or when the question's
        /// answer type takes no conditions.
        /// </summary>
        public ICondition Condition
        {
            get
            {
                // Null when nothing is selected, which includes an empty question list.
                ComboBoxItem item = cbQuestion.SelectedItem as ComboBoxItem;
                if (item == null)
                    return null;
                QuestionType questionType = (QuestionType)item.Tag;
                // The factory decides the condition class from the question's answer type; a null
                // result means that type takes no conditions.
                ICondition condition = QuestionHelper.GetNewConditionFromQuestionType(questionType, (FilterOperator)cbOperator.SelectedItem);
                if (condition == null)
                    return null;
                condition.ConditionTargetGuid = questionType.Guid;
                // For example, "1; 2;;abc" yields "1", "2" and "abc", because empty pieces are
                // dropped after trimming.
                foreach (string value in txtValues.Text.Split(VALUE_SEPARATOR).Select(v => v.Trim()).Where(v => v.Length > 0))
                {
                    try
                    {
                        // On a numeric question, "abc" throws InvalidCastException and is skipped
                        // while the other values are kept; any other exception type propagates to
                        // the caller.
                        condition.AddConstantValue(value);
                    }
                    catch (InvalidCastException)
                    {
                    }
                }
                return condition;
            }
        }

        #region IInitialize Members

        /// <summary>
        /// The argument is the document type, or an array of the question type and the document
        /// type (as AndOrInteriorBox passes it), or of the document type alone.
        /// </summary>
        public void Initialize(object _argument)
        {
            // Reuses the provider stored by the last initialization, so this overload relies on an
            // earlier call having set one.
            Initialize(_argument, m_dataProvider, null);
        }

        public void Initialize(object _argument, IClientDataProvider _dataProvider)
        {
            Initialize(_argument, _dataProvider, null);
        }

        public void Initialize(object _argument, IClientDataProvider _dataProvider, ICondition _condition)
        {
            // A single argument is wrapped into a one-element array; null becomes an array holding
            // null, and OfType then filters that null out.
            object[] arguments = _argument as object[] ?? new[] { _argument };
            // The first QuestionType and the first IDocumentType are taken wherever they appear in
            // the array, so their order does not matter.
            QuestionType questionType = arguments.OfType<QuestionType>().FirstOrDefault();
            IDocumentType documentType = arguments.OfType<IDocumentType>().FirstOrDefault();
            Initialize(questionType, documentType, _dataProvider, _condition);
        }

        #endregion

        /// <summary>
        /// With a question type the entry is fixed to it; otherwise any question of the document
        /// type can be picked. A given condition fills the row.
        /// </summary>
        public void Initialize(QuestionType _questionType, IDocumentType _documentType, IClientDataProvider _dataProvider, ICondition _condition)
        {
            m_documentType = _documentType;
            m_dataProvider = _dataProvider;

            // Clearing first means repeated calls replace the list instead of adding to it.
            cbQuestion.Items.Clear();
            // Three cases: only the given question type, all of the document type's questions
            // sorted by name, or an empty list when neither is supplied.
            IEnumerable<QuestionType> questionTypes = _questionType != null
                ? new[] { _questionType }
                : (_documentType != null ? _documentType.AllQuestionTypes.Values.OrderBy(q => q.Name) : Enumerable.Empty<QuestionType>());
            foreach (QuestionType questionType in questionTypes)
            {
                cbQuestion.Items.Add(new ComboBoxItem(questionType.Name, questionType));
            }
            // A fixed question type locks the box so the row cannot be retargeted.
            cbQuestion.Enabled = _questionType == null;
            // Auto-selection happens only with exactly one choice, such as a fixed question type
            // or a document type that has a single question.
            if (cbQuestion.Items.Count == 1)
                cbQuestion.SelectedIndex = 0;

            if (_condition != null)
            {
                // Matching is by Guid; if several items match, the last one wins, and if none
                // match, the selection made above is left as it was.
                foreach (ComboBoxItem item in cbQuestion.Items)
                {
                    if (((QuestionType)item.Tag).Guid == _condition.ConditionTargetGuid)
                        cbQuestion.SelectedItem = item;
                }
                cbOperator.SelectedItem = _condition.Operator;
                // Values are converted with Convert.ToString and joined with "; ", for example 3
                // and 7 become "3; 7".
                txtValues.Text = string.Join(VALUE_SEPARATOR + " ", _condition.GetConstantValues().Select(v => Convert.ToString(v)));
            }
        }

        /// <summary>
        /// Removing comes first so that a listener can cancel the removal; Removed is raised only
        /// when no listener sets Handled.
        /// </summary>
        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // As in ctrlInnerCondition: a handler setting Handled keeps the row.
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
            cbQuestion = new ComboBox();
            cbOperator = new ComboBox();
            txtValues = new TextBox();
            cmdDelete = new Button();
            SuspendLayout();

            // cbQuestion
            cbQuestion.DropDownStyle = ComboBoxStyle.DropDownList;
            cbQuestion.Location = new Point(3, 4);
            cbQuestion.Name = "cbQuestion";
            cbQuestion.Size = new Size(180, 21);
            cbQuestion.TabIndex = 0;

            // cbOperator
            cbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOperator.Location = new Point(189, 4);
            cbOperator.Name = "cbOperator";
            cbOperator.Size = new Size(130, 21);
            cbOperator.TabIndex = 1;

            // txtValues
            txtValues.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            txtValues.Location = new Point(325, 4);
            txtValues.Name = "txtValues";
            txtValues.Size = new Size(180, 20);
            txtValues.TabIndex = 2;

            // cmdDelete
            cmdDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdDelete.Location = new Point(511, 3);
            cmdDelete.Name = "cmdDelete";
            cmdDelete.Size = new Size(23, 23);
            cmdDelete.TabIndex = 3;
            cmdDelete.Text = "X";
            cmdDelete.Click += cmdDelete_Click;

            // ctrlConditionEntry
            Controls.Add(cbQuestion);
            Controls.Add(cbOperator);
            Controls.Add(txtValues);
            Controls.Add(cmdDelete);
            Name = "ctrlConditionEntry";
            Size = new Size(537, 29);
            ResumeLayout(false);
        }
    }
}
