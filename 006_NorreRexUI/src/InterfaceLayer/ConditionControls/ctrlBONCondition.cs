/*
 * Edits a flat list of boolean conditions, joined by one operator and shown as boxes in an
 * AndOrListBox, with a single entry tool re-added after each new box. The entry tool starts by
 * offering only the condition buttons. After the first condition is added with no operator chosen,
 * it offers only the operator buttons. Picking an operator stores it in m_booleanOpperator and
 * switches the tool back to the condition buttons. UpdateCondition rebuilds m_conditions from the
 * boxes, so it must run before Condition reflects user edits. The lblAny label is shown while no
 * condition box exists.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.InterfaceLayer.AndOr;
using NorreRex.UI.ControlLayer.EventArgs;
using Normelor.AIS.CDT.UILayer.FormControls;

namespace NorreRex.UI.InterfaceLayer.ConditionControls
{
    public partial class ctrlBONCondition : UserControl
    {

      /// <summary>
      /// Only one entry tool exists. Each handler removes it and adds it back so that it follows
      /// the newest box.
      /// </summary>
      private ctrlAndOrConditionInnerCondition m_entryTool;
      /// <summary>
      /// Stays null until an operator is loaded or picked. UpdateCondition treats null as And.
      /// </summary>
      private BooleanOperators? m_booleanOpperator;
      private BonConditionCollection m_conditions;
      /// <summary>
      /// A separate copy, made only by the collection constructor. It stays null otherwise, and
      /// then RevertConditions does nothing.
      /// </summary>
      private BonConditionCollection m_originalConditions;
      public event EventHandler ShowEntireConditionText;

      public event EventHandler<BonExpressionEventArgs> EditSideChanged;

      /// <summary>
      /// The getter returns whatever was last assigned or rebuilt. It does not call
      /// UpdateCondition.
      /// </summary>
      public BonConditionCollection Condition
      {
         get
         {
            return m_conditions;
         }
         set
         {
            m_conditions = value;
         }
      }

        /// <summary>
        /// With no collection there is no original copy to revert to, and the entry tool is added
        /// with no operator.
        /// </summary>
        public ctrlBONCondition()
        {
            InitializeComponent();
            Intialize();

            this.andOrListBox.AddBox(m_entryTool);
            this.m_booleanOpperator = null;
        }

        private void Intialize()
        {
            m_entryTool = new ctrlAndOrConditionInnerCondition();
            this.m_entryTool.AddAnd += new System.EventHandler(this.m_entryTool_AddAnd);
            this.m_entryTool.AddOr += new System.EventHandler(this.m_entryTool_AddOr);
            this.m_entryTool.AddCondition += new System.EventHandler(this.m_entryTool_AddCondition);
            this.m_entryTool.AddInnerCondition += new System.EventHandler(this.m_entryTool_AddInnerCondition);
            this.m_entryTool.AddNand += new System.EventHandler(this.m_entryTool_AddNand);
            this.m_entryTool.AddNor += new System.EventHandler(this.m_entryTool_AddNor);
            setButtonVisibilityToConditions();
            andOrListBox.ShowEntireConditionText += new EventHandler(andOrListBox_ShowEntireConditionText);
            andOrListBox.Removing += new HandledEventHandler(andOrListBox_Removing);
        }

        /// <summary>
        /// Shows the "Any" placeholder again when none of the list box's controls is a condition or
        /// inner-condition box.
        /// </summary>
        void andOrListBox_Removing(object sender, HandledEventArgs e)
        {
            if (!andOrListBox.GetControls().Exists(ContainsCondition))
            {
                lblAny.Visible = true;
            }
        }

        /// <summary>
        /// Keeps the passed collection by reference and snapshots a copy before building any boxes.
        /// </summary>
        public ctrlBONCondition(BonConditionCollection _conditions)
        {
            InitializeComponent();
            Intialize();

            m_conditions = _conditions;
            m_originalConditions = CopyConditions(_conditions);
            // An empty collection leaves the operator null, so the user must still pick one after
            // the first condition.
            if (m_conditions.Count > 0)
            {
                m_booleanOpperator = m_conditions.BooleanOperator;
            }
            else
            {
                m_booleanOpperator = null;
            }
            // Existing conditions are loaded first, and the entry tool is added last with the
            // loaded operator.
            LoadAndOrs(andOrListBox, m_conditions);
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
        }

        /// <summary>
        /// Each condition round-trips through its QueuedObject form to produce a separate object.
        /// The new collection's BooleanOperator is not set here.
        /// </summary>
        private BonConditionCollection CopyConditions(BonConditionCollection _conditions)
        {
           BonConditionCollection collection = new BonConditionCollection();
            foreach (QueuedObject queuedObject in _conditions.Select(condition => condition.GetQueuedObject()))
            {
                collection.Add(QueuedObject.GetObject<BonCondition>(queuedObject));
            }
            return collection;
        }

        void andOrListBox_ShowEntireConditionText(object sender, EventArgs e)
        {
            OnShowEntireCondition();
        }

        /// <summary>
        /// Refreshes m_conditions first so listeners see the current boxes. With no subscriber it
        /// falls back to a message box.
        /// </summary>
        private void OnShowEntireCondition()
        {
            UpdateCondition();
            if (ShowEntireConditionText != null)
            {
                ShowEntireConditionText(this, new EventArgs());
            }
            else
            {
                ShowConditionText();
            }
        }

        private void ShowConditionText()
        {
            UpdateCondition();
            string msg = "Unable to display incomplete conditions";
            // ToConditionString may throw for incomplete entries. The fixed message is shown in
            // that case.
            try
            {
                string s = m_conditions.ToConditionString();
                msg = s;
            }
            catch (Exception)
            {
                //Swallow
            }
            MessageBox.Show(this, msg, "Condition Equation");
        }

        /// <summary>
        /// Clears the current collection in place and refills it with the snapshot's items. The
        /// list box is not rebuilt. A second revert adds the same snapshot objects again.
        /// </summary>
        public void RevertConditions()
        {
            if (m_conditions == null || m_originalConditions == null)
            {
                return;
            }
            m_conditions.Clear();

            foreach (BonCondition condition in m_originalConditions)
            {
                m_conditions.Add(condition);
            }
        }

        /// <summary>
        /// Walks the boxes in list order and adds each condition box's condition to a new
        /// collection. Operator boxes and the entry tool are skipped. Example: with boxes [entry A,
        /// inner B, entry tool] and a null operator, the result is an And collection {A, B}.
        /// </summary>
        public void UpdateCondition()
        {
            BooleanOperators opp = BooleanOperators.And;
            if (m_booleanOpperator != null)
            {
                opp = (BooleanOperators)m_booleanOpperator;
            }
            BonConditionCollection NewConditions = new BonConditionCollection();
            NewConditions.BooleanOperator = opp;
            foreach (Control c in andOrListBox.GetControls())
            {
                if (c is ctrlBONInnerCondition)
                {
                    var ctl = c as ctrlBONInnerCondition;
                    // An inner box's pending edits, if any, take priority over its saved
                    // condition.
                    if (ctl.UnsavedCondition != null)
                    {
                        NewConditions.Add(ctl.UnsavedCondition);
                    }
                    else
                    {
                        NewConditions.Add(ctl.Condition);
                    }
                }
                if (c is ctrlBONConditionEntry)
                {
           
                    var ctl = c as ctrlBONConditionEntry;
                    NewConditions.Add(ctl.Condition);
                }
            }
            // The field is replaced rather than mutated, so a collection obtained earlier from
            // Condition keeps its old contents.
            m_conditions = NewConditions;
        }

        /// <summary>
        /// Condition-adding buttons on, operator buttons off; setButtonVisibiliyToAndOr below is
        /// the opposite set.
        /// </summary>
        private void setButtonVisibilityToConditions()
        {
            m_entryTool.SetButtonVisibility(false, false, true, true);
        }

        private void setButtonVisibiliyToAndOr()
        {
            m_entryTool.SetButtonVisibility(true, true, false, false);
        }

        /// <summary>
        /// Each operator handler uses the same pattern: remove the tool, store the operator, and
        /// re-add the tool so it is shown with that operator. It then returns the tool to the
        /// condition buttons.
        /// </summary>
        private void m_entryTool_AddNor(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.Nor;
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        private void m_entryTool_AddNand(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.Nand;
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        /// <summary>
        /// A new inner box takes the current operator. If no operator exists yet, this was the
        /// first item, so the tool switches to the operator buttons before a second condition can
        /// be added.
        /// </summary>
        private void m_entryTool_AddInnerCondition(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            lblAny.Visible = false;

            ctrlBONInnerCondition c = new ctrlBONInnerCondition();
            andOrListBox.AddBox(c, m_booleanOpperator);
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            if (m_booleanOpperator == null)
            {
                setButtonVisibiliyToAndOr();
            }
        }

        /// <summary>
        /// Same flow as the inner-condition handler. The entry's side selection is also forwarded
        /// through bonCondition_EditSideChanged.
        /// </summary>
        private void m_entryTool_AddCondition(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            lblAny.Visible = false;

            ctrlBONConditionEntry c1 = new ctrlBONConditionEntry();
            c1.EditSideChanged += new EventHandler<BonExpressionEventArgs>(bonCondition_EditSideChanged);
            andOrListBox.AddBox(c1, m_booleanOpperator);
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            if (m_booleanOpperator == null)
            {
                setButtonVisibiliyToAndOr();
            }
        }

        /// <summary>
        /// Acts only when a listener is attached. It clears the selection on every entry and
        /// highlights the chosen side on the sender. It then re-raises the event with this control
        /// as the sender.
        /// </summary>
        void bonCondition_EditSideChanged(object sender, BonExpressionEventArgs e)
        {
            if (EditSideChanged != null)
            {
                UnselectConditions();
                if (sender is ctrlBONConditionEntry)
                {
                    ((ctrlBONConditionEntry)sender).SelectExpression(e.IsLeftSide);
                }
                BonExpressionEventArgs args = new BonExpressionEventArgs(e.Expression, e.IsLeftSide);
                EditSideChanged(this, args);
            }
        }

        private void UnselectConditions()
        {
            foreach (Control c in andOrListBox.GetControls())
            {
                if (c is ctrlBONConditionEntry)
                {
                    ((ctrlBONConditionEntry)c).UnselectExpression();
                }
            }
        }

        /// <summary>
        /// Same pattern as the Nor handler, with Or.
        /// </summary>
        private void m_entryTool_AddOr(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.Or;
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        private void m_entryTool_AddAnd(object sender, EventArgs e)
        {
            andOrListBox.RemoveControl(m_entryTool);
            m_booleanOpperator = BooleanOperators.And;
            andOrListBox.AddBox(m_entryTool, m_booleanOpperator);
            setButtonVisibilityToConditions();
        }

        /// <summary>
        /// Nested collections become inner-condition boxes and plain conditions become entries
        /// wired to the side-selection handler. The collection's own operator decides which
        /// box-adding call is used.
        /// </summary>
        private void LoadAndOrs(AndOrListBox _listBox, BonConditionCollection _collection)
        {
            Control control;
            foreach (BonCondition condition in _collection)
            {
                if (condition is BonConditionCollection)
                {
                    lblAny.Visible = false;
                    var BCC = condition as BonConditionCollection;
                    ctrlBONInnerCondition ctrlBCC = new ctrlBONInnerCondition(BCC);
                    control = ctrlBCC;
                }
                else
                {
                    lblAny.Visible = false;
                    ctrlBONConditionEntry ctrlBC = new ctrlBONConditionEntry(condition);
                    ctrlBC.EditSideChanged += new EventHandler<BonExpressionEventArgs>(bonCondition_EditSideChanged);
                    control = ctrlBC;
                }
                switch (_collection.BooleanOperator)
                {
                    case BooleanOperators.And:
                        _listBox.AddAndBox(control);
                        break;
                    case BooleanOperators.Or:
                        _listBox.AddOrBox(control);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Has a UI side effect: when no condition box exists, it shows an error dialog before
        /// returning false.
        /// </summary>
        public bool HasConditions()
        {
            if (!andOrListBox.GetControls().Exists(ContainsCondition))
            {
                ShowNoConditionError();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Predicate shared by HasConditions and the Removing handler; only entry and
        /// inner-condition boxes count.
        /// </summary>
        private static bool ContainsCondition(Control obj)
        {
            return obj is ctrlBONConditionEntry || obj is ctrlBONInnerCondition;
        }
        private void ShowNoConditionError()
        {
            string msg = "Unable to create incomplete condition.";
            MessageBox.Show(this, msg, "Incomplete condition.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Updates the stored operator and every box, then reloads them. m_conditions keeps its old
        /// operator until UpdateCondition runs.
        /// </summary>
        public void ConvertToOr()
        {
            m_booleanOpperator = BooleanOperators.Or;
            andOrListBox.SetAllOperators(BooleanOperators.Or);
            andOrListBox.ReloadConditions();
        }

        /// <summary>
        /// Mirrors ConvertToOr with And.
        /// </summary>
        public void ConvertToAnd()
        {
            m_booleanOpperator = BooleanOperators.And;
            andOrListBox.SetAllOperators(BooleanOperators.And);
            andOrListBox.ReloadConditions();
        }
    }
}
