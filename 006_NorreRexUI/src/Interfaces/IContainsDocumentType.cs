using NorreRex.Interfaces;

namespace NorreRex.UI.Interfaces
{
    /// <summary>
    /// The controls that contain DocumentTypes
    /// </summary>
    interface IContainsDocumentType
    {
        /// <summary>
        /// The interface has no access modifier, so it is internal to this assembly.
        /// </summary>
        IDocumentType DocumentType { get; set; }
    }
}
