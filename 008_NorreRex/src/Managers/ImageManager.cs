/*
 * Handles image blobs for the media manager base class by making thumbnails, rescaling, stamping
 * and re-encoding images, and turning in-memory Bitmaps into temp files or streams. TagLib reads
 * the EXIF tags from each source stream and copies them onto every newly written file, so the
 * metadata survives re-encoding. Adjust runs a fixed pipeline: swap a copied reference into the
 * pointer, load it, read and patch tags, scale, stamp, then save at the requested quality. If that
 * pipeline fails, the previous reference is put back. HasBeenAdjusted is set at the end of every
 * Adjust call, which makes AdjustExifTags patch a pointer only once.
 */
using System.Linq;
using Android.Graphics;
using Android.Media;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Local.Objects;
using NorreRex.LocalStorage;
using NorreRex.Objects;
using Stream = System.IO.Stream;
using System;
using System.IO;
using TagLib;


namespace NorreRex.Managers
{
	internal class ImageManager : AbstractMediaManager
	{
	    /// <summary>
	    /// A new array is built on each access.
	    /// </summary>
	    public override string[] SupportedExtensions => new []{".jpg",".png",".gif",".bmp"};
            
	    public ImageManager(MobileCoreController _mcc)
		: base(_mcc)
	    {
	    }

	    protected override void CreateThumbnail(BlobPointer _ptr, ImageStoreFileType _fileType, bool _cleanUp)
	    {
		Stream stream;
		//create a temporary media reference for the thumbnail
		MediaReference mediaReference;
		// For non-image originals the temp reference is made from the MIME type; for images it is
		// made from the original file location.
		if (_ptr.OriginalMediaReference.MimeType != MIMETypes.Image)
		{
		    mediaReference = GetNewTempMediaReference(_ptr.OriginalMediaReference.MimeType);
		}
		else
		mediaReference = GetNewTempMediaReference(_ptr.OriginalMediaReference.FileLocation);
		// reference to the image
		var sourceReference = _ptr.GetMediaReference(_fileType);

		var isLoaded = MediaReferenceToStream(out stream, sourceReference);
		// The stream is closed here only when MediaReferenceToStream reports it loaded it;
		// otherwise it is left open for its owner.
		if (stream != null)
		{
		    //read exif tags
		    var tags = GetImageTags(_ptr, stream);
		    // Reading tags moves the stream position, so it is rewound before the bitmap is
		    // decoded.
		    if (stream.CanSeek)
			stream.Seek(0, SeekOrigin.Begin);

        		using (var bitmap = ImageHelper.GetThumbnail(stream,200,200))
		    {
			// When decoding fails the method throws before the thumbnail slot is updated, so the
			// pointer keeps its previous thumbnail.
			if (bitmap == null)
			{
			    if (isLoaded)
				stream.Close();
                    			throw new Exception(string.Format("Unable to generate thumbnail for FileBlobGuid {0}, is the file {1} a valid image?", _ptr.FileBlobGuid, sourceReference.FileLocation));
			}


			using (
			    var resultImage = new System.IO.FileStream(mediaReference.FileLocation, FileMode.OpenOrCreate,
				FileAccess.ReadWrite))
			{
			    // The encoding format comes from the pointer's MIME type and is written at quality
			    // 100.
			    ImageHelper.SaveBitmap(bitmap, resultImage, ImageHelper.GetImageFormat(_ptr.MIMEType), 100);

			    //stamp thumbnail exif
			    if (tags != null)
			    {
				// The just-written thumbnail is parsed again through the same open stream
				// (GetImageTags rewinds it), and the source tags are copied onto it.
				var imageTags = GetImageTags(_ptr, resultImage);
				if (imageTags != null)
				{
				    imageTags.CopyFrom(tags);
				    imageTags.Save();
				}
			    }
			}
		    }
		    if (isLoaded)
		    {
			stream.Close();
			stream.Dispose();
		    }
                
		}
		// This is also reached when no source stream was obtained, in which case the new temp
		// reference is assigned without a thumbnail written to it. With _cleanUp, the previous
		// thumbnail's temp file is removed before it is replaced.
		if (_fileType == ImageStoreFileType.Original)
		{
		    if(_cleanUp)
			_ptr.OriginalThumbnailMediaReference.CleanTempFile();
		    _ptr.OriginalThumbnailMediaReference = mediaReference;
		}
		else
		{
		    if (_cleanUp)
			_ptr.DrawingThumbnailMediaReference.CleanTempFile();
		    _ptr.DrawingThumbnailMediaReference = mediaReference;
		}

	    }


	    /// <summary>
	    /// Adjust for image rotation recorded in the EXIF orientation
	    /// </summary>
	    /// <param name="_imagePath">Path of the image file</param>
	    public static void AdjustForRotatedCameras(string _imagePath)
	    {
		Bitmap rotatedBitmap = null;
		// The file is opened for both reading and writing because a rotated bitmap is written back
		// into the same file.
		using(Stream inputStream = new System.IO.FileStream(_imagePath, FileMode.Open))
		{
		    string mimeType = MIMETypeHelper.MIMETypeToString(MIMETypeHelper.ExtensionToMIMEType(System.IO.Path.GetExtension((_imagePath))));
                
		    // Tags are parsed before re-encoding so they can be stamped onto the rewritten file
		    // afterwards.
		    using (var tags = TagLib.File.Create(new StreamFileAbstraction(inputStream), mimeType, ReadStyle.Average) as TagLib.Image.File)
		    {
			using (Bitmap bitmap = FoundationImageHelper.CreateBitmap(inputStream))
			{
	            			
			    // The orientation is read from the file on disk by path, not from the open stream.
			    ExifInterface exif = new ExifInterface(_imagePath);
			    var imageOrientation = exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Android.Media.Orientation.Normal);
			    // Only Rotate90 and Rotate180 are handled; any other orientation value leaves
			    // rotatedBitmap null and the pixels unchanged.
			    switch (imageOrientation)
			    {
				case (int)Android.Media.Orientation.Rotate90:
				    rotatedBitmap = FoundationImageHelper.RotateBitmap(bitmap, 90);
				    break;
				case (int)Android.Media.Orientation.Rotate180:
				    rotatedBitmap = FoundationImageHelper.RotateBitmap(bitmap, 180);
				    break;
			    }

			    if (rotatedBitmap != null)
			    {
				using (rotatedBitmap)
				{
				    // The rotated image overwrites the file from its start.
				    inputStream.Seek(0, SeekOrigin.Begin);
				    FoundationImageHelper.SaveToStream(rotatedBitmap, inputStream);
				}
			    }
			}

			//stamp the rotated image (if it was rotated) with the tags
			inputStream.Seek(0, SeekOrigin.Begin);
			// The file is parsed again after the possible rewrite, and the tags read earlier are
			// copied onto it.
			using (var outTag = TagLib.File.Create(new StreamFileAbstraction(inputStream), mimeType, ReadStyle.Average) as TagLib.Image.File)
			{
			    outTag.CopyFrom(tags);
			    outTag.Save();
			}

		    }

		}
	    }

	    /// <summary>
	    /// Rewinds first so parsing starts at byte 0. Returns null when TagLib throws (a warning is
	    /// logged) or when the parsed file is not a TagLib.Image.File.
	    /// </summary>
	    private static TagLib.Image.File GetImageTags(BlobPointer _ptr, Stream stream)
	    {
		TagLib.Image.File originalTags = null;
		try
		{
		    if (stream.CanSeek)
			stream.Seek(0, SeekOrigin.Begin);

		    originalTags = TagLib.File.Create(new StreamFileAbstraction(stream), MIMETypeHelper.MIMETypeToString(_ptr.MIMEType), ReadStyle.Average) as TagLib.Image.File;
		}
		catch (Exception ex)
		{
		    TraceFileHelper.Warning("Unable to get tags from blob pointer {0} fileguid {1} with error {2}", _ptr.Guid, _ptr.FileBlobGuid, ex.Message);
		}
		return originalTags;
	    }

	    /// <summary>
	    /// Only a Bitmap produces a copy; any other object leaves _copy null. The bitmap is written
	    /// to a new temp file at quality 100, in the format derived from _mimeType.
	    /// </summary>
	    protected override void CopyInMemoryObjectReference(object _original, MIMETypes _mimeType, out MediaReference _copy)
	    {
		_copy = null;  
		if (_original is Bitmap)
		{
		    var bmp = _original as Bitmap;
		    _copy = GetNewTempMediaReference(_mimeType);
		    using (Stream s = System.IO.File.Open(_copy.FileLocation, FileMode.OpenOrCreate))
		    {
			var format = MIMETypeHelper.MIMETypeToImageFormat(_mimeType);
			ImageHelper.SaveBitmap(bmp, s, format, 100);
		    }
		}
	    }

	    /// <summary>
	    /// Returns null for anything that is not a Bitmap.
	    /// </summary>
	    protected override Stream GetStreamFromInMemoryObject(object _obj, MIMETypes _mimeType)
	    {
		Stream strm = null;
		if (_obj is Bitmap)
		    strm = ImageHelper.GetStream(_obj as Bitmap, ImageHelper.GetImageFormat(_mimeType));

		return strm;
	    }


	    /// <summary>
	    /// Does nothing for images; stamp text is drawn by AdjustByStamp during Adjust.
	    /// </summary>
	    protected override void Stamp(MediaReference _reference, string _stamp)
	    {
	    }

	    /// <summary>
	    /// A _maxRes of 0 or less decodes at full size from the current stream position. A positive
	    /// value, such as 1024, rewinds and requests an image scaled down within 1024 by 1024.
	    /// </summary>
	    protected Bitmap AdjustByScale(Stream _imageStream, int _maxRes)
	    {
		Bitmap image;
		if (_maxRes <= 0)
		    image = FoundationImageHelper.CreateBitmap(_imageStream);
		else
		{
		    _imageStream.Seek(0, SeekOrigin.Begin);
		    image = ImageHelper.GetScaledDownImage(_imageStream, _maxRes, _maxRes);
                
		}
		return image;
	    }


	    /// <summary>
	    /// Stamps only when an expression is given and the pointer is not already stamped; this
	    /// method does not set HasBeenStamped itself.
	    /// </summary>
	    protected void AdjustByStamp(ref Bitmap _bmpImage, string _stampExpression, MediaReference _originalReference, BlobPointer _ptr)
	    {
                
		if (!string.IsNullOrEmpty(_stampExpression) && !_ptr.HasBeenStamped)
		{
		    var stamp = GetStampText(_ptr, _originalReference);
		    if (!string.IsNullOrEmpty(stamp))
			ImageHelper.StampImage(ref _bmpImage, stamp);
		}
	    }


	    /// <summary>
	    /// Any existing file is deleted so CreateNew starts from an empty file. _ptr.Size is taken
	    /// right after encoding, before the original tags are written into the same stream.
	    /// </summary>
	    protected void AdjustByQuality(ref Bitmap _bmpImage, string _path, object _originalTags, BlobPointer _ptr, int _quality)
	    {
		if (System.IO.File.Exists(_path))
		    System.IO.File.Delete(_path);
		using (Stream stream = System.IO.File.Open(_path, FileMode.CreateNew))
		{
		    FoundationImageHelper.SaveToStream(_bmpImage, stream, ImageHelper.GetImageFormat(_ptr.MIMEType), _quality);
		    _ptr.Size = stream.Length;
		    if (_originalTags != null)
		    {
			var tags = GetImageTags(_ptr, stream);
			if (tags != null)
			{
			    tags.CopyFrom(_originalTags as TagLib.Image.File);
			    tags.Save();
			}
		    }
		    stream.Close();
		}
	    }

	    protected override void Adjust(BlobPointer _ptr, ImageStoreFileType _type, int _maxRes, int _quality, string _stampExpression)
	    {
		Bitmap image = null;
		MediaReference mediaReference = null;
		MediaReference originalReference = null;
		try
		{
		    mediaReference = _ptr.GetMediaReference(_type);
		    // The pointer is given a copy of its reference, so loading and rewriting work on the
		    // copy while the previous reference is kept for restoring.
		    originalReference = CopyMediaReference(mediaReference);
		    _ptr.SetMediaReference(_type, originalReference);
		    if (LoadBlob(_ptr, _type, MediaReferenceType.Path))
		    {
			var sourceReference = _ptr.GetMediaReference(_type);
                    

			// grab tags
			object originalTags = null;
			{
			    // originalTags may be null; the casts below hold because GetImageTags only returns
			    // TagLib.Image.File or null.
			    originalTags = GetImageTags(_ptr, sourceReference.MediaStream);
			    AdjustExifTags(_ptr, (TagLib.Image.File) originalTags);
			    // EXIF date and position are copied to the pointer only for the original image,
			    // not for drawings.
			    if(_type == ImageStoreFileType.Original)
				SetExifDataToBlobPointer(_ptr, (TagLib.Image.File)originalTags);
			}
                    // adjust the size
			using (sourceReference.MediaStream)
			{
			    image = AdjustByScale(sourceReference.MediaStream, _maxRes);
			    sourceReference.MediaStream.Close();
			}
			// Cleared so the closed stream is not used again through the reference.
			sourceReference.MediaStream = null;


			// stamp the image
			AdjustByStamp(ref image, _stampExpression, mediaReference, _ptr);

			// save at the requested quality
			AdjustByQuality(ref image, sourceReference.FileLocation, originalTags, _ptr, _quality);
			// After a successful save the previous reference is no longer needed and is cleaned
			// up.
			mediaReference.CleanUp();
			mediaReference = null;


		    }
		    else
		    {
			// When loading fails, the previous reference is put back and the unused copy is
			// cleaned up.
			_ptr.SetMediaReference(_type, mediaReference);

			if(originalReference != null)
			    originalReference.CleanUp();
			TraceFileHelper.Warning("Failed to load BlobPointer {0} File {1} in AdjustScale.", _ptr.Guid, _ptr.FileBlobGuid);
		    }
		}
		catch (Exception ex)
		{
		    _ptr.SetMediaReference(_type, mediaReference);
		    if(originalReference != null)
			originalReference.CleanUp();
		    TraceFileHelper.Warning("AdjustScale failed for FileBlobGuid {0}, reverting to original reference.", _ptr.FileBlobGuid);
		    TraceFileHelper.Exception(ex);
		}
		finally
		{
		    // Set even after a failure, so later calls skip AdjustExifTags.
		    _ptr.HasBeenAdjusted = true;
		    mediaReference = null;
		    originalReference = null;
		    image?.Dispose();
		}
	    }


	    /// <summary>
	    /// The date is always copied, even when it is null. A position is set only when both
	    /// latitude and longitude exist, with altitude included if present.
	    /// </summary>
	    public void SetExifDataToBlobPointer(BlobPointer _bp, TagLib.Image.File _tags)
	    {
		if (_tags != null && _tags.ImageTag != null)
		{
		    _bp.ExifDateTime = _tags.ImageTag.DateTime;
		    if (_tags.ImageTag.Latitude.HasValue && _tags.ImageTag.Longitude.HasValue)
		    {
			if (_tags.ImageTag.Altitude.HasValue)
			{
			    _bp.ExifPosition = new Position(_tags.ImageTag.Latitude.Value, _tags.ImageTag.Longitude.Value,
				_tags.ImageTag.Altitude.Value);
			}
			else
			{
			    _bp.ExifPosition = new Position(_tags.ImageTag.Latitude.Value, _tags.ImageTag.Longitude.Value);    
			}

		    }

		}
	    }

	    /// <summary>
	    /// Prefers the reference's in-memory object; otherwise it decodes a Bitmap from the media
	    /// stream, which is disposed afterwards.
	    /// </summary>
	    protected override object GetMediaAsObject(BlobPointer _blobPointer, ImageStoreFileType _blobType)
	    {
		var reference = _blobPointer.GetMediaReference(_blobType);
		if (reference.InMemoryObject != null)
		    return reference.InMemoryObject;
		using (var imageStream = GetMediaAsStream(_blobPointer, _blobType))
		{
		    if (imageStream != null)
			return FoundationImageHelper.CreateBitmap(imageStream);
		    return null;
		}
	    }


	    protected override LocalStorage.LocalStorage.BinaryStore GetBinaryStore()
	    {
		return MobileCoreController.BlobBinaryStore;
	    }

	    protected void AdjustExifTags(BlobPointer _blobPointer, TagLib.Image.File _tags)
	    {
            
		// Does nothing for missing tags or for a pointer that was already adjusted.
		if (_tags == null || _tags.ImageTag == null || _blobPointer.HasBeenAdjusted)
		    return;

		var exifInjectionPos = (string)MobileCoreController.GetInstance().SettingManager["EXIF_INJECTION_POS"];

		// An IFD tag is added when none exists, so the writes below have a tag to land in.
		if(_tags.ImageTag.AllTags.Count == 0)
		    _tags.ImageTag.AllTags.Add(new TagLib.IFD.IFDTag()); //make sure tag is created


		// Orientation is reset to None on every adjusted image.
		_tags.ImageTag.Orientation = TagLib.Image.ImageOrientation.None;


		// A missing position is filled first from the device's current position. If that is null,
		// it is filled from the EXIF_INJECTION_POS setting, evaluated with the stamp expression's
		// in-memory references.
		if (!_tags.ImageTag.Latitude.HasValue || !_tags.ImageTag.Longitude.HasValue)
		{
		    var position = MobileCoreController.GetPosition();
		    if (position != null)
		    {
			_tags.ImageTag.Latitude = position.Latitude;
			_tags.ImageTag.Longitude = position.Longitude;
			_tags.ImageTag.Altitude = position.Elevation;
			_blobPointer.ExifPositionSource = AnswerSource.SetBySystem;
		    }
		    else if (!string.IsNullOrEmpty(exifInjectionPos) && _blobPointer.StampExpression != null)
		    {
			var positionExression = new BonExpression();
			positionExression.Expression = exifInjectionPos;
			positionExression.ExpectedDataType = typeof(Position);
			positionExression.PropertyUsage = new PropertyUsage();
			positionExression.InMemoryReferences = _blobPointer.StampExpression.InMemoryReferences;
			try
			{
			    position = (Position)m_bonHandler.Evaluate(positionExression, false);
			    if (position != null)
			    {
				_tags.ImageTag.Latitude = position.Latitude;
				_tags.ImageTag.Longitude = position.Longitude;
				_tags.ImageTag.Altitude = position.Elevation;
				_blobPointer.ExifPositionSource = AnswerSource.SetBySystem;
			    }
			}
			catch (Exception ex )
			{
			    // A failed evaluation is logged and leaves the position unset.
			    TraceFileHelper.Exception(ex);
			}
            
		    }
		}

		// A missing capture date defaults to the device's local current time.
		if (!_tags.ImageTag.DateTime.HasValue)
		{
		    _tags.ImageTag.DateTime = DateTime.Now;
		}
	    }
	}
}
