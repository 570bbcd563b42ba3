// Stand-in for Resco.Controls.SmartGrid, on System.Windows.Forms.DataGridView: named styles and cell events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.SmartGrid
{
    /// <summary>A look for grid cells. The grid's first style is its default cell style.</summary>
    public class Style
    {
        private Font font;
        internal SmartGrid Owner;

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public Font Font
        {
            get { return font; }
            set
            {
                font = value;
                if (Owner != null)
                    Owner.ApplyStyles();
            }
        }
    }

    public class StyleCollection : IEnumerable<Style>
    {
        private readonly List<Style> styles = new List<Style>();
        private readonly SmartGrid owner;

        internal StyleCollection(SmartGrid owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return styles.Count; }
        }

        public Style this[int index]
        {
            get { return styles[index]; }
        }

        public void Add(Style style)
        {
            styles.Add(style);
            style.Owner = owner;
            owner.ApplyStyles();
        }

        public IEnumerator<Style> GetEnumerator()
        {
            return new List<Style>(styles).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A grid cell's box in the grid's client area.</summary>
    public class Cell
    {
        internal Cell(Rectangle bounds)
        {
            X = bounds.X;
            Y = bounds.Y;
            Width = bounds.Width;
            Height = bounds.Height;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; private set; }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    /// <summary>A grid with named styles that raises CellClick with the clicked cell's place.</summary>
    public class SmartGrid : DataGridView
    {
        public SmartGrid()
        {
            Styles = new StyleCollection(this);
        }

        /// <summary>
        /// This stub builds SmartGrid on WinForms DataGridView. Resco's SmartGrid is its own
        /// control, so the DataGridView members reachable here are not Resco's. This CellClick
        /// hides DataGridView's own event and fires only when both the row and column index are 0
        /// or more, passing that cell's display rectangle.
        /// </summary>
        public new event CellEventHandler CellClick;

        public StyleCollection Styles { get; private set; }

        internal void ApplyStyles()
        {
            if (Styles.Count == 0)
                return;
            var style = Styles[0];
            if (style.Font != null)
                DefaultCellStyle.Font = style.Font;
            if (!style.ForeColor.IsEmpty)
                DefaultCellStyle.ForeColor = style.ForeColor;
            if (!style.BackColor.IsEmpty)
                DefaultCellStyle.BackColor = style.BackColor;
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            var handler = CellClick;
            if (handler != null && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                handler(this, new CellEventArgs(new Cell(GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false))));
        }
    }
}
