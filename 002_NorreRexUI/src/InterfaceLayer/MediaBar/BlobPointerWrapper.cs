/*
 * Extends BlobPointer with display data for the media bar: a button flag, a border color that
 * defaults to transparent and a border width that defaults to zero. ImageAdapter turns the border
 * color and width into a padded, colored frame around the thumbnail. Constructors either build
 * media references from file paths or copy the fields of an existing BlobPointer. Only the
 * single-path constructor also hands the new wrapper to the core controller's BlobManager for
 * preparation.
 */
using System;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Controllers;
using Android.Graphics;
using NorreRex.Managers;

namespace NorreRex.UI.InterfaceLayer.MediaBar
{
    /// <summary>
    /// Wrapper class for BlobPointer
    /// </summary>
    public class BlobPointerWrapper : BlobPointer
    {
        /// <summary>
        /// Whether blob pointer is a button
        /// </summary>
        public bool IsButton { get; set; }

        /// <summary>
        /// Access to blobmananger.
        /// </summary>
        BlobManager m_BlobManager
        {
            // The manager is looked up from the MobileCoreController singleton on every access
            // rather than stored in the wrapper.
            get
            {
                return MobileCoreController.GetInstance().BlobManager;
            }
        }

        /// <summary>
        /// Transparent by default, so an item without an explicit color shows no visible frame even
        /// when BorderWidth is non-zero.
        /// </summary>
        Color m_BorderColor = Color.Transparent;
        /// <summary>
        /// This is in addition to any params set from within the graphical editing levels
        /// </summary>
        public Color BorderColor 
        {
            get
            {
                return m_BorderColor;
            }
            set
            {
                this.m_BorderColor = value;
            }
        }

        /// <summary>
        /// ImageAdapter uses this as equal padding on all four sides; the default of zero leaves no
        /// frame.
        /// </summary>
        public int BorderWidth { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public BlobPointerWrapper()
            : base(MIMETypes.JPEG)
        {
        }

        /// <summary>
        /// ctor.
        /// </summary>
        /// <param name="imageFilePath"></param>
        public BlobPointerWrapper(string imageFilePath, MIMETypes _mimeType)
            : this()
        {
            this.OriginalMediaReference = new MediaReference(_mimeType);
            this.OriginalMediaReference.FileLocation = imageFilePath;
            // Only this constructor passes the wrapper to BlobManager.PrepBlob. The constructors
            // that take a drawing path set their references without this preparation step.
            this.m_BlobManager.PrepBlob(this, true, true);
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="imageFilePath"></param>
        /// <param name="drawingFilePath"></param>
        public BlobPointerWrapper(string imageFilePath, string drawingFilePath, MIMETypes _mimeType)
            : this()
        {
            this.OriginalMediaReference = new MediaReference(_mimeType);
            this.OriginalMediaReference.FileLocation = imageFilePath;

            // The drawing reference gets the same MIME type as the original image.
            this.DrawingMediaReference = new MediaReference(_mimeType);
            this.DrawingMediaReference.FileLocation = drawingFilePath;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="imageFilePath"></param>
        /// <param name="drawingFilePath"></param>
        public BlobPointerWrapper(string imageFilePath, string drawingFilePath, Color BorderColor, MIMETypes _mimeType)
            : this(imageFilePath, drawingFilePath, _mimeType)
        {
            // The parameter has the same name as the property, so the property is reached only
            // through this.
            this.BorderColor = BorderColor;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="imageFilePath"></param>
        /// <param name="drawingFilePath"></param>
        public BlobPointerWrapper(string imageFilePath, string drawingFilePath, Color BorderColor, int BorderWidth, MIMETypes _mimeType)
            : this(imageFilePath, drawingFilePath, _mimeType)
        {
            // The call chains through the two-path constructor, so both media references exist
            // before the border values are applied.
            this.BorderColor = BorderColor;
            this.BorderWidth = BorderWidth;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="imageFilePath"></param>
        /// <param name="drawingFilePath"></param>
        public BlobPointerWrapper(string imageFilePath, string drawingFilePath, Color BorderColor, int BorderWidth, bool IsButton, MIMETypes _mimeType)
            : this(imageFilePath, drawingFilePath, _mimeType)
        {
            // IsButton is set here alongside the border values. The ImageBar shown here recognises
            // its add button by Guid, not by this flag.
            this.BorderColor = BorderColor;
            this.BorderWidth = BorderWidth;
            this.IsButton = IsButton;
        }

        /// <summary>
        /// Preferred ctor -- copies blob pointer properties
        /// </summary>
        /// <param name="_source"></param>
        public BlobPointerWrapper(BlobPointer _source)
            : base(_source)
        {
            //
            // Copy BlobPointer properties
            //
            this.Active = _source.Active;
            // The source is also passed to the base constructor, and its properties are then
            // copied one by one. The wrapper ends up with the source's identity (Guid, ID,
            // RowVersion) and media references. It starts with IsButton false and the default
            // transparent, zero-width border.
            this.CreatedBySystemUserGuid = _source.CreatedBySystemUserGuid;
            this.CreatedDateTime = _source.CreatedDateTime;
            this.DeleteOriginal = _source.DeleteOriginal;
            this.Description = _source.Description;
            this.DownscaleSize = _source.DownscaleSize;
            this.CompressedQuality = _source.CompressedQuality;
            this.DrawingMediaReference = _source.DrawingThumbnailMediaReference;
            this.DrawingThumbnailMediaReference = _source.DrawingThumbnailMediaReference;
            this.FileBlobGuid = _source.FileBlobGuid;
            this.Guid = _source.Guid;
            this.ID = _source.ID;
            this.IntegrationInfo = _source.IntegrationInfo;
            this.LastModifiedBySystemUserGuid = _source.LastModifiedBySystemUserGuid;
            this.LastModifiedDateTime = _source.LastModifiedDateTime;
            this.MediaSource = _source.MediaSource;
            this.MIMEType = _source.MIMEType;
            this.Name = _source.Name;
            this.OriginalMediaReference = _source.OriginalMediaReference;
            this.OriginalThumbnailMediaReference = _source.OriginalThumbnailMediaReference;
            this.Position = _source.Position;
            this.RowVersion = _source.RowVersion;
            this.Identifiers = _source.Identifiers;
        }
    }
}
