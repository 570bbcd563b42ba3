/*
 * Carries a read-only Type and a settable Instance, letting handlers hand back an object.
 */
using System;

namespace NorreRex.Objects.EventArguments
{
    public class FindInstanceEventArgs : EventArgs
    {
        public FindInstanceEventArgs(Type _type)
        {
            Type = _type;
        }

        public Type Type { get; private set; }
        public Object Instance { get; set; }
    }
}
