// Stand-in for Resco.Controls.AdvancedList: an owner-drawn, scrolling list whose rows are drawn through their row templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedList
{
    /// <summary>
    /// Holds each row's data as an object array, with Mapping turning a column name into an index
    /// (-1 when the name is absent, which reads as null). Each row's height is that of the template
    /// it is drawn with: its selected template while it is the active row, otherwise its normal
    /// one. RowsChanged sums those heights into AutoScrollMinSize and repaints. It runs when a row
    /// is added or the rows are cleared, when ActiveRowIndex changes, and when a template is added
    /// or raises Changed, but not when a cell value is set. Row positions come from adding up the
    /// heights of earlier rows on every call. OnPaint draws only the rows that meet the clip
    /// rectangle, setting each cell's Parent again first. A left click walks the same heights to
    /// find the row, makes it active, raises RowSelect, and then raises CellClick if the template's
    /// CellAt finds a cell.
    /// </summary>
    public enum BorderType
    {
        None,
        Flat
    }

    /// <summary>Names the columns of a row's data, in order.</summary>
    public class Mapping
    {
        private readonly string[] names;

        public Mapping(string[] names)
        {
            this.names = names ?? new string[0];
        }

        /// <summary>The column of a name, or -1.</summary>
        public int this[string name]
        {
            get { return Array.IndexOf(names, name); }
        }
    }

    public class Cell : CellBase
    {
        public BorderType Border { get; set; }

        /// <summary>The list the cell's template belongs to (set when the list draws or lays it out).</summary>
        public AdvancedList Parent { get; internal set; }

        internal override bool FlatBorder
        {
            get { return Border == BorderType.Flat; }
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

    public class ImageCell : Cell
    {
        public bool AutoResize { get; set; }

        /// <summary>Which of the list's ImageLists an index value is looked up in.</summary>
        public int ImageListIndex { get; set; }

        internal override void DrawContent(Graphics gr, Rectangle drawbounds, object value)
        {
            ImageList imageList = null;
            if (Parent != null && ImageListIndex >= 0 && ImageListIndex < Parent.ImageLists.Count)
                imageList = Parent.ImageLists[ImageListIndex];
            DrawImage(gr, drawbounds, value, imageList, AutoResize);
        }
    }

    public class RowTemplate : TemplateBase<Cell>
    {
        internal void DrawRow(Graphics gr, int xOffset, int yOffset, Row row, int width, int height)
        {
            Draw(gr, xOffset, yOffset, row, width, height);
        }

        protected virtual void Draw(Graphics gr, int xOffset, int yOffset, Row row, int width, int height)
        {
            DrawRecord(gr, xOffset, yOffset, row, width, height);
        }
    }

    /// <summary>
    /// A row of data. It is drawn with its template, or with its selected template while it is the
    /// list's active row.
    /// </summary>
    public class Row : IRecord
    {
        private readonly object[] data;
        private readonly Mapping mapping;
        internal AdvancedList Owner;

        public Row(int templateIndex, int selectedTemplateIndex, object[] data, Mapping mapping)
        {
            TemplateIndex = templateIndex;
            SelectedTemplateIndex = selectedTemplateIndex;
            this.data = data ?? new object[0];
            this.mapping = mapping ?? new Mapping(null);
        }

        public int TemplateIndex { get; set; }
        public int SelectedTemplateIndex { get; set; }

        public object this[int column]
        {
            get { return column >= 0 && column < data.Length ? data[column] : null; }
            set
            {
                data[column] = value;
                if (Owner != null)
                    Owner.Invalidate();
            }
        }

        public object this[string name]
        {
            get { return this[mapping[name]]; }
            set { this[mapping[name]] = value; }
        }

        public bool Selected
        {
            get { return Owner != null && Owner.ActiveRow == this; }
        }

        /// <summary>The template the row is drawn with now.</summary>
        public RowTemplate Template
        {
            get { return Owner == null ? null : Owner.Templates[Selected ? SelectedTemplateIndex : TemplateIndex]; }
        }

        public int Height
        {
            get
            {
                var template = Template;
                return template == null ? 0 : template.Height;
            }
        }

        object IRecord.GetValue(int column)
        {
            return this[column];
        }
    }

    public class RowCollection : IEnumerable<Row>
    {
        private readonly List<Row> rows = new List<Row>();
        private readonly AdvancedList owner;

        internal RowCollection(AdvancedList owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return rows.Count; }
        }

        public Row this[int index]
        {
            get { return rows[index]; }
        }

        public void Add(Row row)
        {
            rows.Add(row);
            row.Owner = owner;
            owner.RowsChanged();
        }

        public void Clear()
        {
            owner.ActiveRowIndex = -1;
            foreach (var row in rows)
                row.Owner = null;
            rows.Clear();
            owner.RowsChanged();
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(Row dataRow, int rowIndex)
        {
            DataRow = dataRow;
            RowIndex = rowIndex;
        }

        public Row DataRow { get; private set; }
        public int RowIndex { get; private set; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class CellEventArgs : RowEventArgs
    {
        public CellEventArgs(Row dataRow, Cell cell, int rowIndex, int cellIndex, int offset) : base(dataRow, rowIndex)
        {
            Cell = cell;
            CellIndex = cellIndex;
            Offset = offset;
        }

        public Cell Cell { get; private set; }
        public int CellIndex { get; private set; }

        /// <summary>The top of the row in the list's client area.</summary>
        public int Offset { get; private set; }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    /// <summary>
    /// A vertical list of rows, each as high as the template it is drawn with. A click makes the
    /// row under the mouse the active row (drawn with its selected template) and raises RowSelect
    /// and CellClick.
    /// </summary>
    public class AdvancedList : ScrollableControl
    {
        private int activeRowIndex = -1;
        private bool border = true;

        public AdvancedList()
        {
            DataRows = new RowCollection(this);
            Templates = new TemplateCollection<RowTemplate>(TemplateAdded);
            ImageLists = new List<ImageList>();
            AutoScroll = true;
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }

        public event RowEventHandler RowSelect;

        public event CellEventHandler CellClick;

        public RowCollection DataRows { get; private set; }

        public TemplateCollection<RowTemplate> Templates { get; private set; }

        public List<ImageList> ImageLists { get; private set; }

        public bool Border
        {
            get { return border; }
            set
            {
                border = value;
                Invalidate();
            }
        }

        public bool ScrollbarOverlap { get; set; }

        public int ScrollbarWidth { get; set; }

        public bool TouchScrolling { get; set; }

        public int ScrollbarSmallChange
        {
            get { return VerticalScroll.SmallChange; }
            set { VerticalScroll.SmallChange = value; }
        }

        public int ActiveRowIndex
        {
            get { return activeRowIndex; }
            set
            {
                var index = value >= 0 && value < DataRows.Count ? value : -1;
                if (index == activeRowIndex)
                    return;
                activeRowIndex = index;
                RowsChanged();
            }
        }

        public Row ActiveRow
        {
            get { return activeRowIndex >= 0 && activeRowIndex < DataRows.Count ? DataRows[activeRowIndex] : null; }
        }

        /// <summary>The row at the top of the view.</summary>
        public int TopRowIndex
        {
            get
            {
                var top = -AutoScrollPosition.Y;
                var y = 0;
                for (var i = 0; i < DataRows.Count; i++)
                {
                    y += DataRows[i].Height;
                    if (y > top)
                        return i;
                }
                return DataRows.Count > 0 ? DataRows.Count - 1 : -1;
            }
        }

        /// <summary>Where the top row starts, relative to the top of the view (zero or less).</summary>
        public int TopRowOffset
        {
            get
            {
                var index = TopRowIndex;
                return index < 0 ? 0 : RowTop(index) + AutoScrollPosition.Y;
            }
        }

        /// <summary>Scrolls so that the row starts at offset from the top of the view; a negative x keeps the horizontal position.</summary>
        public void SetScrollPos(int rowIndex, int x, int offset)
        {
            var y = rowIndex >= 0 && rowIndex < DataRows.Count ? RowTop(rowIndex) - offset : 0;
            AutoScrollPosition = new Point(x >= 0 ? x : -AutoScrollPosition.X, Math.Max(0, y));
            Invalidate();
        }

        public void EnsureVisible(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= DataRows.Count)
                return;
            var top = RowTop(rowIndex) + AutoScrollPosition.Y;
            var bottom = top + DataRows[rowIndex].Height;
            if (top < 0)
                SetScrollPos(rowIndex, -1, 0);
            else if (bottom > ClientSize.Height)
                AutoScrollPosition = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y + bottom - ClientSize.Height);
            Invalidate();
        }

        /// <summary>A cell's box in the client area, from the row's current template.</summary>
        public Rectangle GetCellBounds(int rowIndex, int cellIndex)
        {
            if (rowIndex < 0 || rowIndex >= DataRows.Count)
                return Rectangle.Empty;
            var row = DataRows[rowIndex];
            var template = row.Template;
            if (template == null || cellIndex < 0 || cellIndex >= template.CellTemplates.Count)
                return Rectangle.Empty;
            var top = RowTop(rowIndex) + AutoScrollPosition.Y;
            return template.CellTemplates[cellIndex].Place(AutoScrollPosition.X, top, RowWidth, row.Height);
        }

        private int RowWidth
        {
            get { return ClientSize.Width; }
        }

        private int RowTop(int rowIndex)
        {
            var y = 0;
            for (var i = 0; i < rowIndex; i++)
                y += DataRows[i].Height;
            return y;
        }

        private void TemplateAdded(RowTemplate template)
        {
            template.Changed += RowsChanged;
            foreach (var cell in template.CellTemplates)
                cell.Parent = this;
            RowsChanged();
        }

        internal void RowsChanged()
        {
            var height = 0;
            foreach (var row in DataRows)
                height += row.Height;
            AutoScrollMinSize = new Size(0, height);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var y = AutoScrollPosition.Y;
            for (var i = 0; i < DataRows.Count; i++)
            {
                var row = DataRows[i];
                var height = row.Height;
                if (y + height > e.ClipRectangle.Top && y < e.ClipRectangle.Bottom)
                {
                    var template = row.Template;
                    if (template != null)
                    {
                        foreach (var cell in template.CellTemplates)
                            cell.Parent = this;
                        template.DrawRow(g, AutoScrollPosition.X, y, row, RowWidth, height);
                    }
                }
                y += height;
            }
            if (border)
                ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left)
                return;
            var y = AutoScrollPosition.Y;
            for (var i = 0; i < DataRows.Count; i++)
            {
                var height = DataRows[i].Height;
                if (e.Y >= y && e.Y < y + height)
                {
                    ActiveRowIndex = i;
                    var row = DataRows[i];
                    var top = RowTop(i) + AutoScrollPosition.Y;
                    OnRowSelect(new RowEventArgs(row, i));
                    var template = row.Template;
                    if (template != null)
                    {
                        var cellIndex = template.CellAt(new Point(e.X - AutoScrollPosition.X, e.Y - top), RowWidth, row.Height);
                        if (cellIndex >= 0)
                            OnCellClick(new CellEventArgs(row, template.CellTemplates[cellIndex], i, cellIndex, top));
                    }
                    return;
                }
                y += height;
            }
        }

        protected virtual void OnRowSelect(RowEventArgs e)
        {
            var handler = RowSelect;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnCellClick(CellEventArgs e)
        {
            var handler = CellClick;
            if (handler != null)
                handler(this, e);
        }
    }
}
