/*
 * Four instantiation modes; the zero default is SingleInstance.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum InstantiationAction
    {
        SingleInstance = 0,
        InstancePerSave = 1,
        Create = 2,
        Update = 3,
    }
}
