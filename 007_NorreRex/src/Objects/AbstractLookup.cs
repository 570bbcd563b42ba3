/*
 * Base for lookup records: each subclass supplies its TableName, and every instance carries a
 * party Guid, a name and a description on top of the AbstractObject state.
 */
using System;

namespace NorreRex.Objects
{
    [Serializable]
    public abstract class AbstractLookup : AbstractObject, NorreRex.Interfaces.INamedObject
    {
        /// <summary>
        /// This must be overridden
        /// </summary>
        public abstract string TableName { get; }

        #region IBiomeObject Implementation
        public Guid PartyGuid { get; set; } 
        public string Name { get; set; }
        public string Description { get; set; }
        #endregion //IBiomeObject Implementation

    }
}
