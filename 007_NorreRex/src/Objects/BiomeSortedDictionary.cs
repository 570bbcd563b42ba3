/*
 * Adds to BiomeDictionary an ordered view of its values, built by
 * ListHelper.GetListSortedBySequence for items that carry a SequenceNumber.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using NorreRex.Interfaces;
using NorreRex.Helpers;



namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeSortedDictionary<U> : BiomeDictionary<U> where U : AbstractObject, ISequenceObject
    {
        public List<U> getList()
        {
            var mySortedList = ListHelper.GetListSortedBySequence<U>(this);
            // Copies the items into a new List, so callers get a List<U> they can change freely.
            List<U> mysortedPartyBindings = new List<U>();
            foreach (U item in mySortedList)
            {
                mysortedPartyBindings.Add(item);
            }
            return mysortedPartyBindings;
        }

        public IList<U> getIList()
        {
            return getList();
        }
    }
}
