/*
 * Plugin kinds, implicitly numbered: Integration is zero, EventHandler one and InputType two.
 */
using System;

namespace NorreRex.Enums
{
    public enum PluginType
    {
        Integration,
        EventHandler,
        InputType
    }
}
