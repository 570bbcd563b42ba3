/*
 * Carries a fixed method name plus settable Instance and Method properties, so handlers can hand
 * back a Delegate for that name.
 */
using System;

namespace NorreRex.Objects.EventArguments
{
    public class FindInstanceMethodEventArgs : EventArgs
    {
        public FindInstanceMethodEventArgs(Object _instance, String _methodName)
        {
            Instance = _instance;
            MethodName = _methodName;
        }

        public String MethodName { get; private set; }
        public Object Instance { get; set; }
        public Delegate Method { get; set; }
    }
}
