// Stand-in for Telerik.WinControls.UI.RadContextMenu and RadMenuItem, on ContextMenuStrip and ToolStripMenuItem.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>A pop-up menu of RadMenuItems.</summary>
    public class RadContextMenu : Component
    {
        private readonly ContextMenuStrip strip = new ContextMenuStrip();

        /// <summary>
        /// Items holds WinForms ToolStripItems in this stub, unlike Telerik's RadContextMenu, whose
        /// Items holds Telerik RadItems.
        /// </summary>
        public ToolStripItemCollection Items
        {
            get { return strip.Items; }
        }

        public void Show(Control control, Point location)
        {
            strip.Show(control, location);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                strip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class RadMenuItem : ToolStripMenuItem
    {
    }
}
