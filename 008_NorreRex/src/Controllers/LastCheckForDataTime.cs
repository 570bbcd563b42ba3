/*
 * Holds, for each kind of server data (list type groups, list types, client updates, child
 * parties, system users, items, inspections, integration mappings), the time it was last checked.
 */
using System;

namespace NorreRex.Controllers
{
    public class LastCheckForDataTime
    {
        public DateTime LastCheckForListTypeGroupTimer { get; set; }
        public DateTime LastCheckForListTypesTimer { get; set; }
        public DateTime LastCheckForUpdatedClientTimer { get; set; }
        public DateTime LastCheckForNewChildPartiesTimer { get; set; }
        public DateTime LastCheckForNewSystemUserTimer {get; set; }
        public DateTime LastCheckForNewItemsTimer { get; set; }
        public DateTime LastCheckForInspectionsTimer { get; set; }
        public DateTime LastCheckForIntegrationMappingTimer { get; set; }
    }
}
