/*
 * Carries a fixed type name and a settable Type that handlers can fill in.
 */
using System;

namespace NorreRex.Objects.EventArguments
{
    public class FindTypeEventArgs : EventArgs
    {
        public FindTypeEventArgs(String _typeName)
        {
            TypeName = _typeName;
        }

        public String TypeName { get; private set; }
        public Type Type { get; set; }
    }
}
