/*
 * Carries no data; raising the event is the only information it conveys.
 */
using System;

using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.UI.Managers;

namespace NorreRex.UI.ControlLayer.EventArgs
{
    public class NodeChangedEventArgs : System.EventArgs
    {
        public NodeChangedEventArgs()
        {
        }
    }
}
