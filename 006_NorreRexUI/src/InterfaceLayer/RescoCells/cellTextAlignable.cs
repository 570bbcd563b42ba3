/*
 * Measures the cell's constant text, wrapped to the cell's width, and returns a rectangle at the
 * cell's top-left corner sized to fit that text.
 */
namespace NorreRex.UI.InterfaceLayer.RescoCells
{
    public class cellTextAlignable : cellText, ICellAlignable
    {
        public System.Drawing.Rectangle GetFinalDimensions()
        {
            System.Drawing.SizeF metricBounds;
            System.Drawing.Rectangle final;
            string text = this.CellSource.ConstantData;
            System.Drawing.Graphics g = this.Parent.CreateGraphics();
            metricBounds = g.MeasureString(text, this.TextFont, this.Bounds.Width);
            // Adds four pixels of height, so a measured 15.6 becomes 19.6, which the int cast
            // below truncates to 19.
            metricBounds.Height += 4;
            final = new System.Drawing.Rectangle(this.Bounds.Left, this.Bounds.Top, (int)metricBounds.Width, (int)metricBounds.Height);
            g.Dispose();
            return final;
        }
    }
}
