/*
 * Offers eight question-type identifiers. Each one pairs a name constant with a matching value
 * constant, so the list line reads "name = value" unless that value constant is empty. On accept
 * the default value is copied unchanged, including any line breaks that the list display replaced
 * with spaces.
 */
using System.Collections.Generic;
using NorreRex.Objects.Constants;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes.CommonIdentifiers
{
    /// <summary>
    /// The identifiers a question type carries: the reader configuration, the photo export names and the barcode settings.
    /// </summary>
    public class CommonTypeDataIdentifiersDialog : AbstractCommonIdentifiersDialog
    {
        protected override IEnumerable<KeyValuePair<string, string>> CommonIdentifiers
        {
            get
            {
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BELLATIX_QT_IDENTIFIER_NAME, ObjectStringConstants.BELLATIX_QT_IDENTIFIER_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BPE_FILE_NAME_IDENTIFIER_NAME, ObjectStringConstants.BPE_FILE_NAME_IDENTIFIER_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BPE_PHOTO_HEADER_IDENTIFIER_NAME, ObjectStringConstants.BPE_PHOTO_HEADER_IDENTIFIER_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BPE_PHOTO_FOOTER_IDENTIFIER_NAME, ObjectStringConstants.BPE_PHOTO_FOOTER_IDENTIFIER_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BARCODE_FORMAT, ObjectStringConstants.BARCODE_FORMAT_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BARCODE_WIDTH, ObjectStringConstants.BARCODE_WIDTH_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BARCODE_HEIGHT, ObjectStringConstants.BARCODE_HEIGHT_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BARCODE_INCLUDE_VALUE, ObjectStringConstants.BARCODE_INCLUDE_VALUE_VALUE);
            }
        }
    }
}
