/*
 * Event data that hands subscribers a BiomeDictionary of SystemUser objects. Only this assembly
 * can construct it, and handlers cannot replace the property.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class SystemUserUpdatedEventArgs : EventArgs
    {
        internal SystemUserUpdatedEventArgs(BiomeDictionary<SystemUser> systemUsers)
        {
            SystemUsers = systemUsers;
        }

        public BiomeDictionary<SystemUser> SystemUsers { get; private set; }
    }
}
