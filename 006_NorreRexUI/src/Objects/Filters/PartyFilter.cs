using System.Collections.Generic;
using System.Linq;

using NorreRex.UI.Helpers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Managers;

namespace NorreRex.UI.Objects.Filters
{
  public static class PartyFilter
  {
    #region filter methods

    /// <summary>
    /// Filters the list for all parties of the given roles.
    /// </summary>
    /// <param name="parties"></param>
    /// <param name="role1"></param>
    /// <param name="role2"></param>
    /// <param name="role3"></param>
    /// <returns></returns>
    public static IEnumerable<Party> filterFor(List<Party> parties, PartyRole role1, PartyRole role2, PartyRole role3)
    {
      // Evaluation is deferred: the list is read when the result is enumerated, so later changes
      // to it show up.
      return from p in parties
             where p.PartyRole == role1 ||
                   p.PartyRole == role2 ||
                   p.PartyRole == role3
             select p;
    }

    /// <summary>
    /// Filters the list for all parties of the given roles.
    /// </summary>
    /// <param name="parties"></param>
    /// <param name="role1"></param>
    /// <param name="role2"></param>
    /// <returns></returns>
    public static IEnumerable<Party> filterFor(List<Party> parties, PartyRole role1, PartyRole role2)
    {
      // Repeating a role is harmless because the tests are OR-ed, so no party appears twice.
      return filterFor(parties, role1, role2, role2);
    }

    /// <summary>
    /// Filters the list for all parties of the given role.
    /// </summary>
    /// <param name="parties"></param>
    /// <param name="role1"></param>
    /// <returns></returns>
    public static IEnumerable<Party> filterFor(List<Party> parties, PartyRole role1)
    {
      // One role passed three times gives a plain single-role match.
      return filterFor(parties, role1, role1, role1);
    }

    #endregion
        
  }
}
