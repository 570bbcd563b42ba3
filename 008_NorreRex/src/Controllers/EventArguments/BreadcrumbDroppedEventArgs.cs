/*
 * Event data that holds the Position just recorded as a breadcrumb. PositionController.DropCrumb
 * creates it when it raises BreadcrumbDropped.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class BreadcrumbDroppedEventArgs : EventArgs
    {
        internal BreadcrumbDroppedEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; private set; }
    }
}
