/*
 * The constructor fills the left list once. Add, from the button or a double-click on the left,
 * asks the item for the entry to place on the right. Remove, Up and Down change only the right
 * list. Edit, from the button or a double-click on the right, is enabled by the right list's
 * selection handler. The right list, read through PrioritizedListItems or replaced through
 * SetPrioritizedListItems, is the control's only output.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using NorreRex.UI.Objects;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// Two lists side by side: the items that may be used (left) and the chosen items in their
    /// order of priority (right). Adding runs the item's ItemAdded handlers on a copy, editing runs
    /// its ItemEdited handlers; a handler that cancels leaves the list as it was.
    /// </summary>
    public class PriorityList : UserControl
    {
        private ListBox m_lstAvailable;
        private ListBox m_lstPrioritized;
        private Button m_cmdAdd;
        private Button m_cmdRemove;
        private Button m_cmdUp;
        private Button m_cmdDown;
        private Button m_cmdEdit;
        private TableLayoutPanel m_layout;
        private FlowLayoutPanel m_buttons;

        /// <summary>
        /// The items are added in the order given; the list passed in is not kept.
        /// </summary>
        public PriorityList(List<PriorityListItem> _availableItems)
        {
            InitializeComponent();
            foreach (PriorityListItem x_item in _availableItems)
                m_lstAvailable.Items.Add(x_item);
        }

        /// <summary>
        /// The chosen items, highest priority first.
        /// </summary>
        public List<PriorityListItem> PrioritizedListItems
        {
            // A new list is built on each read, in display order, so changing it does not change
            // the control.
            get
            {
                List<PriorityListItem> x_items = new List<PriorityListItem>();
                foreach (PriorityListItem x_item in m_lstPrioritized.Items)
                    x_items.Add(x_item);
                return x_items;
            }
        }

        /// <summary>
        /// Replaces the chosen items with _items, in that order.
        /// </summary>
        public void SetPrioritizedListItems(List<PriorityListItem> _items)
        {
            // Only the right list is replaced; the left list keeps whatever it holds.
            m_lstPrioritized.Items.Clear();
            foreach (PriorityListItem x_item in _items)
                m_lstPrioritized.Items.Add(x_item);
        }

        private void m_cmdAdd_Click(object sender, EventArgs e)
        {
            PriorityListItem x_source = m_lstAvailable.SelectedItem as PriorityListItem;
            if (x_source == null)
                return;
            // A null result adds nothing and leaves both lists as they were.
            PriorityListItem x_added = x_source.OnItemAdd();
            if (x_added == null)
                return;
            // An item without add handlers is used as it is, so it can only be chosen once.
            if (x_added == x_source)
                m_lstAvailable.Items.Remove(x_source);
            // Items.Add returns the new index. Selecting it raises SelectedIndexChanged, so Edit
            // is enabled or disabled to suit the added item.
            m_lstPrioritized.SelectedIndex = m_lstPrioritized.Items.Add(x_added);
        }

        private void m_cmdRemove_Click(object sender, EventArgs e)
        {
            PriorityListItem x_item = m_lstPrioritized.SelectedItem as PriorityListItem;
            if (x_item == null)
                return;
            // The item is dropped from the right list only; it is not put back in the left list.
            m_lstPrioritized.Items.Remove(x_item);
        }

        private void m_cmdEdit_Click(object sender, EventArgs e)
        {
            // The index is read before the edit so that the same slot is rewritten afterwards.
            int x_index = m_lstPrioritized.SelectedIndex;
            PriorityListItem x_item = m_lstPrioritized.SelectedItem as PriorityListItem;
            if (x_item == null || !x_item.IsEditable)
                return;
            x_item.OnItemEdit();
            // Put back so the list shows the edited text.
            m_lstPrioritized.Items[x_index] = x_item;
        }

        /// <summary>
        /// An offset of -1 moves the selected item up and +1 moves it down. With three items and
        /// index 1 selected, Move(1) removes the item and inserts it at 2. With index 2 selected,
        /// Move(1) targets 3 and does nothing.
        /// </summary>
        private void Move(int _offset)
        {
            int x_index = m_lstPrioritized.SelectedIndex;
            int x_target = x_index + _offset;
            if (x_index < 0 || x_target < 0 || x_target >= m_lstPrioritized.Items.Count)
                return;
            object x_item = m_lstPrioritized.Items[x_index];
            m_lstPrioritized.Items.RemoveAt(x_index);
            m_lstPrioritized.Items.Insert(x_target, x_item);
            // Reselecting keeps the moved item selected, so repeated clicks keep moving the same
            // item.
            m_lstPrioritized.SelectedIndex = x_target;
        }

        private void m_lstPrioritized_SelectedIndexChanged(object sender, EventArgs e)
        {
            PriorityListItem x_item = m_lstPrioritized.SelectedItem as PriorityListItem;
            m_cmdEdit.Enabled = (x_item != null && x_item.IsEditable);
        }

        /// <summary>
        /// Every button is 80 by 23, narrow enough for the 90-wide middle column.
        /// </summary>
        private static Button NewButton(string _text, EventHandler _click)
        {
            Button x_button = new Button();
            x_button.Text = _text;
            x_button.Size = new Size(80, 23);
            x_button.Click += _click;
            return x_button;
        }

        private void InitializeComponent()
        {
            m_lstAvailable = new ListBox();
            m_lstPrioritized = new ListBox();
            m_cmdAdd = NewButton("Add >", m_cmdAdd_Click);
            m_cmdRemove = NewButton("< Remove", m_cmdRemove_Click);
            m_cmdUp = NewButton("Up", (s, e) => Move(-1));
            m_cmdDown = NewButton("Down", (s, e) => Move(1));
            m_cmdEdit = NewButton("Edit...", m_cmdEdit_Click);
            m_cmdEdit.Enabled = false;
            m_layout = new TableLayoutPanel();
            m_buttons = new FlowLayoutPanel();
            SuspendLayout();

            m_lstAvailable.Dock = DockStyle.Fill;
            m_lstAvailable.Name = "m_lstAvailable";
            m_lstAvailable.DoubleClick += m_cmdAdd_Click;
            m_lstPrioritized.Dock = DockStyle.Fill;
            m_lstPrioritized.Name = "m_lstPrioritized";
            m_lstPrioritized.SelectedIndexChanged += m_lstPrioritized_SelectedIndexChanged;
            m_lstPrioritized.DoubleClick += m_cmdEdit_Click;

            m_buttons.FlowDirection = FlowDirection.TopDown;
            m_buttons.Dock = DockStyle.Fill;
            m_buttons.Controls.AddRange(new Control[] { m_cmdAdd, m_cmdRemove, m_cmdUp, m_cmdDown, m_cmdEdit });

            m_layout.ColumnCount = 3;
            m_layout.RowCount = 1;
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            m_layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            m_layout.Dock = DockStyle.Fill;
            m_layout.Controls.Add(m_lstAvailable, 0, 0);
            m_layout.Controls.Add(m_buttons, 1, 0);
            m_layout.Controls.Add(m_lstPrioritized, 2, 0);

            Controls.Add(m_layout);
            Name = "PriorityList";
            Size = new Size(450, 300);
            ResumeLayout(false);
        }
    }
}
