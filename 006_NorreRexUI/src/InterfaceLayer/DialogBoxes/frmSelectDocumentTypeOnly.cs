using System;
using System.Collections.Generic;

using NorreRex.Interfaces;
using NorreRex.Objects;
using Resco.Controls.AdvancedTree;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    /// <summary>
    /// This extends the select asset type dialog box by only allowing the selection of a document type.
    /// </summary>
    public class frmSelectDocumentTypeOnly : frmSelectAssetType
    {
        /// <summary>
        /// This generates the proper error message if the user does not select a document type.
        /// </summary>
        protected override string ErrorMessage
        {
            get
            {
                // The text names only document types because CheckSelection accepts nothing else,
                // so the two must be changed together.
                return "Please select a document type to continue.";
            }
        }

        /// <summary>
        /// This is the only constructor for this form.
        /// </summary>
        /// <param name="_sourceGuid">The source Guid.</param>
        /// <param name="_selected">The previously selected documents or questions.</param>
        public frmSelectDocumentTypeOnly(Guid? _sourceGuid = null, List<Guid> _selected = null)
            : base(_sourceGuid, _selected)
        {
        }

        /// <summary>
        /// This determines if the passed abstract object meets the requirements to be selectable.
        /// </summary>
        /// <param name="_object">The abstract object to verify.</param>
        /// <returns>True is the object meets the criteria to be selectable.</returns>
        public override bool CheckSelection(AbstractNamedObject _object)
        {
            // The "is" test returns false for null, so a null object is never selectable. Any
            // object implementing IDocumentType passes whatever its concrete class, while one
            // implementing only IQuestionType is rejected.
            return (_object is IDocumentType);
        }
    }
}
