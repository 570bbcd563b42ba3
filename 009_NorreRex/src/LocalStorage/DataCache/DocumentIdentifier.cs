using System;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.DataCache
{
    /// <summary>
    /// Serializable, so QueryResult must be serializable too for binary serialization to succeed.
    /// </summary>
    [Serializable]
    public class DocumentIdentifier:AbstractObject
    {

        /// <summary>
        /// Gets or sets the document object guid.
        /// </summary>
        /// <value>The document object guid.</value>
        public Guid DataObjectGuid
        { get; set; }

        /// <summary>
        /// Gets or sets the question type guid.
        /// </summary>
        /// <value>The question type guid.</value>
        public Guid QuestionTypeGuid
        { get; set; }

        /// <summary>
        /// Gets or sets the document type guid.
        /// </summary>
        /// <value>The document type guid.</value>
        public Guid DocumentTypeGuid
        { get; set; }

        /// <summary>
        /// Gets or sets the identifier value.
        /// </summary>
        /// <value>The value.</value>
        public String Value
        { get; set; }

        /// <summary>
        /// Gets or sets the type of the document identifier.
        /// </summary>
        /// <value>The type of the document identifier.</value>
        public string DocumentIdentifierType
        { get; set; }

      


        /// <summary>
        /// Gets or sets the query result that lead to the creation of the doc identifiers.
        /// The Id in the given QueryResult object is null and should not be used.
        /// </summary>
        /// <value>The result.</value>
        public QueryResult Result
        { get; set; }
    }
}
