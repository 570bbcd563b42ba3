/*
 * Shows a row of buttons for adding AND, OR, NAND, NOR, condition and inner-condition items, and
 * turns each click into a matching event for the hosting code to handle. Callers choose which
 * buttons appear through SetButtonVisibility, which shows or hides the layout items that wrap the
 * buttons and then refits the layout. Each click handler raises its event only when a handler is
 * attached, so clicking a button nobody listens to does nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NorreRex.UI.Helpers;
using NorreRex.UI.Interfaces;

namespace Normelor.AIS.CDT.UILayer.FormControls {
    public partial class ctrlAndOrConditionInnerCondition : UserControl, IRemovable {

        public ctrlAndOrConditionInnerCondition() {
            InitializeComponent();
        }

        /// <summary>
        /// Shorter overload that always hides the NOR and NAND buttons.
        /// </summary>
        public void SetButtonVisibility(bool _and, bool _or, bool _condition, bool _innerCondition) {
            SetButtonVisibility(_and, _or, false, false, _condition, _innerCondition);
        }

        /// <summary>
        /// The NOR flag comes before the NAND flag here, although NAND sits to the left of NOR on
        /// screen.
        /// </summary>
        public void SetButtonVisibility(bool _and, bool _or, bool _nor, bool _nand, bool _condition, bool _innerCondition) {
            LayoutHelper.SetVisibility(m_layoutAnd, _and);
            LayoutHelper.SetVisibility(m_layoutOr, _or);

            LayoutHelper.SetVisibility(m_layoutNand, _nand);
            LayoutHelper.SetVisibility(m_layoutNor, _nor);

            LayoutHelper.SetVisibility(m_layoutCondition, _condition);
            LayoutHelper.SetVisibility(m_layoutInnerCondition, _innerCondition);

            // Refits the layout items to their contents after their visibility has changed.
            layoutControl1.BestFit();
        }

        private void cmdAnd_Click(object sender, EventArgs e) {
            // The event's sender is this control, not the clicked button, so handlers can tell
            // which instance raised it.
            if (AddAnd != null) 
                AddAnd(this, new EventArgs());
        }

        private void cmdOr_Click(object sender, EventArgs e) {
            if (AddOr != null)
                AddOr(this, new EventArgs());
        }

        private void cmdCondition_Click(object sender, EventArgs e) {
            if (AddCondition != null)
                AddCondition(this, new EventArgs());
        }

        private void cmdInnerCondition_Click(object sender, EventArgs e) {
            if (AddInnerCondition != null)
                AddInnerCondition(this, new EventArgs());
        }

        public bool Removable {
            get; set;
        }

        public event EventHandler AddAnd;
        public event EventHandler AddOr;
        public event EventHandler AddNand;
        public event EventHandler AddNor;
        public event EventHandler AddCondition;
        public event EventHandler AddInnerCondition;
        public event EventHandler AddSelectQuestionType;
        public event EventHandler Removed;
        public event HandledEventHandler Removing;

        private void cmdNand_Click(object sender, EventArgs e) {
            if (AddNand != null)
                AddNand(this, new EventArgs());
        }

        private void cmdNor_Click(object sender, EventArgs e) {
            if (AddNor != null)
                AddNor(this, new EventArgs());
        }



    }
}
