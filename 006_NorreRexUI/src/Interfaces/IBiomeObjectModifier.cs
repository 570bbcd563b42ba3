/*
 * Takes an IBiomeObject through Initialize and exposes one read-only. Its events report object
 * changes and name changes, the latter carrying a string message.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Objects.EventArguments;

using NorreRex.UI.ControlLayer.EventArgs;

namespace NorreRex.UI.Interfaces
{
    public interface IBiomeObjectModifier
    {
        IBiomeObject BiomeObject { get; }

        event EventHandler<BiomeObjectChangedEventArgs> ObjectChanged;
        event EventHandler<StringMessageEventArgs> NameChanged;

        void Initialize(IBiomeObject _biomeObject);
    }
}
