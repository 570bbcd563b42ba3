/*
 * Declares the handler signature for node-activated events, taking NodeActivatedEventArgs.
 */
using System;
using System.Windows.Forms;

using NorreRex.UI.InterfaceLayer.Trees;

namespace Biome.AIS.CDT.PresentationLayer.EventArgs
{
    public delegate void NodeActivatedEventHandler(object sender, NodeActivatedEventArgs e);
}
