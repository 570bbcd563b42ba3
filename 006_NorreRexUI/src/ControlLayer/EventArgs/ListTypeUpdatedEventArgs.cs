/*
 * Event data carrying the list type that was updated, in a settable property.
 */
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class ListTypeUpdatedEventArgs : System.EventArgs
    {
        public ListTypeUpdatedEventArgs(ListType _listType)
        {
            ListType = _listType;
        }

        public ListType ListType { get; set; }
    }
}
