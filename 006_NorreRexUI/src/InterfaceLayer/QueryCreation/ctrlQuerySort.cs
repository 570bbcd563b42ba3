/*
 * Read-only grid showing question name, sort order and sequence columns.
 */
using System.Windows.Forms;

namespace NorreRex.UI.InterfaceLayer.QueryCreation
{
    public partial class ctrlQuerySort : UserControl
    {
        public ctrlQuerySort()
        {
            InitializeComponent();
        }
    }
}
