/*
 * Event data carrying the list of updated list values, passed by reference in a settable property.
 */
using System;
using System.Collections.Generic;

using NorreRex.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class ListValuesUpdatedEventArgs : System.EventArgs
    {
        public ListValuesUpdatedEventArgs(List<ListValue> _listValues)
        {
            ListValues = _listValues;
        }

        public List<ListValue> ListValues { get; set; }
    }
}
