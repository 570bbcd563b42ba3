using System;

namespace NorreRex.Objects.InputMethods
{
    /// <summary>
    /// Base of the input methods whose answers are other documents, each answer holding the Guid
    /// of the related document.
    /// </summary>
    [Serializable]
    public abstract class AbstractRelatedDocumentInputMethod : AbstractInputMethod
    {
        public override bool DesignerSupportRoamingDefault
        {
            get { return false; }
        }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(Guid)); }
        }
    }
}
