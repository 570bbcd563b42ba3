/*
 * Exposes a Removable flag, a Removing event whose handlers can set Handled, and Removed.
 */
using System;
using System.ComponentModel;

namespace NorreRex.UI.Interfaces
{
    public interface IRemovable
    {
        bool Removable { get; set; }
        event HandledEventHandler Removing;
        event EventHandler Removed;
    }
}
