using System;

namespace NorreRex.Enums
{
    [Flags]
    /// <summary>
    /// This enumeration is being used by object models such as Inspection and Document, This object models are being use from both MobileInspector to create or edit inspections 
    /// and from e-DataTrac to pull and push data to the server. 
    /// </summary>
    public enum ObjectState
    {
        /// <summary>
        /// None is zero, so a default object has no state flags set. The other members are distinct
        /// bits and can combine, so Editing | ReadOnly is 6. A combined value equals no single
        /// member, so test with HasFlag or a mask.
        /// </summary>
        None = 0,
        /// <summary>
        /// When this object state is used, this is going to verify that the properties in all the parameters
        /// in the Document are created appropriately, and later when this object is persited into our local
        /// storage(SQLite), it is going to perform a server conciliation event when this get pushed to the server
        /// where this going to validate global identifiers and other references that may be linked to this object.
        /// </summary>
        Creating = 1,
        /// <summary>
        /// The override function usually performed is going to be UPDATE(insert/update) when editing this item
        /// </summary>
        Editing = 2,
        /// <summary>
        /// The override function usually performed is going to be SELECT, because the object shouldn't be
        /// modified at all. The exception to use this state is when the document is Bypassed.
        /// </summary>
        ReadOnly = 4,
    }
}
