/*
 * Maps a MIMETypes value to the skin component path of its file-type icon, and loads that icon as
 * a Bitmap through SkinManager. Related types share one icon, such as JPEG with JPG, the MPEG
 * variants, the PowerPoint pair and the XML family. UNKNOWN and any value not listed fall back to
 * img_UNKNOWN. GetMIMEBitmap either resolves a type through this mapping or takes a ready path,
 * and casts what SkinManager returns to Bitmap.
 */
namespace NorreRex.UI.PresentationLayer
{
    using NorreRex.Enums;
    using NorreRex.UI.ControlLayer.Skinning;

    using Android.Graphics;
    using Android.Widget;
    using Android.Views;
    using Java.IO;

    public class plMIMEImage
    {
        /// <summary>
        /// Every path shares the prefix "Misc\MediaFile\img_" with backslash separators, written as
        /// doubled backslashes in the literals. GetMIMEBitmap passes the result to
        /// SkinManager.LoadComponentValue.
        /// </summary>
        public static string GetMIMETypeIconSkinPath(MIMETypes _type)
        {
            string type = "";

            switch (_type)
            {
                // APPBIN and BIN share one icon.
                case MIMETypes.APPBIN:
                case MIMETypes.BIN:
                    type = "Misc\\MediaFile\\img_APPBIN";
                    break;
                case MIMETypes.AVI:
                    type = "Misc\\MediaFile\\img_AVI";
                    break;
                case MIMETypes.BMP:
                    type = "Misc\\MediaFile\\img_BMP";
                    break;
                case MIMETypes.DOC:
                    type = "Misc\\MediaFile\\img_DOC";
                    break;
                case MIMETypes.DOCX:
                    type = "Misc\\MediaFile\\img_DOCX";
                    break;
                case MIMETypes.DWG:
                    type = "Misc\\MediaFile\\img_DWG";
                    break;
                case MIMETypes.EXE:
                    type = "Misc\\MediaFile\\img_EXE";
                    break;
                case MIMETypes.GIF:
                    type = "Misc\\MediaFile\\img_GIF";
                    break;
                // The G3P enum value maps to the img_3GP icon.
                case MIMETypes.G3P:
                    type = "Misc\\MediaFile\\img_3GP";
                    break;
                case MIMETypes.JPEG:
                case MIMETypes.JPG:
                    type = "Misc\\MediaFile\\img_JPEG";
                    break;
                case MIMETypes.MOV:
                    type = "Misc\\MediaFile\\img_MOV";
                    break;
                case MIMETypes.MP3:
                    type = "Misc\\MediaFile\\img_MP3";
                    break;
                // M4V and MP4VIDEO2 share a video icon that is separate from the plain MP4 icon.
                case MIMETypes.M4V:
                case MIMETypes.MP4VIDEO2:
                    type = "Misc\\MediaFile\\img_MP4_VIDEO";
                    break;
                case MIMETypes.MP4:
                    type = "Misc\\MediaFile\\img_MP4";
                    break;
                case MIMETypes.MPEG:
                case MIMETypes.MPE:
                case MIMETypes.MPG:
                    type = "Misc\\MediaFile\\img_MPEG";
                    break;
                case MIMETypes.WMV:
                    type = "Misc\\MediaFile\\img_WMV";
                    break;
                case MIMETypes.OGG:
                    type = "Misc\\MediaFile\\img_OGG";
                    break;
                case MIMETypes.PDF:
                    type = "Misc\\MediaFile\\img_PDF";
                    break;
                case MIMETypes.PNG:
                    type = "Misc\\MediaFile\\img_PNG";
                    break;
                // PPT reuses the PPTX icon, while DOC and XLS each have their own icon.
                case MIMETypes.PPTX:
                case MIMETypes.PPT:
                    type = "Misc\\MediaFile\\img_PPTX";
                    break;
                case MIMETypes.RA:
                    type = "Misc\\MediaFile\\img_RA";
                    break;
                case MIMETypes.SVG:
                    type = "Misc\\MediaFile\\img_SVG";
                    break;
                case MIMETypes.TXT:
                    type = "Misc\\MediaFile\\img_TXT";
                    break;
                case MIMETypes.UNKNOWN:
                    type = "Misc\\MediaFile\\img_UNKNOWN";
                    break;
                case MIMETypes.WAV:
                case MIMETypes.WAVY:
                    type = "Misc\\MediaFile\\img_WAV";
                    break;
                case MIMETypes.WAX:
                    type = "Misc\\MediaFile\\img_WAX";
                    break;
                case MIMETypes.WMA:
                    type = "Misc\\MediaFile\\img_WMA";
                    break;
                case MIMETypes.XLS:
                    type = "Misc\\MediaFile\\img_XLS";
                    break;
                case MIMETypes.XLSX:
                    type = "Misc\\MediaFile\\img_XLSX";
                    break;
                // Five XML-related types share one icon.
                case MIMETypes.XML:
                case MIMETypes.XSL:
                case MIMETypes.XSLT:
                case MIMETypes.DTD:
                case MIMETypes.XHT:
                    type = "Misc\\MediaFile\\img_XML";
                    break;
                case MIMETypes.ZIP:
                    type = "Misc\\MediaFile\\img_ZIP";
                    break;
                case MIMETypes.RDL:
                case MIMETypes.RDLC:
                    type = "Misc\\MediaFile\\img_RDL";
                    break;
                // TIF and TIFF share the TIFF icon.
                case MIMETypes.TIF:
                case MIMETypes.TIFF:
                    type = "Misc\\MediaFile\\img_TIFF";
                    break;
                case MIMETypes.CSV:
                    type = "Misc\\MediaFile\\img_CSV";
                    break;
                // Covers enum values with no case above and gives the same icon as UNKNOWN.
                default:
                    type = "Misc\\MediaFile\\img_UNKNOWN";
                    break;
            }

            return type;
        }

        public static Bitmap GetMIMEBitmap(MIMETypes _type)
        {
            string skinPath = GetMIMETypeIconSkinPath(_type);
            // The cast is explicit, so a component that is not a Bitmap throws
            // InvalidCastException, while a null component stays null.
            return (Bitmap)SkinManager.Instance.LoadComponentValue(skinPath);
        }

        /// <summary>
        /// Skips the type mapping; _path must be a skin component path like the ones built above.
        /// </summary>
        public static Bitmap GetMIMEBitmap(string _path)
        {
            return (Bitmap)SkinManager.Instance.LoadComponentValue(_path);
        }
    }
}
