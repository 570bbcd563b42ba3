using System;
using System.Collections.Generic;

using NorreRex.Interfaces;
using NorreRex.Objects;
using Resco.Controls.AdvancedTree;

namespace NorreRex.UI.InterfaceLayer.DialogBoxes
{
    /// <summary>
    /// This extends the select asset type dialog box by only allowing the selection of a document or question type.
    /// </summary>
    public class frmSelectDocumentOrQuestionTypeOnly : frmSelectAssetType
    {
        /// <summary>
        /// This generates the proper error message if the user does not select a document or question type.
        /// </summary>
        protected override string ErrorMessage
        {
            get 
            {
                // The text names both types because CheckSelection accepts exactly IDocumentType
                // or IQuestionType, so the two must be changed together.
                return "Please select a document type or question type to continue.";
            }
        }

        /// <summary>
        /// This is the only constructor for this form.
        /// </summary>
        /// <param name="_sourceGuid">The source Guid.</param>
        /// <param name="_selected">The previously selected documents or questions.</param>
        public frmSelectDocumentOrQuestionTypeOnly(Guid? _sourceGuid = null, List<Guid> _selected = null)
            : base(_sourceGuid, _selected)
        {
        }

        /// <summary>
        /// This determines if the given object meets the required criteria to be selectable.
        /// </summary>
        /// <param name="_object">The abstract object to verify.</param>
        /// <returns>True is the object meets the criteria to be selectable.</returns>
        public override bool CheckSelection(AbstractNamedObject _object)
        {
            // A null object fails both "is" tests and is never selectable. An object implementing
            // either interface passes. One implementing both passes on the first test alone, since
            // || stops evaluating there.
            return (_object is IDocumentType || _object is IQuestionType);
        }
    }
}
