/*
 * Event data pairing the primary and secondary list values involved in a merge, both set at
 * construction.
 */
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class ListValueMergedEventArgs : System.EventArgs
    {
        public ListValueMergedEventArgs(ListValue _primary, ListValue _secondary)
        {
            PrimaryList = _primary;
            SecondaryList = _secondary;
        }

        public ListValue PrimaryList { get; set; }
        public ListValue SecondaryList { get; set; }
    }
}
