/*
 * Wraps one QueryResult as a grid row: most properties read straight through to Result, while user
 * names and thumbnail images are fetched on demand from the MobileCoreController singleton and
 * cached in private fields. User names resolve lazily the first time CreatedBySystemUser or
 * LastModifiedBySystemUserGuid is read. No getter loads an image, so a caller must run LoadImages
 * first; until then Image and SecondaryImage return null. Dispose drops only the cached image
 * bytes, so a later LoadImages call fetches them again.
 */
using System;
using NorreRex.Objects;
using NorreRex.Controllers;
using NorreRex.Helpers;

namespace NorreRex.UI.Objects
{
	public class QueryResultRow : IDisposable
	{
        /// <summary>
        /// Set once by the constructor. Every pass-through property dereferences it, so a null
        /// result makes those getters throw NullReferenceException.
        /// </summary>
        public QueryResult Result;
        #region	Constructor
        // ------------------------------------------------------------------------
        public QueryResultRow(QueryResult _result)
		// ------------------------------------------------------------------------
		{
			Result = _result;
		}
        #endregion
        #region	Basic Properties
        // ------------------------------------------------------------------------
        public String   Name
		// ------------------------------------------------------------------------
		{
			get
			{
				return Result.Name;
			}
		}

		// ------------------------------------------------------------------------
		public String   Description
		// ------------------------------------------------------------------------
		{
			get { return Result.Description; }
		}

		// ------------------------------------------------------------------------
		public Guid? ParentGuid
		// ------------------------------------------------------------------------
		{
			get { return Result.ParentGuid; }
		}

		// ------------------------------------------------------------------------
		public String   InternalObjectTypeName
		// ------------------------------------------------------------------------
		{
			get { return Result.InternalObjectTypeName; }
		}

		// ------------------------------------------------------------------------
		public Guid?    InternalObjectTypeGuid
		// ------------------------------------------------------------------------
		{
			get { return Result.InternalObjectGuid; }
		}

		// ------------------------------------------------------------------------
		public DateTime DateTimeStamp
		// ------------------------------------------------------------------------
		{
			get { return Result.DateTimeStamp; }
		}

		// ------------------------------------------------------------------------
		public Guid InternalObjectGuid
		// ------------------------------------------------------------------------
		{
			get { return Result.InternalObjectGuid; }
		}

		// ------------------------------------------------------------------------
		public DateTime CreatedDateTime
		// ------------------------------------------------------------------------
		{
			get { return Result.CreatedDateTime; }
		}

		// ------------------------------------------------------------------------
		public DateTime LastModifiedDateTime
		// ------------------------------------------------------------------------
		{
			get { return Result.LastModifiedDateTime; }
		}

		// ------------------------------------------------------------------------
		private String GetSystemUserName(ref NorreRex.Objects.SystemUser _systemUser, Guid _userGuid )
		// ------------------------------------------------------------------------
		{
			// Both user-name properties use this lookup. The ref parameter is the caller's cache
			// field, so a successful lookup is stored there and later reads skip PartyManager. If
			// there is no controller instance or the lookup gives null, the field stays null and
			// the next read tries again.
			if(_systemUser == null)
			{
				if(MobileCoreController.GetInstance() != null)
				{
					_systemUser = MobileCoreController.GetInstance().PartyManager.GetSystemUser(_userGuid);
				}
			}
			if(_systemUser != null)
			{
				return _systemUser.FullNameFirstLast;
			}
			// Fallback text when the user cannot be resolved, so the caller gets display text
			// rather than null.
			return "User not found";
		}

		// ------------------------------------------------------------------------
		public String CreatedBySystemUser
		// ------------------------------------------------------------------------
		{
			get
			{
				// Passes the backing field by ref so the resolved SystemUser is cached on this
				// row.
				return this.GetSystemUserName(ref m_createdSystemUser, Result.CreatedBySystemUserGuid);
			}
		}
		SystemUser  m_createdSystemUser; 

		// ------------------------------------------------------------------------
		public String LastModifiedBySystemUserGuid
		// ------------------------------------------------------------------------
		{
			get
			{
				// Returns the last modifier's display name, resolved and cached in
				// m_lastModifiedSystemUser through GetSystemUserName.
				return this.GetSystemUserName(ref m_lastModifiedSystemUser, Result.LastModifiedBySystemUserGuid);
			}
		}
		SystemUser  m_lastModifiedSystemUser;


		// ------------------------------------------------------------------------
		private byte[] LoadImage(ref byte[] _image, Guid _imageGuid)
		// ------------------------------------------------------------------------
		{
			// Once the ref field holds bytes, the blob store is not contacted again for this row.
			if(_image != null)
			{
				return _image;
			}
			else if(MobileCoreController.GetInstance() != null)
            {
				// Builds a pointer to the image blob by Guid and asks BlobManager for the drawing
				// thumbnail. If LoadBlob returns false, the cache stays empty and the method
				// returns null, so a later call retries.
				BlobPointer ptr = new BlobPointer(NorreRex.Enums.MIMETypes.Image);

				ptr.FileBlobGuid = _imageGuid;

                if (MobileCoreController.GetInstance().BlobManager.LoadBlob(ptr, NorreRex.Enums.ImageStoreFileType.DrawingThumbnail, NorreRex.Enums.MediaReferenceType.Path))
                {
					// The using block disposes the media stream once its bytes are copied into the
					// cache field, so the row keeps only the byte array.
					using( ptr.DrawingMediaReference.MediaStream)
					{
						_image = StreamHelper.ReadToEnd(ptr.DrawingMediaReference.MediaStream);
						return _image;
					}
				}
			}
			return null;
		}


		/// <summary>
		/// Must be called before Image or SecondaryImage return anything. Each image is requested
		/// only when its Guid is present. The return values are ignored because LoadImage writes
		/// straight into m_image and m_secondaryImage.
		/// </summary>
		public void LoadImages()
		{
			if( Result.ImageGuid != null)
			{
				this.LoadImage(ref m_image, (Guid)Result.ImageGuid);
			}
			if( Result.SecondaryImageGuid != null)
			{
				this.LoadImage(ref m_secondaryImage, (Guid)Result.SecondaryImageGuid);
			}
		}

		// ------------------------------------------------------------------------
		public byte[]            Image
		// ------------------------------------------------------------------------
		{
			// Null until LoadImages succeeds for the primary Guid, and null again after Dispose.
			get { return m_image;  }
		}
		private byte[]			 m_image;


		// ------------------------------------------------------------------------
		public byte[]            SecondaryImage
		// ------------------------------------------------------------------------
		{
			get { return m_secondaryImage;  }
		}
		private byte[]			m_secondaryImage;



		// ------------------------------------------------------------------------
		public String   ObjectDescriptor1
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor1; }
		}

		// ------------------------------------------------------------------------
		public String   ObjectDescriptor2
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor2;  }
		}

		// ------------------------------------------------------------------------
		public String   ObjectDescriptor3
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor3;  }
		}

		// ------------------------------------------------------------------------
		public String   ObjectDescriptor4
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor4;  }
		}

		// ------------------------------------------------------------------------
		public String   ObjectDescriptor5
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor5;  }
		}

		// ------------------------------------------------------------------------
		public String   ObjectDescriptor6
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor6;  }
		}

		// ------------------------------------------------------------------------
		public String   ObjectDescriptor7
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor7;  }
		}

		// ------------------------------------------------------------------------
		public String   ObjectDescriptor8
		// ------------------------------------------------------------------------
		{
			get { return Result.ObjectDescriptor8;  }
		}

		// ------------------------------------------------------------------------
		public Int32?   SequenceNumber
		// ------------------------------------------------------------------------
		{
			get { return Result.SequenceNumber; }
		}
        #endregion

		// ------------------------------------------------------------------------
		public void Dispose()
		// ------------------------------------------------------------------------
		{
			// Only the image arrays are released. Result and the cached SystemUser objects are
			// kept, so the row's text properties still work after Dispose.
			m_image= null;
			m_secondaryImage = null;
		}
	}
}
