/*
 * Offers five client identifiers. The photo-skipping entry defaults to "True"; the other four have
 * empty defaults, so the list shows only their names and accepting them stores empty strings.
 */
using System.Collections.Generic;
using NorreRex.Objects.Constants;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes.CommonIdentifiers
{
    /// <summary>
    /// The identifiers a client carries: photo skipping and the features it takes part in.
    /// </summary>
    public class CommonClientIdentifiersDialog : AbstractCommonIdentifiersDialog
    {
        protected override IEnumerable<KeyValuePair<string, string>> CommonIdentifiers
        {
            get
            {
                yield return new KeyValuePair<string, string>(ObjectStringConstants.PARTY_SKIP_PHOTOS, "True");
                yield return new KeyValuePair<string, string>(NorreRex.Constants.Identifiers.DebrisTracker, "");
                yield return new KeyValuePair<string, string>(NorreRex.Constants.Identifiers.PolicyImport, "");
                yield return new KeyValuePair<string, string>(NorreRex.Constants.Identifiers.IronTracker, "");
                yield return new KeyValuePair<string, string>(NorreRex.Constants.Identifiers.Invoices, "");
            }
        }
    }
}
