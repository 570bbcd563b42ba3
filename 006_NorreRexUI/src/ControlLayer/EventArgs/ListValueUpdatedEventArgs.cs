/*
 * Event data carrying the list value that was updated, in a settable property.
 */
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class ListValueUpdatedEventArgs : System.EventArgs
    {
        public ListValueUpdatedEventArgs(ListValue _listValue)
        {
            ListValue = _listValue;
        }

        public ListValue ListValue { get; set; }
    }
}
