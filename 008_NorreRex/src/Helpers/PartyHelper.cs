/*
 * Works out which item instance assignments a party inherits from its ancestors and merges them
 * into its own. GetParentList walks up the parent chain and puts the client party in place of the
 * root. GetInheritedInstanceAssignments folds each ancestor's assignments into one dictionary
 * through CombineInstanceAssignments. GetTotalInstanceAssignments then merges that result into the
 * child's own dictionary. A merged query either appends to a child query that names it as parent
 * or is added as a new assignment. AssignemntContainsObjectTypeGuid searches an assignment tree
 * for an object type guid.
 */
using System;
using System.Collections.Generic;
using NorreRex.Controllers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
    public static class PartyHelper
    {
        /// <summary>
        /// Builds the union of all ancestor assignments for a child party. On any exception it logs
        /// and returns null rather than a partial dictionary.
        /// </summary>
        public static BiomeDictionary<ItemInstanceAssignment> GetInheritedInstanceAssignments(MobileCoreController _mcc, IItemInstanceAssignable _assignableChild)
        {
            try
            {
                // A child that is not a Party becomes null here, so GetParentList fails and logs,
                // and the foreach below then throws into the catch.
                Party partyChild = _assignableChild as Party;
                List<Party> parentList = GetParentList(_mcc, partyChild);

                BiomeDictionary<ItemInstanceAssignment> returnDictionary = new BiomeDictionary<ItemInstanceAssignment>();
                // Parents arrive nearest first, so the nearest parent's queries enter the
                // dictionary first and farther ancestors are matched against them.
                foreach (Party parentParty in parentList)
                {
                    CombineInstanceAssignments(parentParty.ItemInstanceAssignments, ref returnDictionary);
                }

                return returnDictionary;
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return null;
        }

        /// <summary>
        /// Combines the inherited assignments into the child's own assignments.
        /// </summary>
        /// <param name="_mcc"></param>
        /// <param name="_assignableChild"></param>
        public static void GetTotalInstanceAssignments(MobileCoreController _mcc, ref IItemInstanceAssignable _assignableChild)
        {
            try
            {
                BiomeDictionary<ItemInstanceAssignment> inheritedAssignments = GetInheritedInstanceAssignments(_mcc, _assignableChild);
                BiomeDictionary<ItemInstanceAssignment> assignments = _assignableChild.ItemInstanceAssignments;
                CombineInstanceAssignments(inheritedAssignments, ref assignments);
                // When the child already had a dictionary, CombineInstanceAssignments added to
                // that same object and nothing needs assigning back. Only a dictionary it newly
                // created has to be stored on the child.
                if (_assignableChild.ItemInstanceAssignments == null)
                {
                    _assignableChild.ItemInstanceAssignments = assignments;
                }
                
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
                // Unlike the other methods here, failures are logged and then rethrown to the
                // caller.
                throw;                
            }
        }

        /// <summary>
        /// Merges each inherited assignment into _assignments, creating _assignments if it is null.
        /// A query is appended to the first child whose ParentQueryGuid equals its Guid; otherwise
        /// it is added as a new assignment. A null _inheritedAssignments leaves _assignments
        /// untouched, even when it is null.
        /// </summary>
        public static void CombineInstanceAssignments(BiomeDictionary<ItemInstanceAssignment> _inheritedAssignments, ref BiomeDictionary<ItemInstanceAssignment> _assignments)
        {
            if (_inheritedAssignments != null)
            {
                if (_assignments == null)
                {
                    _assignments = new BiomeDictionary<ItemInstanceAssignment>();
                }

                foreach (ItemInstanceAssignment parentInstanceAssignment in _inheritedAssignments.Values)
                {
                    // Inherited assignments without a query are skipped entirely.
                    if (parentInstanceAssignment.Query != null)
                    {
                        bool foundParent = false;
                        foreach (ItemInstanceAssignment childInstanceAssignment in _assignments.Values)
                        {
                            if (childInstanceAssignment.Query != null)
                            {
                                // A child query with a null or empty ParentQueryGuid can never
                                // take an inherited query.
                                if (childInstanceAssignment.Query.ParentQueryGuid != null && childInstanceAssignment.Query.ParentQueryGuid != Guid.Empty)
                                {
                                    if (parentInstanceAssignment.Query.Guid == childInstanceAssignment.Query.ParentQueryGuid)
                                    {
                                        foundParent = true;
                                        childInstanceAssignment.Query.Append(parentInstanceAssignment.Query);                                        
                                        // Only the first matching child gets the appended query,
                                        // even if several name the same parent.
                                        break;
                                    }
                                }
                            }
                        }

                        // Example: a parent query G with no matching child is added with
                        // ParentQueryGuid set to G. A later ancestor query whose Guid is also G
                        // then appends to it instead of being added a second time.
                        if (!foundParent)
                        {
                            ItemInstanceAssignment newAssignment = new ItemInstanceAssignment { Query = parentInstanceAssignment.Query };
                            // Preserve guid origin
                            newAssignment.Query.ParentQueryGuid = newAssignment.Query.Guid;
                            newAssignment.ChildAssignments = parentInstanceAssignment.ChildAssignments;
                            // The assignment gets a new guid of its own while its query keeps the
                            // original guid.
                            newAssignment.Guid = Guid.NewGuid();
                            _assignments.Add(newAssignment);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the list of parent parties of _childParty, ordered from the nearest parent upwards
        /// </summary>
        /// <param name="_mcc"></param>
        /// <param name="_childParty"></param>
        /// <returns></returns>
        public static List<Party> GetParentList(MobileCoreController _mcc, Party _childParty)
        {
            try
            {
                List<Party> parentPartyList = new List<Party>();

                Party currentParty = _childParty;

                // Walks upward until a party has no parent guid. Example: for child C, parent P
                // and root R, P is added, P's parent equals its root guid, so the client party is
                // added and the walk ends, giving [P, client].
                while (currentParty.ParentPartyGuid != null && currentParty.ParentPartyGuid != Guid.Empty)
                {
                    //If we hit the root party, then we grab the client party to use instead.  
                    if (currentParty.ParentPartyGuid == currentParty.RootPartyGuid)
                    {
                        // The root party itself is never put in the list; the lightweight client
                        // party takes its place and ends the walk.
                        Party clientParty = _mcc.PartyManager.GetClientLite();
                        parentPartyList.Add(clientParty);
                        break;
                    }
                    else
                    {
                        currentParty = _mcc.PartyManager.GetParty((Guid)currentParty.ParentPartyGuid);
                        // A parent that cannot be loaded ends the walk, and the parties found so
                        // far are returned.
                        if (currentParty == null)
                            break;

                        parentPartyList.Add(currentParty);
                    }
                }

                return parentPartyList;

            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return null;
        }

        /// <summary>
        /// Recursively looks at the child assignments to see if they or their children have a perticular object type guid.
        /// </summary>
        /// <param name="assignment"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        public static bool AssignemntContainsObjectTypeGuid(ItemInstanceAssignment assignment, Guid guid)
        {
            // Depth-first search that returns true on the first hit, checking the assignment's own
            // query before its children.
            if(assignment.Query.ObjectTypeGuids.Contains(guid))
                return true;

            foreach(ItemInstanceAssignment childAssignment in assignment.ChildAssignments)
            {
                if (AssignemntContainsObjectTypeGuid(childAssignment, guid))
                    return true;
            }

            return false;
        }
    }
}
