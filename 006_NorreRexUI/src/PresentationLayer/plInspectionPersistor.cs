/*
 * Persists inspections and manages their status and type lists. PersistInspection saves through
 * DocInstanceManager, records the inspection as recent, and removes it from the in-memory list of
 * recent incomplete inspections once its status is no longer Incomplete. SetStatus derives an
 * inspection's status from its child forms. FilterByA2ESettings narrows an inspection type list to
 * active types that are covered by the current user's party assignments.
 */
using System;
using System.Collections.Generic;
using NorreRex;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Helpers;
using NorreRex.Enums;
using NorreRex.Local.Enums;
using Status = NorreRex.Objects.Constants.Status;

namespace NorreRex.UI.PresentationLayer
{
  public abstract class plInspectionPersistor : PresentationLayerBase
  {
    public static bool PersistInspection(Inspection _inspection, InspectionType _inspectionType)
    {
      try
      {
        DocInstanceManager instanceManager = Core.DocInstanceManager;
        instanceManager.Persist(_inspection, _inspectionType);
        // Runs only after Persist succeeds; if a later step throws, the method returns false even
        // though the save has already happened.
        plRecentInspectionCache.AddRecentInspection(_inspection.Guid);

        if (_inspection.Status != Status.Incomplete)
          Core.MemoryCachedObjects.RemoveRecentObject(_inspection.Guid, Core.MemoryCachedObjects.RecentIncompleteInspections);
      }
      catch (Exception exc)
      {
        TraceFileHelper.Exception(exc);
        return false;
      }

      return true;
    }

    public Status SetStatus(Inspection _iInspection)
    {
      // The first Incomplete child decides the result; an inspection with no children is marked
      // Complete.
      foreach (IDocument iSubDoc in _iInspection.ChildDocuments.Values)
      {
        Form form = (Form)iSubDoc;
        if (form.Status == Status.Incomplete)
        {
          _iInspection.Status = Status.Incomplete;
          return _iInspection.Status;
        }
      }
      _iInspection.Status = Status.Complete;
      return _iInspection.Status;
    }

    protected void FilterByA2ESettings(ref List<IDocumentType> _lInspectionTypes)
    {
      try
      {
        Party party;

        Guid nPartyGuid = Core.MemoryCachedObjects.CurrentSystemUser.PartyGuid;
        // A user whose party is the root party is checked against the lite client party instead of
        // a party lookup.
        if (nPartyGuid == Core.MemoryCachedObjects.CurrentSystemUser.RootPartyGuid)
          party = Core.PartyManager.GetClientLite();
        else
          party = Core.PartyManager.GetParty(nPartyGuid);

        // With no assignments the list is left untouched, so inactive types are kept as well.
        if (party.ItemInstanceAssignments.Count == 0) //if no assignments exist do nothing
          return;

        // review all inspection types
        for (int i = 0; i < _lInspectionTypes.Count; i++)
        {
          IDocumentTypeGroup inspectionTypeGroup = _lInspectionTypes[i];
          bool bContainsInA2E = false;

          // review all party assignmnets
          foreach (ItemInstanceAssignment itemInstAssignment in party.ItemInstanceAssignments.Values)
          {
            bContainsInA2E = PartyHelper.AssignemntContainsObjectTypeGuid(itemInstAssignment, inspectionTypeGroup.Guid);
            if (bContainsInA2E)
              break;
          }

          // A type is dropped when no assignment covers its Guid or when it is inactive.
          if (!bContainsInA2E || !inspectionTypeGroup.Active)
          {
            _lInspectionTypes.RemoveAt(i);
            // Stepping back re-checks index i, which now holds the next element; after removing
            // index 2, the item that was at 3 is examined at 2.
            i--;
          }
        }
      }
      catch (Exception exc)
      {
        // Exceptions are swallowed, so the list may be left partly filtered.
        TraceFileHelper.Exception(exc);
      }
    }

    public bool CanAddForms(Guid _nFormTypeGroupId)
    {
      // Any non-null type group lookup allows forms to be added.
      if (Core.DocTypeManager.GetDocTypeGroupUltraLite(_nFormTypeGroupId) != null)
        return true;
      else
        return false;
    }
  }
}
