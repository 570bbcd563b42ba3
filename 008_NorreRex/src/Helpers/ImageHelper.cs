/*
 * Loads, measures, scales, stamps and encodes Android bitmaps, and converts them to and from
 * streams and bytes. It also reads and copies EXIF tags through TagLib and maps MIME types to
 * image formats. Stream thumbnails are decoded twice: a bounds-only pass reads the header, the
 * stream is rewound, then a subsampled decode runs and the result is scaled to fit.
 * GetScaledDownImage takes that path only when the image exceeds the bounds; otherwise it decodes
 * at full size. Most stream methods seek, so callers should pass seekable streams. Java
 * OutOfMemoryError from decoding is rethrown as the .NET OutOfMemoryException.
 */
using System;
using System.Drawing;
using System.IO;
using sytaFen.Helpers;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Local.Objects;
using NorreRex.Managers;

using Android.Graphics;
using Java.Nio;
using Java.Nio.Channels;
using Android.Text;

namespace NorreRex.Helpers
{
	public static class ImageHelper
	{
		/// <summary>
		/// Fits the image inside the thumbnail without distortion by taking the smaller of the two
		/// scale factors, then centres it along the other axis. Example: a 400x200 image in a
		/// 100x100 thumbnail gives width aspect 0.25 and height aspect 0.5, so the scale is 0.25,
		/// the size is 100x50 and the top offset is (100-50)/2 = 25, giving (0,25,100,50).
		/// </summary>
		private static Rectangle GetThumbnailRect(Size _szImage, Size _szThumbnail) 
		{
			float fScale;
			float fWidthAspect = _szThumbnail.Width / (float)_szImage.Width;
			float fHeightAspect = _szThumbnail.Height / (float)_szImage.Height;
			int iLeftOffset = 0;
			int iTopOffset = 0;

			if (fWidthAspect < fHeightAspect)
			{
				fScale = fWidthAspect;
				iTopOffset = (int)(_szThumbnail.Height - (fScale * _szImage.Height)) / 2;
			}
			else
			{
				fScale = fHeightAspect;
				iLeftOffset = (int)(_szThumbnail.Width - (fScale * _szImage.Width)) / 2;
			}

			int iWidth = (int)(_szImage.Width * fScale);
			int iHeight = (int)(_szImage.Height * fScale);

			return new Rectangle(iLeftOffset, iTopOffset, iWidth, iHeight);
		}

		/// <summary>
		/// Draws the source rectangle of the inner image into the destination rectangle of a new
		/// bitmap of the whole size. Whatever lies outside the destination is left as
		/// FoundationImageHelper.CreateBitmap produced it.
		/// </summary>
		private static Android.Graphics.Bitmap GetLetterBoxedImage(Size _szWholeImage, Android.Graphics.Bitmap _bmpInnerImage, Rectangle _rectInnerImageDest, Rectangle _rectInnerImageSrc)
		{
			Android.Graphics.Bitmap bmpLetterBox = FoundationImageHelper.CreateBitmap(_szWholeImage.Width, 
																	_szWholeImage.Height);

			FoundationImageHelper.DrawImage(_bmpInnerImage, bmpLetterBox, _rectInnerImageSrc, _rectInnerImageDest);

			return bmpLetterBox;
		}

		/// <summary>
		/// Any MIME type other than PNG, JPEG or TIFF falls back to JPEG.
		/// </summary>
		public static ImageFormat GetImageFormat(MIMETypes _mimeType)
		{
			switch (_mimeType)
			{
				case MIMETypes.PNG:
					return ImageFormat.Png;
				case MIMETypes.JPEG:
					return ImageFormat.Jpeg;
				case MIMETypes.TIFF:
					return ImageFormat.Tiff;
				default:
					return ImageFormat.Jpeg;
			}
		}

		/// <summary>
		/// Returns JPEG for every argument.
		/// </summary>
		public static ImageFormat GetImageFormat(BiomeImageFormats biomeImageFormat)
		{
			return ImageFormat.Jpeg;
		}

		/// <summary>
		/// Returns JPG for every argument.
		/// </summary>
		public static BiomeImageFormats GetBiomeImageFormat(ImageFormat imageFormat)
		{
			return BiomeImageFormats.JPG;
		}

		/// <summary>
		/// The blob manager must load the blob by path first, so that GetMediaReference can hand
		/// back a stream. The buffer is sized from the stream's Length, and a null stream yields an
		/// empty array.
		/// </summary>
		public static byte[] BlobPointerToBytes(BlobManager _im, BlobPointer _blobPointer, ImageStoreFileType _fileType)
		{
			_im.LoadBlob(_blobPointer, _fileType, MediaReferenceType.Path);
			using (Stream strm = _blobPointer.GetMediaReference(_fileType).MediaStream)
			{
				if (strm != null)
				{
					byte[] bytes = new byte[strm.Length];
					strm.Read(bytes, 0, bytes.Length);

					return bytes;
				}
				else
				{
					return new byte[0];
				}
			}
		}

		/// <summary>
		/// The desktop bitmap encoded in the given format, as stored in a blob.
		/// </summary>
		public static byte[] GetBytes(System.Drawing.Bitmap _bitmap, System.Drawing.Imaging.ImageFormat _format)
		{
			using (var ms = new MemoryStream())
			{
				_bitmap.Save(ms, _format);
				return ms.ToArray();
			}
		}

		/// <summary>
		/// The smaller of the width and height ratios is the one that limits the fit, so that side
		/// takes the bound and the other side is scaled by the same ratio. Example: an 800x600
		/// image in 400x400 bounds gives ratios 0.5 and 0.667, so the result is 400 by 600*0.5 =
		/// 300. Convert.ToInt32 rounds to the nearest integer.
		/// </summary>
		public static void GetImageBestFit(int _imageWidth, int _imageHeight, int _boundsWidth , int _boundsHeight , out int _bestFitWidth , out int _bestFitHeight) 
		{
			double dImageRatio = (double)_boundsWidth / (double)_imageWidth;
			double dBoundRatio = (double)_boundsHeight / (double)_imageHeight;

			if (dImageRatio < dBoundRatio) 
			{
				_bestFitWidth = _boundsWidth;
				Double ctmp = (double)_imageHeight * dImageRatio;
				_bestFitHeight = Convert.ToInt32(ctmp);
			}
			else 
			{
				Double ctmp = (double)_imageWidth * dBoundRatio;
				_bestFitWidth = Convert.ToInt32(ctmp);
				_bestFitHeight = _boundsHeight;
			}
		}
		 
		/// <summary>
		/// A square image does not count as portrait.
		/// </summary>
		public static bool IsPortrait(int _imageWidth , int _imageHeight)
		{
			return _imageHeight > _imageWidth;
		}

		/// <summary>
		/// On a seekable stream the current position is saved, the stream is rewound so TagLib
		/// parses from the start, and the position is restored afterwards. A parse failure is
		/// logged and returns null. A file that is not a TagLib.Image.File also yields null.
		/// </summary>
		public static TagLib.Image.File GetExifImageTag(Stream _stream, BlobPointer bp)
		{
			long streamPosition = -1;
			if (_stream.CanSeek)
			{
				streamPosition = _stream.Position;
				_stream.Seek(0, SeekOrigin.Begin);
			}

			TagLib.Image.File returnValue = null;

			try 
			{ 
				returnValue = TagLib.File.Create(new StreamFileAbstraction(_stream), MIMETypeHelper.MIMETypeToString(bp.MIMEType), TagLib.ReadStyle.Average) as TagLib.Image.File;
			}
			catch(Exception e) 
			{
				TraceFileHelper.Info("Failed to get Exif on blob pointer {0} with error {1}", bp.Guid, e.Message);
			}

			if (_stream.CanSeek && streamPosition > -1)
				_stream.Seek(streamPosition, SeekOrigin.Begin);

			return returnValue;
		}

		/// <summary>
		/// Reads the tag already in this stream, copies the fields of _tag into it and saves it
		/// back through the same stream, then restores the caller's position. Nothing happens when
		/// _tag is null.
		/// </summary>
		public static void AddExifImageTagData(Stream _stream, BlobPointer _bp, TagLib.Image.File _tag)
		{
			if (_tag != null)
			{
				long streamPosition = _stream.Position;
				TagLib.Image.File tag = GetExifImageTag(_stream, _bp);
				if (tag != null)
				{
					tag.CopyFrom(_tag);
					tag.Save();
				}

				if (_stream.CanSeek)
					_stream.Seek(streamPosition, SeekOrigin.Begin);
			}
		}

		/// <summary>
		/// The font size is 4% of the height, truncated, then scaled by 0.8. Example: height 1000
		/// gives 40, then 32. Because _bmp is passed by ref, an immutable bitmap is replaced by a
		/// mutable copy and the original is disposed, so the caller ends up holding the copy.
		/// </summary>
		public static void StampImage(ref Android.Graphics.Bitmap _bmp, string _stamp)
		{
			float _fontsize = (int)(0.04 * _bmp.Height) * 0.8f;

			if (!_bmp.IsMutable)
			{
				using (_bmp)
				{
					_bmp = CreateMutableBitmap(_bmp);
				}
			}

			using (var text_paint = new TextPaint(PaintFlags.AntiAlias))
			{
				// The configured colour has its '#' removed and is parsed as a hexadecimal
				// integer.
				int color = int.Parse(Config.GetSettingValue("StampHexColor", "#FFFD6800").Replace("#", ""), System.Globalization.NumberStyles.HexNumber);

				text_paint.Color = global::sytaFen.Helpers.ColorHelper.FromInt(color);
				text_paint.TextSize = _fontsize;
				text_paint.SetShadowLayer(1f, 0, 1, Android.Graphics.Color.Black);

				using (var canvas = new Canvas(_bmp))
				{
					// StaticLayout wraps the text at the bitmap's width. The translate places the
					// bottom of the text block on the bitmap's bottom edge.
					using (var layout = new StaticLayout(_stamp, text_paint, _bmp.Width,
							 Android.Text.Layout.Alignment.AlignNormal, 1, 0, true))
					{
						canvas.Translate(0, _bmp.Height - layout.Height);
						layout.Draw(canvas);

					}
				}
			}

		}

		/// <summary>
		/// The quality value applies only to JPEG; every other format is written as PNG at 100. A
		/// null bitmap or stream writes nothing.
		/// </summary>
		public static void SaveBitmap(Android.Graphics.Bitmap _bitmap, Stream _stream, ImageFormat _format, int _quality)
		{
			if (_bitmap != null && _stream != null)
			{
				Android.Graphics.Bitmap.CompressFormat formatNative = Android.Graphics.Bitmap.CompressFormat.Jpeg;
				if (_format != ImageFormat.Jpeg)
				{
					formatNative = Android.Graphics.Bitmap.CompressFormat.Png;
					_quality = 100;
				}
				_bitmap.Compress(formatNative, _quality, _stream);
			}
		}
		/// <summary>
		/// The bounds-only decode reads the header without allocating pixels. The stream must be
		/// seekable because it is rewound before each pass.
		/// </summary>
		public static Android.Graphics.Bitmap GetThumbnail(Stream _stream, int _width, int _height)
		{
			BitmapFactory.Options options = new BitmapFactory.Options();
			options.InJustDecodeBounds = true;
			_stream.Seek(0, SeekOrigin.Begin); //Could fail without first seek

			Android.Graphics.Bitmap result = null;

			try
			{
				BitmapFactory.DecodeStream(_stream, null, options);
			}
			catch (Java.Lang.OutOfMemoryError)
			{
				throw new OutOfMemoryException();
			}

			_stream.Seek(0, SeekOrigin.Begin); //Needed to read again.

			// The integer sample size comes from the larger reduction. Example: 4000x3000 down to
			// 200x200 gives max(20, 15) = 20. Android treats values below 1 as 1.
			options.InSampleSize = Java.Lang.Math.Max(options.OutWidth / _width, options.OutHeight / _height);

			options.InJustDecodeBounds = false;
			try
			{
				result = BitmapFactory.DecodeStream(_stream, null, options);

				int iImageWidth = result.Width;
				int iImageHeight = result.Height;

				float fScale;
				float fWidthRatio = _width / (float)iImageWidth;
				float fHeightRatio = _height / (float)iImageHeight;

				// The smaller ratio is chosen so that both sides of the decoded bitmap fit inside
				// the requested size.
				if (fWidthRatio < fHeightRatio)
				{
					fScale = fWidthRatio;
				}
				else
				{
					fScale = fHeightRatio;
				}

				int iWidth = (int)(iImageWidth * fScale);
				int iHeight = (int)(iImageHeight * fScale);

				result = Android.Graphics.Bitmap.CreateScaledBitmap(result, iWidth, iHeight, true);
			}
			catch (Java.Lang.OutOfMemoryError)
			{
				throw new OutOfMemoryException();
			}

			return result;
		}

		/// <summary>
		/// Reads only the header and leaves the stream wherever decoding stopped, so callers must
		/// rewind before decoding it again.
		/// </summary>
		public static void GetImageSize(Stream _stream, ref int _width, ref int _height)
		{
			BitmapFactory.Options options = new BitmapFactory.Options();
			options.InJustDecodeBounds = true;

			try
			{
				BitmapFactory.DecodeStream(_stream, null, options);

				_width = options.OutWidth;
				_height = options.OutHeight;
			}
			catch (Java.Lang.OutOfMemoryError)
			{
				throw new OutOfMemoryException();
			}
		}

		public static Size GetImageSize(string _path)
		{
			int width = 0;
			int height = 0;
			using (Stream strm = new FileStream(_path, FileMode.Open, FileAccess.Read))
			{
				GetImageSize(strm, ref width, ref height);
			}
			return new Size(width, height);
		}

		/// <summary>
		/// Copies as RGB565, a format with no alpha channel. A null bitmap returns null.
		/// </summary>
		public static Android.Graphics.Bitmap CreateMutableBitmap(Android.Graphics.Bitmap _bitmap)
		{
			Android.Graphics.Bitmap mutableBmp = null;
			if (_bitmap != null)
			{
				mutableBmp = _bitmap.Copy(Android.Graphics.Bitmap.Config.Rgb565, true);
			}

			return mutableBmp;
		}

		#region Create Bitmap from file
		/// <summary>
		/// Returns null after the trace message when the file is missing or its header gives no
		/// positive size.
		/// </summary>
		public static Android.Graphics.Bitmap CreateMutableBitmap(string _fileLocation)
		{
			int width = 0;
			int height = 0;

			if (File.Exists(_fileLocation))
			{
				using (Stream strm = new FileStream(_fileLocation, FileMode.Open))
				{
					GetImageSize(strm, ref width, ref height);
				}

				if (width > 0 && height > 0)
				{
					using (Java.IO.RandomAccessFile rf = new Java.IO.RandomAccessFile(_fileLocation, "rw"))
					{
						using (FileChannel fileChannel = rf.Channel)
						{
							Android.Graphics.Bitmap bitmap = Android.Graphics.Bitmap.CreateBitmap(width, height, Android.Graphics.Bitmap.Config.Argb4444);
							MappedByteBuffer flBuf = fileChannel.Map(FileChannel.MapMode.ReadWrite, 0, (width * height * 4)); //4bpp
							flBuf.Position(0);
							bitmap.CopyPixelsFromBuffer(flBuf);
							return bitmap;
						}
					}
				}
			}

			TraceFileHelper.Info("File doesn't exist");

			return null;
		}
		#endregion


		/// <summary>
		/// Always compresses at quality 100. The returned MemoryStream is left at its end, so the
		/// caller must rewind it before reading.
		/// </summary>
		public static Stream GetStream(Android.Graphics.Bitmap _bitmap, ImageFormat _format)
		{
			MemoryStream strm = new MemoryStream();
			Android.Graphics.Bitmap.CompressFormat formatNative = Android.Graphics.Bitmap.CompressFormat.Jpeg;
			if (_format != ImageFormat.Jpeg)
				formatNative = Android.Graphics.Bitmap.CompressFormat.Png;

			_bitmap.Compress(formatNative, 100, strm);

			return strm;
		}

		/// <summary>
		/// Stretches to exactly the requested size without filtering, so the aspect ratio is not
		/// kept.
		/// </summary>
		public static Android.Graphics.Bitmap GetThumbnail(Android.Graphics.Bitmap _bitmap, int _width, int _height)
		{
			if (_bitmap != null)
			{
				return Android.Graphics.Bitmap.CreateScaledBitmap(_bitmap, _width, _height, false);
			}

			return null;
		}

		public static Android.Graphics.Bitmap GetScaledDownImage(Stream _strm, int _width, int _height)
		{
			int iOriginalWidth = 0, iOriginalHeight = 0;
			GetImageSize(_strm, ref iOriginalWidth, ref iOriginalHeight);

			// Rewinds because the size probe consumed part of the stream.
			_strm.Seek(0, SeekOrigin.Begin);

			if (iOriginalWidth > _width || iOriginalHeight > _height)
			{
				return GetThumbnail(_strm, _width, _height);
			}
			else
			{
				BitmapFactory.Options options = new BitmapFactory.Options();
				options.InJustDecodeBounds = false;

				try
				{
					return BitmapFactory.DecodeStream(_strm, null, options);

				}
				catch (Java.Lang.OutOfMemoryError)
				{
					throw new OutOfMemoryException();
				}

			}
		}
	}
}
