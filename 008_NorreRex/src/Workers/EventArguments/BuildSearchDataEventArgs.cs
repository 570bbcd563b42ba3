/*
 * Event data carrying one modified AbstractObject; the internal constructor lets only this
 * assembly create it.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Workers.EventArguments
{
    public class BuildSearchDataEventArgs : EventArgs
    {
        #region properties

        public AbstractObject ItemModified { get; private set; }

        #endregion

        #region Constructor

        internal BuildSearchDataEventArgs(AbstractObject abstractObject)
        {
            this.ItemModified = abstractObject;
        }

        #endregion
    }
}
