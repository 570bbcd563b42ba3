/*
 * Renders a string as a barcode image for a question type and returns it wrapped in a BlobPointer.
 * Format, size and whether the encoded value is printed under the bars are each read from the
 * question type's Identifiers dictionary. When a key is missing or does not parse, the fallbacks
 * are Data Matrix, 400 by 400 pixels and a pure barcode. CreateBarcode builds ZXing encoding
 * options from those settings, draws the bitmap and writes it as a PNG to a uniquely named temp
 * file. It then hands the BlobPointer to the blob manager for preparation.
 */
namespace NorreRex.Helpers 
{
    using System;
    using System.IO;

    using Android.Graphics;

    using NorreRex.Controllers;
    using NorreRex.Enums;
    using NorreRex.Managers;
    using NorreRex.Objects;

    using ZXing;
    using ZXing.Common;
    using ZXing.Datamatrix;
    using ZXing.Datamatrix.Encoder;
    using ZXing.Mobile;

    public static class BarcodeHelper
    {
        /// <summary>
        /// Get the BarcodeFormat.
        /// </summary>
        /// <param name="_questionType">The question type.</param>
        /// <returns>The format of the barcode.</returns>
        public static BarcodeFormat GetBarcodeFormat(QuestionType _questionType)
        {
            // ContainsKey is checked before the indexer so a missing key falls through to the
            // default instead of throwing KeyNotFoundException.
            if (_questionType.Identifiers.ContainsKey("BARCODE_FORMAT"))
            {
                string barcodeFormat = _questionType.Identifiers["BARCODE_FORMAT"];

                int barcodeFormatAsInt;
                // A numeric string is accepted only when it matches a defined BarcodeFormat value;
                // any other text moves on to name parsing.
                if (int.TryParse(barcodeFormat, out barcodeFormatAsInt)
                    && Enum.IsDefined(typeof(BarcodeFormat), barcodeFormatAsInt))
                {
                    return (BarcodeFormat)barcodeFormatAsInt;
                }

                BarcodeFormat barcodeFormatAsBarcodeFormat;
                // Name matching ignores case, so "qr_code" resolves to QR_CODE.
                if (Enum.TryParse(barcodeFormat, true, out barcodeFormatAsBarcodeFormat))
                {
                    return barcodeFormatAsBarcodeFormat;
                }
            }

            // Reached when the key is absent or neither parse succeeds.
            return BarcodeFormat.DATA_MATRIX;
        }

        /// <summary>
        /// Get the BarcodeHeight.
        /// </summary>
        /// <param name="_questionType">The question type.</param>
        /// <returns>The height of the barcode.</returns>
        public static int GetHeight(QuestionType _questionType)
        {
            int height; 
            // A missing or non-integer BARCODE_HEIGHT yields the 400 pixel default.
            if (_questionType.Identifiers.ContainsKey("BARCODE_HEIGHT")
                && int.TryParse(_questionType.Identifiers["BARCODE_HEIGHT"], out height))
            {
                return height;
            }

            return 400;
        }

        /// <summary>
        /// Get the PureBarcode.
        /// </summary>
        /// <param name="_questionType">the question type.</param>
        /// <returns>Whether the barcode is a pure barcode or not.</returns>
        public static bool GetPureBarcode(QuestionType _questionType)
        {
            bool includeValue;

            // The result is inverted: the barcode is pure unless BARCODE_INCLUDE_VALUE parses to
            // true. "True" or "true" gives false, so the value text is drawn. "yes", an empty
            // string or a missing key gives true.
            return !(_questionType.Identifiers.ContainsKey("BARCODE_INCLUDE_VALUE")
                && bool.TryParse(_questionType.Identifiers["BARCODE_INCLUDE_VALUE"], out includeValue)
                && includeValue);
        }

        /// <summary>
        /// Get the BarcodeWidth.
        /// </summary>
        /// <param name="_questionType">The QuestionType.</param>
        /// <returns>The width of the barcode.</returns>
        public static int GetWidth(QuestionType _questionType)
        {
            int width;
            // A missing or non-integer BARCODE_WIDTH yields the 400 pixel default.
            if (_questionType.Identifiers.ContainsKey("BARCODE_WIDTH")
                && int.TryParse(_questionType.Identifiers["BARCODE_WIDTH"], out width))
            {
                return width;
            }

            return 400;
        }

        /// <summary>
        /// Creates a barcode based on the value passed in.
        /// </summary>
        /// <param name="_value">The value which will be encoded in the barcode.</param>
        /// <param name="_questionType">The questionType.</param>
        /// <returns>The barcode in a BlobPointer.</returns>
        public static BlobPointer CreateBarcode(string _value, QuestionType _questionType)
        {
            EncodingOptions options;
            var barcodeFormat = GetBarcodeFormat(_questionType);

            // Data Matrix gets its own options type so the FORCE_SQUARE shape hint can be added,
            // which keeps the symbol square rather than rectangular.
            if (barcodeFormat == BarcodeFormat.DATA_MATRIX)
            {
                options = new DatamatrixEncodingOptions();
                options.Hints.Add(EncodeHintType.DATA_MATRIX_SHAPE, SymbolShapeHint.FORCE_SQUARE);
            }
            else
            {
                options = new EncodingOptions();
            }

            options.Height = GetHeight(_questionType);
            options.Width = GetWidth(_questionType);
            options.PureBarcode = GetPureBarcode(_questionType);
            // A fixed quiet-zone margin of 10 is applied whatever the question type says.
            options.Margin = 10;

            ZXing.Mobile.BarcodeWriter writer = new ZXing.Mobile.BarcodeWriter();
            writer.Format = barcodeFormat;
            writer.Options = options;

            // The rendered bitmap is disposed when the block ends, after its converted copy has
            // been saved.
            using (var bitmap = writer.Write(_value))
            {
                // put together BlobPointer
                BlobPointer barcodeHolder = new BlobPointer(MIMETypes.ImageBarcode);
                barcodeHolder.Description = _value;

                // A new GUID with no extension names the temp file, so repeated calls never reuse
                // a path.
                string filePath = System.IO.Path.Combine(FileSystem.GetTempPath(), System.Guid.NewGuid().ToString());
                var blobManager = MobileCoreController.GetInstance().BlobManager;

                // The RGB565 copy, not the rendered bitmap, is what gets saved; the copy is
                // disposed once writing ends.
                using (Bitmap convertedBitmap = bitmap.Copy(Bitmap.Config.Rgb565, true))
                {
                    using (var stream = File.Open(filePath, FileMode.OpenOrCreate))
                    {
                        // The file is always written as PNG at quality 100, whatever barcode
                        // format was used.
                        ImageFormat imageFormat = MIMETypeHelper.MIMETypeToImageFormat(MIMETypes.PNG);
                        ImageHelper.SaveBitmap(convertedBitmap, stream, imageFormat, 100);
                    }
                }

                // The blob points at the temp file and is marked as never persisted before it is
                // prepared by the blob manager.
                barcodeHolder.DrawingMediaReference.FileLocation = filePath;
                barcodeHolder.HasEverBeenPersisted = false;
                blobManager.PrepBlob(barcodeHolder, true, true);
                return barcodeHolder;
            }
        }
    }
}
