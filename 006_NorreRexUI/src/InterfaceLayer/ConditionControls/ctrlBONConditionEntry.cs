/*
 * Edits one BON condition in place. The constructor fills in missing expressions, loads the fixed
 * operator list into the combo box, and wires the combo and both expressions so that the condition
 * and the button captions stay in step. Clicking a side raises EditSideChanged with that side's
 * BonExpression object itself, so a host that edits it changes the condition directly, and the
 * caption follows through PropertyChanged. SelectExpression and UnselectExpression only recolour
 * the two buttons, and the host decides when to call them. Delete runs a Removing/Removed
 * handshake and never takes the row away by itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer.EventArgs;

namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    /// <summary>
    /// One row of a BON rule: left expression, operator, right expression. Clicking a side raises
    /// EditSideChanged with that side's expression so the host can edit it; the row shows the
    /// expressions as they change.
    /// </summary>
    public class ctrlBONConditionEntry : UserControl, NorreRex.UI.Interfaces.IRemovable
    {
        /// <summary>
        /// The order of this array is the order of the drop-down list.
        /// </summary>
        private static readonly FilterOperator[] OPERATORS =
        {
            FilterOperator.Equals, FilterOperator.NotEquals, FilterOperator.GreaterThan, FilterOperator.GreaterThanOrEqual,
            FilterOperator.LessThan, FilterOperator.LessThanOrEqual, FilterOperator.ContainsText, FilterOperator.NotContainsText,
            FilterOperator.In, FilterOperator.NotIn, FilterOperator.IncludesAll, FilterOperator.IncludesAny,
            FilterOperator.Null, FilterOperator.NotNull
        };

        private IContainer components;
        private Button cmdLeft;
        private ComboBox cbOperator;
        private Button cmdRight;
        private Button cmdDelete;

        /// <summary>Occurs when the user picks the left or right expression to edit.</summary>
        public event EventHandler<BonExpressionEventArgs> EditSideChanged;
        /// <summary>Occurs when the object is removed from the display.</summary>
        public event EventHandler Removed;
        /// <summary>Occurs when the object is in the process of being removed from the display.</summary>
        public event HandledEventHandler Removing;

        public BonCondition Condition { get; private set; }

        public bool Removable
        {
            get { return true; }
            set { }
        }

        public ctrlBONConditionEntry()
            : this(new BonCondition { LeftExpression = new BonExpression(), RightExpression = new BonExpression(), Operator = FilterOperator.Equals })
        {
        }

        /// <summary>
        /// The condition passed in is kept as it is, and any missing expression is created on that
        /// same object, so the caller's condition is the one being edited.
        /// </summary>
        public ctrlBONConditionEntry(BonCondition _condition)
        {
            InitializeComponent();
            Condition = _condition;
            if (Condition.LeftExpression == null)
                Condition.LeftExpression = new BonExpression();
            if (Condition.RightExpression == null)
                Condition.RightExpression = new BonExpression();

            foreach (FilterOperator op in OPERATORS)
            {
                cbOperator.Items.Add(op);
            }
            // The initial selection is made before the SelectedIndexChanged handler is attached,
            // so loading the row does not write back to the condition.
            cbOperator.SelectedItem = Condition.Operator;
            // From here on every pick in the list is written straight to Condition.Operator.
            cbOperator.SelectedIndexChanged += (s, e) => Condition.Operator = (FilterOperator)cbOperator.SelectedItem;

            // The handlers sit on the current expression objects, so only changes to these
            // instances refresh the captions.
            Condition.LeftExpression.PropertyChanged += (s, e) => ShowExpressions();
            Condition.RightExpression.PropertyChanged += (s, e) => ShowExpressions();
            ShowExpressions();
        }

        private void ShowExpressions()
        {
            // A null or empty expression shows a placeholder, so the button is never blank and
            // stays clickable.
            cmdLeft.Text = string.IsNullOrEmpty(Condition.LeftExpression.Expression) ? "(left expression)" : Condition.LeftExpression.Expression;
            cmdRight.Text = string.IsNullOrEmpty(Condition.RightExpression.Expression) ? "(right expression)" : Condition.RightExpression.Expression;
        }

        /// <summary>
        /// Marks the side being edited.
        /// </summary>
        public void SelectExpression(bool _isLeftSide)
        {
            // Exactly one side is highlighted: for example, true gives the left button highlight
            // colours and the right button normal colours.
            cmdLeft.BackColor = _isLeftSide ? SystemColors.Highlight : SystemColors.Control;
            cmdLeft.ForeColor = _isLeftSide ? SystemColors.HighlightText : SystemColors.ControlText;
            cmdRight.BackColor = _isLeftSide ? SystemColors.Control : SystemColors.Highlight;
            cmdRight.ForeColor = _isLeftSide ? SystemColors.ControlText : SystemColors.HighlightText;
        }

        public void UnselectExpression()
        {
            cmdLeft.BackColor = cmdRight.BackColor = SystemColors.Control;
            cmdLeft.ForeColor = cmdRight.ForeColor = SystemColors.ControlText;
        }

        private void OnEditSideChanged(bool _isLeftSide)
        {
            if (EditSideChanged != null)
            {
                // The event carries the live expression instance, not a copy, together with which
                // side it is.
                EditSideChanged(this, new BonExpressionEventArgs(_isLeftSide ? Condition.LeftExpression : Condition.RightExpression, _isLeftSide));
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // As in ctrlInnerCondition: a handler setting Handled keeps the row.
            if (Removing != null)
            {
                // Removing runs first. When the row sits in an AndOrListBox, that list's handler
                // has already taken the row out before Handled is read here.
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

        /// <summary>
        /// The left button keeps a fixed width. The right button stretches with the row, and the
        /// delete button stays pinned to the right edge.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            cmdLeft = new Button();
            cbOperator = new ComboBox();
            cmdRight = new Button();
            cmdDelete = new Button();
            SuspendLayout();

            // cmdLeft
            cmdLeft.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            cmdLeft.Location = new Point(3, 3);
            cmdLeft.Name = "cmdLeft";
            cmdLeft.Size = new Size(180, 23);
            cmdLeft.TabIndex = 0;
            cmdLeft.TextAlign = ContentAlignment.MiddleLeft;
            cmdLeft.Click += (s, e) => OnEditSideChanged(true);

            // cbOperator
            cbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOperator.Location = new Point(189, 4);
            cbOperator.Name = "cbOperator";
            cbOperator.Size = new Size(130, 21);
            cbOperator.TabIndex = 1;

            // cmdRight
            cmdRight.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            cmdRight.Location = new Point(325, 3);
            cmdRight.Name = "cmdRight";
            cmdRight.Size = new Size(180, 23);
            cmdRight.TabIndex = 2;
            cmdRight.TextAlign = ContentAlignment.MiddleLeft;
            cmdRight.Click += (s, e) => OnEditSideChanged(false);

            // cmdDelete
            cmdDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdDelete.Location = new Point(511, 3);
            cmdDelete.Name = "cmdDelete";
            cmdDelete.Size = new Size(23, 23);
            cmdDelete.TabIndex = 3;
            cmdDelete.Text = "X";
            cmdDelete.Click += cmdDelete_Click;

            // ctrlBONConditionEntry
            Controls.Add(cmdLeft);
            Controls.Add(cbOperator);
            Controls.Add(cmdRight);
            Controls.Add(cmdDelete);
            Name = "ctrlBONConditionEntry";
            Size = new Size(537, 29);
            ResumeLayout(false);
        }
    }
}
