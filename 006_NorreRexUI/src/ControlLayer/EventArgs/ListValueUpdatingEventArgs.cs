/*
 * Event data holding a new list value and the previous one, with a Cancel flag that starts false
 * and that handlers may set.
 */
using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class ListValueUpdatingEventArgs : System.EventArgs
    {
        public ListValueUpdatingEventArgs(ListValue _listValue, ListValue _previousListValue)
        {
            ListValue = _listValue;
            PreviousListValue = _previousListValue;
            Cancel = false;
        }

        public ListValue ListValue { get; set; }
        public ListValue PreviousListValue { get; set; }
        public bool Cancel { get; set; }
    }
}
