/*
 * Exposes a read-write IBiomeObject and a read-only Guid on an implementer.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.UI.ControlLayer.Interfaces
{
    public interface IInternalObject
    {
        IBiomeObject InternalObject { get; set; }
        Guid Guid { get; }
    }
}
