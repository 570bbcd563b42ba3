/*
 * Gives an object an optional parent Guid; null means none is set.
 */
using System;

namespace NorreRex.Interfaces
{
    public interface IHasParent
    {
        System.Guid? ParentObjectGuid { get; set; }
    }
}
