using DevExpress.XtraEditors;

namespace NorreRex.UI.InterfaceLayer
{
    /// <summary>
    /// A small button that shows only its image (no caption), e.g. the delete cross of a
    /// condition row.
    /// </summary>
    public class DXImageButton : SimpleButton
    {
        public DXImageButton()
        {
            this.Text = string.Empty;
        }
    }
}
