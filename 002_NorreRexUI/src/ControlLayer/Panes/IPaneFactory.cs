/*
 * Creates a pane from a Type and context, and attaches a created pane to a SlidingPane.
 */
using System;
using NorreRex.UI.InterfaceLayer.SlidingPane;

namespace NorreRex.UI.ControlLayer.Panes
{
    public interface IPaneFactory
    {
        PaneBase CreateInstance(Type _type, object _context);
        void AddPaneToSlidingPane(SlidingPane _pane, PaneBase _paneBase);
    }
}
