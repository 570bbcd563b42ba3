/*
 * Ensures a client has the two built-in list type groups, creating and persisting whichever is
 * missing.
 */
using System;
using NorreRex.ServerData.Managers;
using NorreRex.Objects;

namespace NorreRex.ServerData.Helpers
{
    public static class ListTypeGroupHelper
    {
        /// <summary>
        /// Names are compared exactly and case-sensitively, so a group called "bypass reason group"
        /// does not count. Each missing group is persisted for the client and also added to
        /// _groups, so the caller's dictionary reflects it without reloading.
        /// </summary>
        internal static void ValidateSystemGroups(Guid _clientGuid, ServerObjectManager _som, BiomeDictionary<ListTypeGroup> _groups)
        {             bool bypassGroupExists = false;            bool unitOfMeasureGroupExists = false;            foreach (ListTypeGroup listTypeGroup in _groups.Values)            {                if (listTypeGroup.Name == "Bypass Reason Group") bypassGroupExists = true;                if (listTypeGroup.Name == "Unit of Measure Group") unitOfMeasureGroupExists = true;            }            if (!bypassGroupExists)            {                var bypassGroup = GetBypassReasonGroup(_clientGuid);                _som.Persist(_clientGuid, bypassGroup, null);                _groups.Add(bypassGroup);            }            if (!unitOfMeasureGroupExists)            {                var unitOfMeasureGroup = GetUnitOfMeasureGroup(_clientGuid);                _som.Persist(_clientGuid, unitOfMeasureGroup, null);                _groups.Add(unitOfMeasureGroup);            }        }

        public static ListTypeGroup GetBypassReasonGroup(Guid _clientGuid)
        {
            // Each call yields a new active group with a fresh GUID, owned by the client through
            // PartyGuid, with sequence number 1 against 2 for the Unit of Measure group.
            var bypassGroup = new ListTypeGroup();            bypassGroup.Name = "Bypass Reason Group";            bypassGroup.Description = "Contains a group of Bypass Reason Lists";            bypassGroup.Active = true;            bypassGroup.Guid = Guid.NewGuid();            bypassGroup.GroupType = NorreRex.Enums.ListTypeGroupType.BypassReason;            bypassGroup.PartyGuid = _clientGuid;            bypassGroup.SequenceNumber = 1;
            return bypassGroup;
        }

        public static ListTypeGroup GetUnitOfMeasureGroup(Guid _clientGuid)
        {
            // The local is named bypassGroup but holds the Unit of Measure group, typed
            // UnitOfMeasure with sequence number 2.
            var bypassGroup = new ListTypeGroup();            bypassGroup.Name = "Unit of Measure Group";            bypassGroup.Description = "Contains a group of Unit of Measure Lists";            bypassGroup.Active = true;            bypassGroup.Guid = Guid.NewGuid();            bypassGroup.GroupType = NorreRex.Enums.ListTypeGroupType.UnitOfMeasure;            bypassGroup.PartyGuid = _clientGuid;            bypassGroup.SequenceNumber = 2;
            return bypassGroup;
        }
    }
}
