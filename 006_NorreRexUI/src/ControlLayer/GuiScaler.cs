/*
 * A base form whose two virtual scale properties return float.MaxValue until a derived form
 * overrides them.
 */
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DevExpress.XtraLayout;
using DevExpress.Utils;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer
{
	public class GuiScaler : Form
	{
        public virtual float ScaleDiffFromDesign
        {
            get { return float.MaxValue; }
        }

        public virtual float DPIScaleDiffFromDesign
        {
            get { return float.MaxValue; }
        }
	}
}
