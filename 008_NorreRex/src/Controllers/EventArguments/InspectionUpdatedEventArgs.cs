/*
 * Event data that hands subscribers a BiomeDictionary of Inspection objects. Only this assembly
 * can construct it, and handlers cannot replace the dictionary property.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class InspectionUpdatedEventArgs : EventArgs
    {
        internal InspectionUpdatedEventArgs(BiomeDictionary<Inspection> inspections)
        {
            Inspections = inspections;
        }

        public BiomeDictionary<Inspection> Inspections { get; private set; }
    }
}
