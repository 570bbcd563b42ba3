/*
 * Wraps a BlobPointer for the UI, copying its modification time, its guid and the full name of the
 * user who last changed it, and exposing its drawing and original media as bitmaps. Build is the
 * only way shown to fill a wrapper: it first strips the pointer down to its file location, then
 * has the core controller's BlobManager load the mini and original files by path. Image and
 * ImageOriginal then read whatever those loads placed in the pointer's media references. Dispose
 * hands cleanup of those references back to the pointer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorreRex.UI.Helpers;

using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.Managers;
using NorreRex.Interfaces;
using NorreRex.Controllers;
using NorreRex.Plugin;
using NorreRex.UI.PresentationLayer;


namespace NorreRex.UI.Objects
{
  public class BlobWrapper : IDisposable
  {
    #region Public Properties
    private bool m_bDisposed = false;

    public Bitmap Image
    {
      get
      {
        // The as cast yields null when the drawing reference holds something other than a Bitmap.
        return Blob.DrawingMediaReference.InMemoryObject as Bitmap;
      }
    }

    public Bitmap ImageOriginal
    {
      get
      {
        return Blob.OriginalMediaReference.InMemoryObject as Bitmap;
      }
    }

    public DateTime LastModified { get; set; }
    public string LastModifiedBy { get; set; }
    public string Name { get; set; }
    public BlobPointer Blob { get; set; }
    public Guid Guid { get; set; }

    #endregion

    #region Public Methods

    public static BlobWrapper Build(BlobPointer _ptrBlob)
    {
      BlobWrapper blobWrapper = new BlobWrapper();
      blobWrapper.Blob = _ptrBlob;
      blobWrapper.LastModified = _ptrBlob.LastModifiedDateTime;
      blobWrapper.LastModifiedBy = plUsers.GetUserFullName(_ptrBlob.LastModifiedBySystemUserGuid);
      blobWrapper.Guid = _ptrBlob.Guid;

      // LoadBlobImages
      BlobManager blobManager = NorreRex.Controllers.MobileCoreController.GetInstance().BlobManager;

      // Remove nonessential memory
      _ptrBlob.RemoveAllButFileLocation();

      // Load actual drawing resolution & original resolution
      blobManager.LoadBlob(_ptrBlob, ImageStoreFileType.Mini, MediaReferenceType.Path);
      blobManager.LoadBlob(_ptrBlob, ImageStoreFileType.Original, MediaReferenceType.Path);
      blobManager.LoadBlob(_ptrBlob, ImageStoreFileType.Mini, MediaReferenceType.Path);
      blobManager.LoadBlob(_ptrBlob, ImageStoreFileType.Original, MediaReferenceType.Path);

      return blobWrapper;
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      // The flag makes repeated Dispose calls no-ops, so media references are cleaned at most
      // once.
      if (!m_bDisposed)
      {
        // Set flag to disposed
        m_bDisposed = true;
        
        // Dispose images
        if (Blob != null)
        {
          Blob.CleanMediaReferences();
        }
      }
    }
    #endregion
  }
}
