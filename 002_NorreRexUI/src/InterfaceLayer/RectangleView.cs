/*
 * Draws a colour swatch, framed in dark grey when checked, and groups swatches by name so that
 * checking one unchecks the rest. The group registry is a static dictionary shared by all
 * instances: each constructor adds its view to its group's list, and only RemoveViewsofGroup takes
 * views out, disposing every view of that group.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Views;

using NorreRex.UI.Helpers;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// A colour swatch. Swatches sharing a group name act like radio buttons: checking one
    /// unchecks the others. RemoveViewsofGroup forgets (and disposes) a whole group.
    /// </summary>
    public class RectangleView : View
    {
        /// <summary>
        /// Static, so group membership outlives any one page; views stay here until their whole
        /// group is removed.
        /// </summary>
        private static Dictionary<string, List<RectangleView>> m_groups = new Dictionary<string, List<RectangleView>>();

        private const int BORDER_WIDTH = 4; //in DP

        private Paint m_paint = new Paint();
        private string m_group;
        private bool m_checked;

        public Color Color { get; private set; }

        public bool Checked
        {
            get { return this.m_checked; }
            set
            {
                // Only checking touches the other swatches; unchecking affects just this one, so a
                // group can end up with none checked.
                if (value)
                {
                    // Throws KeyNotFoundException if this view's group has already been removed.
                    foreach (RectangleView other in m_groups[this.m_group])
                    {
                        if (other != this && other.m_checked)
                        {
                            other.m_checked = false;
                            other.Invalidate();
                        }
                    }
                }
                this.m_checked = value;
                this.Invalidate();
            }
        }

        public RectangleView(Context _context, Color _color, string _group) : base(_context)
        {
            this.Color = _color;
            this.m_group = _group;

            if (!m_groups.ContainsKey(_group))
            {
                m_groups[_group] = new List<RectangleView>();
            }
            m_groups[_group].Add(this);
        }

        public static void RemoveViewsofGroup(string _group)
        {
            List<RectangleView> views;
            if (m_groups.TryGetValue(_group, out views))
            {
                // The group leaves the registry before its views are disposed.
                m_groups.Remove(_group);
                foreach (RectangleView view in views)
                {
                    view.Dispose();
                }
            }
        }

        protected override void OnDraw(Canvas _canvas)
        {
            base.OnDraw(_canvas);

            int border = GuiUtility.ScaledInt(BORDER_WIDTH, this.Context);
            // The frame comes from painting the whole view dark grey and then drawing the colour
            // inset by border on every side, which leaves a grey ring of that width.
            if (this.m_checked)
            {
                this.m_paint.Color = Color.DarkGray;
                _canvas.DrawRect(0, 0, this.Width, this.Height, this.m_paint);
            }
            this.m_paint.Color = this.Color;
            _canvas.DrawRect(border, border, this.Width - border, this.Height - border, this.m_paint);
        }

        protected override void Dispose(bool _disposing)
        {
            if (_disposing && this.m_paint != null)
            {
                this.m_paint.Dispose();
                this.m_paint = null;
            }
            base.Dispose(_disposing);
        }
    }
}
