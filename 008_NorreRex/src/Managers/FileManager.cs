/*
 * Media manager for plain files that performs no media processing: it claims no extensions, and
 * its thumbnail, stamp, adjust and copy hooks do nothing. It only hands back a blob's in-memory
 * object and uses the controller's blob store for binary storage.
 */
using NorreRex.Controllers;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.LocalStorage;

namespace NorreRex.Managers
{
	// This is a generic Manager Class for Media.
	internal class FileManager : AbstractMediaManager
	{
		#region Constructor

		public FileManager(MobileCoreController _mcc)
			: base(_mcc)
		{ }

		#endregion

		#region Properties

		public override string[] SupportedExtensions
		{
			// A new empty array on each read, so no extension is listed as supported.
			get { return new string[0]; }
		}
		#endregion

		#region Protected Methods

		protected override void CreateThumbnail(BlobPointer _ptr, ImageStoreFileType _fileType, bool _cleanUp)
		{
		}

		protected override void Stamp(MediaReference _reference, string _stamp)
		{
		}

		protected override void CopyInMemoryObjectReference(object _original, MIMETypes _mimeType, out MediaReference _copy)
		{
			// Out parameter must be assigned, so the copy is always null.
			_copy = null;
		}

		protected override System.IO.Stream GetStreamFromInMemoryObject(object _obj, MIMETypes _mimeType)
		{
			return null;
		}

		protected override void Adjust(BlobPointer _ptr, ImageStoreFileType _type, int _maxRes, int _quality, string _stampExpression)
		{
		}

		protected override object GetMediaAsObject(BlobPointer _blobPointer, ImageStoreFileType _blobType)
		{
			// Returns the in-memory object when one is attached to the reference, otherwise null.
			var mediaReference = _blobPointer.GetMediaReference(_blobType);

			if (mediaReference.InMemoryObject != null)
			{
				return mediaReference.InMemoryObject;
			}
			return null;
		}

        protected override LocalStorage.LocalStorage.BinaryStore GetBinaryStore()
        {
            // Uses the binary store shared through MobileCoreController, not one owned by this
            // manager.
            return MobileCoreController.BlobBinaryStore;
        }

        #endregion
    }
}
