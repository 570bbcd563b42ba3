using System.Collections.Generic;
using NorreRex.Objects.Constants;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes.CommonIdentifiers
{
    /// <summary>
    /// The identifiers a document type carries: the photo export root, folder and summary names, the grid printing and the PDF file name.
    /// </summary>
    public class CommonDocTypeDataIdentifiersDialog : AbstractCommonIdentifiersDialog
    {
        protected override IEnumerable<KeyValuePair<string, string>> CommonIdentifiers
        {
            get
            {
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BPE_ROOT_IDENTIFIER_NAME, ObjectStringConstants.BPE_ROOT_IDENTIFIER_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BPE_FOLDER_NAME_IDENTIFIER_NAME, ObjectStringConstants.BPE_FOLDER_NAME_IDENTIFIER_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.BPE_SUMMARY_FILE_NAME_IDENTIFIER_NAME, ObjectStringConstants.BPE_SUMMARY_FILE_NAME_IDENTIFIER_VALUE);
                yield return new KeyValuePair<string, string>(ObjectStringConstants.GRID_AUTO_PRINT, ObjectStringConstants.GRID_AUTO_PRINT_VALUE);
                yield return new KeyValuePair<string, string>("PDFFileName", "");
            }
        }
    }
}
