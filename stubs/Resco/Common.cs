// Stand-in for the parts the Resco controls share: cells, cell sources, cell collections and templates that draw a record (a list row or a tree node).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Resco.Controls
{
    /// <summary>A record a template draws: a list row, a tree node or a combo item.</summary>
    internal interface IRecord
    {
        object GetValue(int column);
    }

    /// <summary>Where a cell takes its value: a column of the record or constant text.</summary>
    public class CellSource
    {
        public CellSource()
        {
            ColumnIndex = -1;
        }

        public int ColumnIndex { get; set; }
        public string ConstantData { get; set; }

        internal object Resolve(IRecord record)
        {
            if (record != null && ColumnIndex >= 0)
                return record.GetValue(ColumnIndex);
            return ConstantData;
        }
    }

    /// <summary>
    /// One cell of a template: a box placed in the row (a width or height of -1 stretches it to
    /// the row's edge) showing the value its CellSource picks from the record.
    /// </summary>
    public abstract class CellBase
    {
        private Rectangle bounds = new Rectangle(0, 0, -1, 16);

        protected CellBase()
        {
            CellSource = new CellSource();
            Visible = true;
            ForeColor = Color.Black;
            BackColor = Color.Transparent;
        }

        public string Name { get; set; }
        public string DesignName { get; set; }
        public AnchorStyles Anchor { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public bool Visible { get; set; }
        public CellSource CellSource { get; private set; }

        public Rectangle Bounds
        {
            get { return bounds; }
            set { bounds = value; }
        }

        public Point Location
        {
            get { return bounds.Location; }
            set { bounds.Location = value; }
        }

        public Size Size
        {
            get { return bounds.Size; }
            set { bounds.Size = value; }
        }

        internal abstract bool FlatBorder { get; }

        /// <summary>The cell's box in a row drawn at (x, y) with the given size.</summary>
        internal Rectangle Place(int x, int y, int width, int height)
        {
            var w = bounds.Width < 0 ? width - bounds.X : bounds.Width;
            var h = bounds.Height < 0 ? height - bounds.Y : bounds.Height;
            return new Rectangle(x + bounds.X, y + bounds.Y, Math.Max(0, w), Math.Max(0, h));
        }

        internal void Draw(Graphics gr, Rectangle drawbounds, IRecord record)
        {
            if (!Visible || drawbounds.Width <= 0 || drawbounds.Height <= 0)
                return;
            if (BackColor.A > 0)
                using (var brush = new SolidBrush(BackColor))
                    gr.FillRectangle(brush, drawbounds);
            DrawContent(gr, drawbounds, CellSource.Resolve(record));
            DrawBorder(gr, drawbounds);
        }

        /// <summary>Draws the value; a Color fills the box, an Image is drawn, anything else is written.</summary>
        internal virtual void DrawContent(Graphics gr, Rectangle drawbounds, object value)
        {
        }

        protected virtual void DrawBorder(Graphics gr, Rectangle drawbounds)
        {
            if (!FlatBorder)
                return;
            using (var pen = new Pen(SystemColors.ControlDark))
                gr.DrawRectangle(pen, drawbounds.X, drawbounds.Y, drawbounds.Width - 1, drawbounds.Height - 1);
        }

        internal static void DrawText(Graphics gr, Rectangle drawbounds, object value, Font font, Color color)
        {
            var text = value == null ? null : Convert.ToString(value);
            if (string.IsNullOrEmpty(text))
                return;
            TextRenderer.DrawText(gr, text, font ?? Control.DefaultFont, drawbounds, color, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
        }

        internal static void DrawImage(Graphics gr, Rectangle drawbounds, object value, ImageList imageList, bool autoResize)
        {
            Image image = value as Image;
            if (value is Color)
            {
                using (var brush = new SolidBrush((Color)value))
                    gr.FillRectangle(brush, drawbounds);
                return;
            }
            if (image == null && imageList != null && value != null && !(value is string))
            {
                int index;
                try
                {
                    index = Convert.ToInt32(value);
                }
                catch (Exception)
                {
                    return;
                }
                if (index >= 0 && index < imageList.Images.Count)
                    image = imageList.Images[index];
            }
            if (image == null)
                return;
            if (autoResize)
            {
                // Fits the image into the cell, keeping its proportions.
                var scale = Math.Min((float)drawbounds.Width / image.Width, (float)drawbounds.Height / image.Height);
                var w = (int)(image.Width * scale);
                var h = (int)(image.Height * scale);
                gr.DrawImage(image, drawbounds.X + (drawbounds.Width - w) / 2, drawbounds.Y + (drawbounds.Height - h) / 2, w, h);
            }
            else
            {
                var state = gr.Save();
                gr.SetClip(drawbounds);
                gr.DrawImage(image, drawbounds.X, drawbounds.Y, image.Width, image.Height);
                gr.Restore(state);
            }
        }
    }

    /// <summary>The cells of a template, in drawing order; found by index or by Name.</summary>
    public class CellCollection<TCell> : IEnumerable<TCell> where TCell : CellBase
    {
        private readonly List<TCell> cells = new List<TCell>();
        private readonly Action changed;

        internal CellCollection(Action changed)
        {
            this.changed = changed;
        }

        public int Count
        {
            get { return cells.Count; }
        }

        public TCell this[int index]
        {
            get { return cells[index]; }
        }

        public TCell this[string name]
        {
            get { return cells.Find(c => c.Name == name); }
        }

        public void Add(TCell cell)
        {
            cells.Add(cell);
            changed();
        }

        public int IndexOf(TCell cell)
        {
            return cells.IndexOf(cell);
        }

        public IEnumerator<TCell> GetEnumerator()
        {
            return cells.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The templates of a control, addressed by index or Name.</summary>
    public class TemplateCollection<TTemplate> : IEnumerable<TTemplate> where TTemplate : class
    {
        private readonly List<TTemplate> templates = new List<TTemplate>();
        private readonly Action<TTemplate> added;

        internal TemplateCollection(Action<TTemplate> added)
        {
            this.added = added;
        }

        public int Count
        {
            get { return templates.Count; }
        }

        public TTemplate this[int index]
        {
            get { return index >= 0 && index < templates.Count ? templates[index] : null; }
        }

        public void Add(TTemplate template)
        {
            templates.Add(template);
            added(template);
        }

        public IEnumerator<TTemplate> GetEnumerator()
        {
            return templates.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The layout of one kind of row: its height, background and cells. Draws a record by filling
    /// the background and drawing each cell in its place.
    /// </summary>
    public abstract class TemplateBase<TCell> where TCell : CellBase
    {
        private int height = 16;

        protected TemplateBase()
        {
            BackColor = Color.Transparent;
            ForeColor = Color.Black;
            CellTemplates = new CellCollection<TCell>(OnChanged);
        }

        internal event Action Changed;

        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public CellCollection<TCell> CellTemplates { get; private set; }

        public int Height
        {
            get { return height; }
            set
            {
                height = value;
                OnChanged();
            }
        }

        internal void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
                handler();
        }

        internal virtual void FillBackground(Graphics gr, Rectangle row)
        {
            if (BackColor.A > 0)
                using (var brush = new SolidBrush(BackColor))
                    gr.FillRectangle(brush, row);
        }

        internal void DrawRecord(Graphics gr, int xOffset, int yOffset, IRecord record, int width, int height)
        {
            FillBackground(gr, new Rectangle(xOffset, yOffset, width, height));
            foreach (var cell in CellTemplates)
                cell.Draw(gr, cell.Place(xOffset, yOffset, width, height), record);
        }

        /// <summary>The cell under a point given relative to the row's top-left corner, or -1.</summary>
        internal int CellAt(Point point, int width, int height)
        {
            for (var i = CellTemplates.Count - 1; i >= 0; i--)
                if (CellTemplates[i].Visible && CellTemplates[i].Place(0, 0, width, height).Contains(point))
                    return i;
            return -1;
        }
    }

    /// <summary>Fills a rectangle with a four-stop gradient running across or down it.</summary>
    internal static class Gradient
    {
        public static void Fill(Graphics gr, Rectangle rect, Color start, Color middle1, Color middle2, Color end, bool vertical)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (var brush = new LinearGradientBrush(rect, start, end, vertical ? LinearGradientMode.Vertical : LinearGradientMode.Horizontal))
            {
                brush.InterpolationColors = new ColorBlend
                {
                    Colors = new[] { start, middle1, middle2, end },
                    Positions = new[] { 0f, 1f / 3, 2f / 3, 1f }
                };
                gr.FillRectangle(brush, rect);
            }
        }
    }
}
