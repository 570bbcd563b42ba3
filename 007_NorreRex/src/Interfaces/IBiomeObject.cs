/*
 * Contract for objects with a settable Guid and a modification state.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Interfaces
{
    public interface IBiomeObject
    {
        Guid Guid { get; set; }
        ObjectState ModifyState { get; set; }
    }
}
