/*
 * Cancellable event data carrying a priority list item; Cancel comes from CancelEventArgs and
 * starts false.
 */
using System;
using System.ComponentModel;

using NorreRex.UI.Objects;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class PriorityListItemEventArgs : System.ComponentModel.CancelEventArgs
    {
        public PriorityListItemEventArgs(PriorityListItem _listItem)
        {
            ListItem = _listItem;
        }

        public PriorityListItem ListItem { get; set; }
    }
}
