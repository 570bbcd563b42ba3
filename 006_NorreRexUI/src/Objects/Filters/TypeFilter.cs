using System;
using System.Collections.Generic;
using System.Linq;

using NorreRex.UI.Helpers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Managers;

namespace NorreRex.UI.Objects.Filters
{
  public static class TypeFilter
  {
    #region filter methods

    /// <summary>
    /// Filters the list for all items of the given types.
    /// </summary>
    /// <param name="inputList"></param>
    /// <param name="filteredType1"></param>
    /// <param name="filteredType2"></param>
    /// <param name="filteredType3"></param>
    /// <returns></returns>
    public static IEnumerable<T> filterFor<T>(List<T> inputList, Type filteredType1, Type filteredType2, Type filteredType3)
    {
      // Matches the exact runtime type only; derived types are excluded. Because evaluation is
      // deferred, a null element throws only when the result is enumerated.
      return from input in inputList
             where input.GetType().Equals(filteredType1) ||
                   input.GetType().Equals(filteredType2) ||
                   input.GetType().Equals(filteredType3)
             select input;
    }

    /// <summary>
    /// Filters the list for all items of the given types.
    /// </summary>
    /// <param name="inputList"></param>
    /// <param name="filteredType1"></param>
    /// <param name="filteredType2"></param>
    /// <returns></returns>
    public static IEnumerable<T> filterFor<T>(List<T> inputList, Type filteredType1, Type filteredType2)
    {
      // Passing the same type twice only repeats an OR-ed test, so results are never duplicated.
      return filterFor<T>(inputList, filteredType1, filteredType2, filteredType2);
    }

    /// <summary>
    /// Filters the list for all items of the given type.
    /// </summary>
    /// <param name="inputList"></param>
    /// <param name="filteredType1"></param>
    /// <returns></returns>
    public static IEnumerable<T> filterFor<T>(List<T> inputList, Type filteredType1)
    {
      return filterFor<T>(inputList, filteredType1, filteredType1, filteredType1);
    }

    #endregion
        
  }
}
