/*
 * Holds a DB blob and a blob pointer together with a parent identifier and media type, keeping the
 * object's own Guid equal to whichever of the two was assigned last.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using NorreRex.Objects;
using NorreRex.Enums;

public class BlobPointerWithParent : AbstractObject
{
    #region Member Variable
    private NorreRex.Objects.DBBlob m_dbBlob;
    private NorreRex.Objects.BlobPointer m_blobPointer;
    #endregion
    #region Properties

    public NorreRex.Objects.DBBlob DbBlob
    {
        get { return this.m_dbBlob;}
        // Copies the blob's Guid into the base Guid, so a later BlobPointer assignment overwrites
        // it. Assigning null throws NullReferenceException.
        set { base.Guid = value.Guid; this.m_dbBlob = value;}
    }

    public NorreRex.Objects.BlobPointer BlobPointer
    {
        get { return this.m_blobPointer;}
        set { base.Guid = value.Guid; this.m_blobPointer = value;}
    }

    public Guid ParentGuid { get; set; }

    public MediaType MediaType { get; set; }

    #endregion
}

} // end namespace
