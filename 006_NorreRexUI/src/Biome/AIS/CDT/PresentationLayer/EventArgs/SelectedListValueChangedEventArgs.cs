/*
 * Event data carrying the list value that became selected, held in a settable property.
 */
using System;

using NorreRex.Objects;

namespace Biome.AIS.CDT.PresentationLayer.EventArgs
{
    public class SelectedListValueChangedEventArgs : System.EventArgs
    {
        public SelectedListValueChangedEventArgs(ListValue _listValue)
        {
            ListValue = _listValue;
        }

        public ListValue ListValue { get; set; }
    }
}
