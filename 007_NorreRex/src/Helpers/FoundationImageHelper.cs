/*
 * Decodes, scales, letterboxes, rotates and encodes Android bitmaps, using System.Drawing
 * Rectangle and Size for geometry and the GraphicsHelper extension to turn rectangles into Android
 * Rect. GetThumbnailRect computes an aspect-fitted, centred rectangle, which both thumbnail paths
 * and GetScaledDownImage pass to CreateThumbnail for the actual scaling. The stream-decoding
 * methods turn Java.Lang.OutOfMemoryError into a managed OutOfMemoryException, so callers can
 * catch it as a .NET exception. Intermediate bitmaps are disposed inside the methods, and each
 * returned Bitmap or Stream belongs to the caller.
 */
using System;
using System.IO;
using System.Drawing;

using Android.Graphics;
using Bitmap = Android.Graphics.Bitmap;
using Android.App;
using NorreRex.Enums;

namespace NorreRex.Helpers
{
    public static class FoundationImageHelper
    {
		/// <summary>
		/// Fits the image's aspect ratio inside the thumbnail and centres it on the short axis. For
		/// example, a 400×200 image in a 100×100 thumbnail gives calcHeight = (int)(100 × 0.5) = 50
		/// and the rect (0, 25, 100, 50). Integer division of the leftover space rounds the offset
		/// down.
		/// </summary>
		static Rectangle GetThumbnailRect( Size _szImage , Size _szThumbnail )
		{
			Rectangle result;

			//Image is Square
			if ( _szImage.Width == _szImage.Height )
			{
				result = new Rectangle( 0 , 0 , _szThumbnail.Width , _szThumbnail.Height );
			}
			//Image is wider than taller
			else if ( _szImage.Width > _szImage.Height )
			{
				var calcHeight = (int)( _szThumbnail.Height * ( (double)_szImage.Height / (double)_szImage.Width ) );
				result = new Rectangle( 0 , ( _szThumbnail.Height - calcHeight ) / 2 , _szThumbnail.Width , calcHeight );
			}
			//Image is taller than wide
			else
			{
				var calcWidth = (int)( _szThumbnail.Width * ( (double)_szImage.Width / (double)_szImage.Height ) );
				result = new Rectangle( ( _szThumbnail.Width - calcWidth ) / 2 , 0 , calcWidth , _szThumbnail.Height );
			}

			return result;
		}
		/// <summary>
		/// Makes a transparent ARGB_8888 bitmap of _szWholeImage and draws the source rectangle of
		/// the inner bitmap, scaled into the destination rectangle. Pixels outside the destination
		/// stay fully transparent. Only the Canvas is disposed; the new bitmap goes to the caller.
		/// </summary>
		static Bitmap GetLetterBoxedImage( Size _szWholeImage,  Bitmap _bmpInnerImage, Rectangle _rectInnerImageDest, Rectangle _rectInnerImageSrc)
		{
			Bitmap bitmap = Bitmap.CreateBitmap( _szWholeImage.Width, _szWholeImage.Height, Bitmap.Config.Argb8888);

			using ( var canvas = new Canvas( bitmap ) )
			{
				canvas.DrawARGB( 0 , 0 , 0 , 0 );
				canvas.DrawBitmap( _bmpInnerImage ,   _rectInnerImageSrc.GetRect() , _rectInnerImageDest.GetRect() , new Paint() );
			}

			return bitmap;
		}

		/// <summary>
		/// Only PNG and JPG map to a compress format; any other enum value yields null.
		/// </summary>
		public static Bitmap.CompressFormat GetImageFormat( BiomeImageFormats biomeImageFormat )
		{
			switch ( biomeImageFormat )
			{
				case BiomeImageFormats.PNG:
					return Bitmap.CompressFormat.Png;
				case BiomeImageFormats.JPG:
					return Bitmap.CompressFormat.Jpeg;
				default:
					return null;
			}
		}
	
		/// <summary>
		/// Only Png maps to PNG; any other value, including null, maps to JPG.
		/// </summary>
		public static BiomeImageFormats GetBiomeImageFormat( Bitmap.CompressFormat imageFormat )
		{
			if ( Bitmap.CompressFormat.Png == imageFormat )
			{
				return BiomeImageFormats.PNG;
			}
			else
			{
				return BiomeImageFormats.JPG;
			}
		}

		/// <summary>
		/// Relative paths are resolved under FileSystem.GetStoragePath(). Null, empty or
		/// non-existent paths return null instead of throwing.
		/// </summary>
		public static Bitmap GetImageFromFileSystem( string pathToFile )
		{
			if ( string.IsNullOrEmpty( pathToFile ) )
				return null;

			string fileName = pathToFile;
			if ( !System.IO.Path.IsPathRooted( pathToFile ) )
			{
				fileName = System.IO.Path.Combine( FileSystem.GetStoragePath() , pathToFile );
			}

			if ( !File.Exists( fileName ) )
			{
				return null;
			}

			return BitmapFactory.DecodeFile( fileName );
		}
				
		/// <summary>
		/// A null bitmap yields an empty array, not null. Quality 100 is the highest JPEG quality,
		/// and PNG ignores it because it is lossless. The stream is rewound before copying because
		/// Compress leaves its position at the end.
		/// </summary>
		public static byte[] GetBytes( Bitmap i, Bitmap.CompressFormat imageFormat )
		{
			byte[] bm = new byte[0];
			MemoryStream ms = null;

			try
			{
				if ( i != null)
				{
					ms = new MemoryStream();
					i.Compress(imageFormat, 100, ms);

					int byteCount = Convert.ToInt32(ms.Length);
					bm = new byte[byteCount];
					ms.Position = 0;
					ms.Read(bm, 0, byteCount);
				}
				return bm;
			}
			finally
			{
				if ( ms != null )
				{
					ms.Dispose();
				}
			}
		}
		/// <summary>
		/// The returned MemoryStream is still positioned at its end after Compress, so the caller
		/// must set Position to 0 before reading it and must dispose it. A null bitmap gives null.
		/// </summary>
		public static Stream GetStream( Bitmap i,Bitmap.CompressFormat imageFormat )
		{
			if ( i != null )
			{
				var ms = new MemoryStream();
				
				i.Compress( imageFormat , 100 , ms );
				return ms;
			}
			return null;
		}
		/// <summary>
		/// Scales the decoded image, then draws the whole scaled bitmap onto a transparent width ×
		/// height bitmap at the rectangle reported through origRect. The using block disposes the
		/// intermediate scaled bitmap once it has been copied.
		/// </summary>
		public static Bitmap GetThumbnail( Stream stream , int width , int height )
		{
			Rectangle origRect;

			using ( Bitmap bmpThumbnail = GetThumbnailWithoutLetterBox( stream , width , height , out origRect ) )
			{
				var bmpSize = new Size( width , height );
				var bmpThumbnailRect = new Rectangle( 0 , 0 , bmpThumbnail.Width , bmpThumbnail.Height );

				Bitmap bmpFinal = GetLetterBoxedImage( bmpSize , bmpThumbnail , origRect , bmpThumbnailRect );
				return bmpFinal;
			}
		
		}

		/// <summary>
		/// Decodes the stream, scales it to the size from GetThumbnailRect and disposes the decoded
		/// original on the way out. _origRect reports the decoded image's full bounds at (0, 0).
		/// </summary>
		public static Bitmap GetThumbnailWithoutLetterBox( Stream stream , int width , int height , out Rectangle _origRect )
		{
			Bitmap bmpOrig;
			using ( bmpOrig = BitmapFactory.DecodeStream( stream ) )
			{
				try
				{
					_origRect = new Rectangle( 0 , 0 , bmpOrig.Width , bmpOrig.Height );
					var szOrig = new Size( bmpOrig.Width , bmpOrig.Height );
					var szThumb = new Size( width , height );
					Rectangle rectThumb = GetThumbnailRect( szOrig , szThumb );

					Bitmap thumbnailBitmap = CreateThumbnail( bmpOrig , rectThumb );
					return thumbnailBitmap;
				}
				catch ( Java.Lang.OutOfMemoryError )
				{
					throw new OutOfMemoryException();
				}
			}
		}

		public static Bitmap GetThumbnailWithoutLetterBox( Stream stream , int width , int height )
		{
			Rectangle origRect;
			
			return GetThumbnailWithoutLetterBox(stream,width, height, out origRect);	
		}
		
		
		/// <summary>
		/// Returns null for a null or empty stream, and the decoded bitmap unchanged when it
		/// already fits within maxWidth × maxHeight. Otherwise it scales to the fitted size:
		/// 2000×1000 with a 500×500 limit gives (int)(500 × 0.5) = 250, so 500×250. Reading
		/// stream.Length needs a seekable stream.
		/// </summary>
		public static Bitmap GetScaledDownImage( Stream stream , int maxWidth , int maxHeight )
		{

			Bitmap bmpOrig = null;
			try
			{
				if ( stream != null && stream.Length > 0)
				{
					bmpOrig = BitmapFactory.DecodeStream( stream );

					var szOrig = new Size( bmpOrig.Width , bmpOrig.Height );
					var szThumb = new Size( maxWidth , maxHeight );

					if ( szOrig.Width <= maxWidth && szOrig.Height <= maxHeight )
					{
						Bitmap unscaled = bmpOrig;
						// Clearing bmpOrig hands the bitmap to the caller; otherwise the finally
						// block would dispose the bitmap being returned.
						bmpOrig = null;
						return unscaled;
					}

					var rectThumb = GetThumbnailRect( szOrig , szThumb );
					// The centring offsets are not needed here, since CreateThumbnail reads only
					// Width and Height.
					rectThumb.X = 0;
					rectThumb.Y = 0;
					var bmpThumbnail = CreateThumbnail( bmpOrig , rectThumb );
					return bmpThumbnail;
				}
				else
				{
					return null;
				}
			}
			catch ( Java.Lang.OutOfMemoryError )
			{
				throw new OutOfMemoryException();
			}
			finally
			{
				bmpOrig?.Dispose();
			}
		}

		/// <summary>
		/// Filtering is off, so scaling picks the nearest pixels instead of interpolating.
		/// </summary>
		static Bitmap CreateThumbnail( Bitmap _bmpOrig , Rectangle _rectThumb )
		{
			return Bitmap.CreateScaledBitmap( _bmpOrig , _rectThumb.Width , _rectThumb.Height , false );
		}
		/// <summary>
		/// Seekable streams are rewound, so a stream that was already read still decodes from the
		/// start. InMutable makes the result mutable, which a Canvas needs before it can draw on
		/// it, for example through DrawImage.
		/// </summary>
		public static Bitmap CreateBitmap( Stream source )
		{
			if ( source == null || source.Length == 0 )
			{
				TraceFileHelper.Info( "Create Bitmap Source is null" );

				return null;
			}

			if ( source.CanSeek )
			{
				source.Seek( 0 , SeekOrigin.Begin );
			}

			try
			{
				var opt = new BitmapFactory.Options() { InMutable = true };
				
				return BitmapFactory.DecodeStream(source,null,opt);
			}
			catch ( Java.Lang.OutOfMemoryError )
			{
				throw new OutOfMemoryException();
			}
		}
		public static void SaveToStream( Bitmap _bitmap , Stream _stream )
		{
			_bitmap.Compress( Bitmap.CompressFormat.Jpeg, 100 , _stream );
		}

		/// <summary>
		/// Any format other than Jpeg is written as PNG, with quality forced to 100 because PNG is
		/// lossless.
		/// </summary>
		public static void SaveToStream(Bitmap _bitmap,Stream _stream,ImageFormat _format,int _quality)
		{
			Bitmap.CompressFormat cf;
			if ( _format.Equals( ImageFormat.Jpeg ) ) 
			{
				cf = Bitmap.CompressFormat.Jpeg;
			}
			else
			{
				cf = Bitmap.CompressFormat.Png;
				_quality = 100;
			}
			_bitmap.Compress( cf , _quality , _stream );
		}

		public static Bitmap BitmapFromStream( Stream _stream )
		{
			try
			{
				return BitmapFactory.DecodeStream( _stream );
			}
			catch ( Java.Lang.OutOfMemoryError )
			{
				throw new OutOfMemoryException();
			}
		}
		/// <summary>
		/// EraseColor fills every pixel with the packed ARGB int.
		/// </summary>
		public static Bitmap CreateBitmap( int _x , int _y , int _colorInt)
		{
			var bmp = Bitmap.CreateBitmap( _x , _y , Bitmap.Config.Argb8888 );
			bmp.EraseColor( _colorInt );
			return bmp;
		}
		public static Bitmap CreateBitmap( int _x, int _y)
		{
			return Bitmap.CreateBitmap(_x, _y, Bitmap.Config.Argb8888);
		}
		/// <summary>
		/// Draws onto _destination in place, so that bitmap must be mutable. The source rectangle
		/// is scaled to fit the destination rectangle.
		/// </summary>
		public static void DrawImage( Bitmap _source , Bitmap _destination , Rectangle _sourceRect , Rectangle _destinationRect )
		{
			var canvas = new Canvas( _destination );
			canvas.DrawBitmap( _source , _sourceRect.GetRect() , _destinationRect.GetRect() , new Paint() );
		}

		/// <summary>
		/// Rotates about the origin, and CreateBitmap with the matrix sizes the result to the
		/// rotated bounds, so a 300×200 bitmap turned by 90 becomes 200×300. Filtering smooths
		/// angles that are not right angles. The source bitmap stays with the caller.
		/// </summary>
		public static Bitmap RotateBitmap(Bitmap source, float angle)
		{
			using(Matrix matrix = new Matrix())
			{
				matrix.PostRotate(angle);
				return Bitmap.CreateBitmap(source, 0, 0, source.Width, source.Height, matrix, true);
			}
		}
	}
}
