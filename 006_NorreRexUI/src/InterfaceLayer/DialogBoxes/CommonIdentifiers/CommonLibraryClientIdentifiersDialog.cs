/*
 * Offers fifteen library-client identifiers. Every default is empty, so each list line shows only
 * the identifier name, and a checked entry is stored with an empty value for the user to fill in
 * later. The last entry does not use a plain constant as its key; instead it prefixes the reminder
 * constant with "1", so its key differs from LIBRARY_REMINDER itself. Because names are stored
 * through the dictionary indexer, each of these distinct keys gets its own entry when checked.
 */
using System.Collections.Generic;
using NorreRex.Objects.Constants;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes.CommonIdentifiers
{
    /// <summary>
    /// The identifiers a library client carries: its store listing, links and reminder emails.
    /// </summary>
    public class CommonLibraryClientIdentifiersDialog : AbstractCommonIdentifiersDialog
    {
        protected override IEnumerable<KeyValuePair<string, string>> CommonIdentifiers
        {
            get
            {
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_PACKAGE, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_VERTICALS, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_VERTICAL_DISPLAY_NAME, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_IMAGE_URL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_INFORMATIONAL_URL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_HARDWARE_URL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_COST, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_PAYMENT_URL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_PRICING_URL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_IOS_URL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_ANDROID_URL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_URL_SCHEME, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_CONTACT_EMAIL, "");
                yield return new KeyValuePair<string, string>(ObjectStringConstants.LIBRARY_NEXT_REMINDER, "");
                yield return new KeyValuePair<string, string>("1" + ObjectStringConstants.LIBRARY_REMINDER, "");
            }
        }
    }
}
