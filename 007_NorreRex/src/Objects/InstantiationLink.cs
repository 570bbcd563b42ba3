/*
 * Serializable record that links a source object to a destination object, each with its object
 * type, under one keyset and workflow step.
 */
using System;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    [Serializable]
    public class InstantiationLink : AbstractObject
    {
        public Guid KeysetGuid { get; set; }
        public Guid WorkflowStepGuid { get; set; }
        public Guid SourceGuid { get; set; }
        public Guid DestinationGuid { get; set; }
        public BiomeObjectTypeID SourceObjectTypeID { get; set; }
        public BiomeObjectTypeID DestinationObjectTypeID { get; set; }
    }

}
