/*
 * Gives an object a settable Name and Description string.
 */
using System;

namespace NorreRex.Interfaces
{
    public interface INamedObject
    {
        String Name { get; set; }
        String Description { get; set; }
    }
}
