// Stand-in for Resco.Controls.AdvancedComboBox, on System.Windows.Forms.ComboBox: items are drawn through the first item template.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedComboBox
{
    public class Cell : CellBase
    {
        /// <summary>The combo box the cell's template belongs to.</summary>
        public AdvancedComboBox Parent { get; internal set; }

        internal override bool FlatBorder
        {
            get { return false; }
        }
    }

    public class TextCell : Cell
    {
        public Font TextFont { get; set; }

        internal override void DrawContent(Graphics gr, Rectangle drawbounds, object value)
        {
            DrawText(gr, drawbounds, value, TextFont ?? (Parent != null ? Parent.Font : null), ForeColor);
        }
    }

    public class ItemTemplate : TemplateBase<Cell>
    {
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell, int offset)
        {
            Cell = cell;
            Offset = offset;
        }

        public Cell Cell { get; private set; }

        /// <summary>The top of the item in the combo box's client area.</summary>
        public int Offset { get; private set; }
    }

    /// <summary>
    /// A combo box whose items are drawn through its first template; an item that is an object
    /// array gives one column per element, any other item is column 0.
    /// </summary>
    public class AdvancedComboBox : ComboBox
    {
        public AdvancedComboBox()
        {
            Templates = new TemplateCollection<ItemTemplate>(TemplateAdded);
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public TemplateCollection<ItemTemplate> Templates { get; private set; }

        private void TemplateAdded(ItemTemplate template)
        {
            foreach (var cell in template.CellTemplates)
                cell.Parent = this;
            if (Templates.Count == 1 && template.Height > 0)
                ItemHeight = template.Height;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            var item = Items[e.Index];
            var template = Templates[0];
            if (template == null)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
                return;
            }
            foreach (var cell in template.CellTemplates)
                cell.Parent = this;
            template.DrawRecord(e.Graphics, e.Bounds.X, e.Bounds.Y, new ItemRecord(item), e.Bounds.Width, e.Bounds.Height);
            e.DrawFocusRectangle();
        }

        private class ItemRecord : IRecord
        {
            private readonly object item;

            public ItemRecord(object item)
            {
                this.item = item;
            }

            public object GetValue(int column)
            {
                var values = item as object[];
                if (values != null)
                    return column >= 0 && column < values.Length ? values[column] : null;
                return column == 0 ? item : null;
            }
        }
    }
}
