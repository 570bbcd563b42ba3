/*
 * Offers four generic identifiers, the user PIN and three count entries. All of them have empty
 * defaults, so each list line shows only the name, and a checked entry is stored with an empty
 * string value.
 */
using System.Collections.Generic;
using NorreRex.Objects.Constants;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes.CommonIdentifiers
{
    /// <summary>
    /// The identifiers any other object may carry: a user's PIN and the indicator counts.
    /// </summary>
    public class CommonGenericIdentifiersDialog : AbstractCommonIdentifiersDialog
    {
        protected override IEnumerable<KeyValuePair<string, string>> CommonIdentifiers
        {
            get
            {
                yield return new KeyValuePair<string, string>(ObjectStringConstants.IDENT_USER_PIN, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.IDENT_CONCRETE_COUNT, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.IDENT_CONCRETE_COUNT_SUM, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.IDENT_CONCRETE_COUNT_DETAIL, "");
            }
        }
    }
}
