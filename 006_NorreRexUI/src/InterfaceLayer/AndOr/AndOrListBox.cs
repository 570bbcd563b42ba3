using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.Enums;
using NorreRex.UI.Interfaces;

namespace NorreRex.UI.InterfaceLayer.AndOr
{
    /// <summary>
    /// Stacks condition boxes from top to bottom, with the operator that joins a box to the one
    /// above it (AND, OR, NAND, NOR) written between them. A box that can be removed is taken out
    /// of the list when it asks to be, and the list then raises Removing.
    /// </summary>
    public class AndOrListBox : UserControl, IRemovable, IShowEntireConditionText
    {
        private const int SPACING = 3;
        private const int OPERATOR_HEIGHT = 16;

        /// <summary>
        /// The boxes in order, each with the label that joins it to the box above (null for the
        /// first box).
        /// </summary>
        private readonly List<KeyValuePair<Control, Label>> m_boxes = new List<KeyValuePair<Control, Label>>();

        public bool Removable { get; set; }

        public event HandledEventHandler Removing;
        public event EventHandler Removed;
        public event EventHandler ShowEntireConditionText;

        public AndOrListBox()
        {
            this.AutoScroll = true;
            this.Name = "AndOrListBox";
        }

        /// <summary>
        /// Adds a box at the bottom with no operator shown above it.
        /// </summary>
        public int AddBox(Control _control)
        {
            return AddBox(_control, null);
        }

        /// <summary>
        /// Adds a box at the bottom, joined to the box above by _operator (nothing is written when
        /// it is null). Returns the height the list grew by.
        /// </summary>
        public int AddBox(Control _control, BooleanOperators? _operator)
        {
            Label x_label = null;
            if (m_boxes.Count > 0)
            {
                x_label = new Label();
                x_label.AutoSize = false;
                x_label.Height = OPERATOR_HEIGHT;
                x_label.TextAlign = ContentAlignment.MiddleCenter;
                x_label.Font = new Font(this.Font, FontStyle.Bold);
                x_label.Tag = _operator;
                x_label.Text = OperatorText(_operator);
                this.Controls.Add(x_label);
            }

            m_boxes.Add(new KeyValuePair<Control, Label>(_control, x_label));
            this.Controls.Add(_control);

            if (_control is IRemovable)
                ((IRemovable)_control).Removing += new HandledEventHandler(box_Removing);
            if (_control is IShowEntireConditionText)
                ((IShowEntireConditionText)_control).ShowEntireConditionText += new EventHandler(box_ShowEntireConditionText);

            LayoutBoxes();
            return _control.Height + SPACING + (x_label != null ? OPERATOR_HEIGHT + SPACING : 0);
        }

        public int AddAndBox(Control _control)
        {
            return AddBox(_control, BooleanOperators.And);
        }

        public int AddOrBox(Control _control)
        {
            return AddBox(_control, BooleanOperators.Or);
        }

        /// <summary>
        /// Takes the box out with the operator above it. When the first box goes, the next box
        /// loses its operator instead, since nothing is above it any more.
        /// </summary>
        public void RemoveControl(Control _control)
        {
            int x_index = m_boxes.FindIndex(x_box => x_box.Key == _control);
            if (x_index < 0)
                return;

            Label x_label = m_boxes[x_index].Value;
            if (x_index == 0 && m_boxes.Count > 1)
            {
                x_label = m_boxes[1].Value;
                m_boxes[1] = new KeyValuePair<Control, Label>(m_boxes[1].Key, null);
            }
            if (x_label != null)
            {
                this.Controls.Remove(x_label);
                x_label.Dispose();
            }

            m_boxes.RemoveAt(x_index);
            this.Controls.Remove(_control);
            if (_control is IRemovable)
                ((IRemovable)_control).Removing -= new HandledEventHandler(box_Removing);
            if (_control is IShowEntireConditionText)
                ((IShowEntireConditionText)_control).ShowEntireConditionText -= new EventHandler(box_ShowEntireConditionText);

            LayoutBoxes();
        }

        /// <summary>
        /// The boxes in their order from top to bottom.
        /// </summary>
        public List<Control> GetControls()
        {
            return m_boxes.ConvertAll(x_box => x_box.Key);
        }

        /// <summary>
        /// Joins every box with the same operator.
        /// </summary>
        public void SetAllOperators(BooleanOperators _operator)
        {
            foreach (KeyValuePair<Control, Label> x_box in m_boxes)
            {
                if (x_box.Value != null)
                {
                    x_box.Value.Tag = _operator;
                    x_box.Value.Text = OperatorText(_operator);
                }
            }
        }

        /// <summary>
        /// Lays the boxes out again and redraws them.
        /// </summary>
        public void ReloadConditions()
        {
            LayoutBoxes();
            foreach (KeyValuePair<Control, Label> x_box in m_boxes)
                x_box.Key.Refresh();
        }

        private static string OperatorText(BooleanOperators? _operator)
        {
            return _operator.HasValue ? _operator.Value.ToString().ToUpperInvariant() : string.Empty;
        }

        private void LayoutBoxes()
        {
            this.SuspendLayout();
            int x_top = SPACING + this.AutoScrollPosition.Y;
            int x_width = Math.Max(this.ClientSize.Width - 2 * SPACING, 10);
            foreach (KeyValuePair<Control, Label> x_box in m_boxes)
            {
                if (x_box.Value != null)
                {
                    x_box.Value.SetBounds(SPACING, x_top, x_width, OPERATOR_HEIGHT);
                    x_top += OPERATOR_HEIGHT + SPACING;
                }
                x_box.Key.SetBounds(SPACING, x_top, x_width, x_box.Key.Height);
                x_top += x_box.Key.Height + SPACING;
            }
            this.ResumeLayout(true);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutBoxes();
        }

        /// <summary>
        /// A box asked to be removed: it leaves the list first, then Removing tells the owner,
        /// which may read the remaining boxes.
        /// </summary>
        private void box_Removing(object sender, HandledEventArgs e)
        {
            RemoveControl(sender as Control);
            if (Removing != null)
                Removing(this, e);
            if (!e.Handled && Removed != null && m_boxes.Count == 0 && Removable)
                Removed(this, new EventArgs());
        }

        private void box_ShowEntireConditionText(object sender, EventArgs e)
        {
            if (ShowEntireConditionText != null)
                ShowEntireConditionText(sender, e);
        }
    }
}
