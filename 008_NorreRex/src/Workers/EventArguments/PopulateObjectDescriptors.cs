 /*
  * Event arguments that pair a DataObject with its AbstractObject. Only code in the same assembly
  * can create one, and handlers can read both values but cannot replace them.
  */
 using System;
using NorreRex.LocalStorage.DAOs;
using NorreRex.Enums;
using NorreRex.Factories;
using NorreRex.Objects;
using NorreRex.Helpers;
using NorreRex.QueryFramework;
using NorreRex.Security;
using NorreRex.Objects.Constants;
using NorreRex.LocalStorage.Managers;

namespace NorreRex.Workers.EventArguments
{
    public class PopulateObjectDescriptors : EventArgs
    {
        internal PopulateObjectDescriptors(DataObject dataObject, AbstractObject abstractObject)
        {
            AbstractObject = abstractObject;
            DataObject = dataObject;
        }

        public AbstractObject AbstractObject { get; private set; }
        public DataObject DataObject { get; private set; }
    }
}
