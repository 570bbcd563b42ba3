/*
 * Maps a MIMETypes value to a skin resource path under Misc\MediaFile and loads the resource at
 * that path as a Bitmap through the SkinManager singleton. GetMIMETypeIconSkinPath does the
 * lookup. The enum overload of GetMIMEBitmap passes its result to
 * SkinManager.Instance.LoadComponentValue. The string overload skips the lookup and loads whatever
 * path it is given. The class keeps no state, so the methods can be called in any order.
 */
using System.Drawing;

namespace NorreRex.UI.PresentationLayer
{
    using NorreRex.Objects;
    using NorreRex.Enums;
    using ControlLayer.Skinning;

    /// <summary>
    /// Static helpers only; callers use the class name and never need an instance.
    /// </summary>
    public class plMIMEImage
    {
        //-------------------------------------------------------------//
        public static string GetMIMETypeIconSkinPath(MIMETypes _type)
        {
            // Starts empty, but every switch branch assigns a path because default shares the
            // Unknown case, so the method never returns this empty value.
            string m_sIMGPath = "";

            switch (_type)
            {
                // DBX, IPA, MDB, APK and CVW are listed yet resolve to img_UNKNOWN, the same
                // result as the default branch; RPB, UDL and XPS all share img_RDL.
                case MIMETypes.APPLICATION_BIN: m_sIMGPath = @"Misc\MediaFile\img_APPBIN"; break;
                case MIMETypes.APPLICATION_DBX: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;                                 
                case MIMETypes.APPLICATION_IPA: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.APPLICATION_MDB: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;                                            
                case MIMETypes.APPLICATION_APK: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.APPLICATION_RPB:  m_sIMGPath = @"Misc\MediaFile\img_RDL"; break;
                case MIMETypes.APPLICATION_CVW: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.PDF: m_sIMGPath = @"Misc\MediaFile\img_PDF"; break;
                case MIMETypes.APPLICATION_UDL: m_sIMGPath = @"Misc\MediaFile\img_RDL"; break;
                case MIMETypes.APPLICATION_XPS: m_sIMGPath = @"Misc\MediaFile\img_RDL"; break;
                case MIMETypes.APPLICATION_ZIP: m_sIMGPath = @"Misc\MediaFile\img_ZIP"; break;

                // In the audio group, AIFF, CAF, MIDI, QCP and WVA resolve to img_UNKNOWN.
                // AUDIO_MP4 and AUDIO_MPEG4 share img_MP4, and AUDIO_MS_WAV and AUDIO_WAV share
                // img_WAV.
                case MIMETypes.AUDIO_AIFF: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.AUDIO_CAF: m_sIMGPath =  @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.AUDIO_MIDI: m_sIMGPath =  @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.AUDIO_MP3: m_sIMGPath = @"Misc\MediaFile\img_MP3"; break;
                case MIMETypes.AUDIO_MP4: m_sIMGPath = @"Misc\MediaFile\img_MP4"; break;
                case MIMETypes.AUDIO_MS_WAV: m_sIMGPath = @"Misc\MediaFile\img_WAV"; break;
                case MIMETypes.AUDIO_OGG: m_sIMGPath = @"Misc\MediaFile\img_OGG"; break;
                case MIMETypes.AUDIO_RA: m_sIMGPath = @"Misc\MediaFile\img_RA"; break;
                // AUDIO_MPEG3 shares img_MPEG with VIDEO_MPEG.
                case MIMETypes.AUDIO_MPEG3: m_sIMGPath =  @"Misc\MediaFile\img_MPEG"; break;
                case MIMETypes.AUDIO_MPEG4: m_sIMGPath = @"Misc\MediaFile\img_MP4"; break;
                case MIMETypes.AUDIO_QCP: m_sIMGPath =  @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.AUDIO_WAV: m_sIMGPath = @"Misc\MediaFile\img_WAV"; break;
                case MIMETypes.AUDIO_WAX: m_sIMGPath = @"Misc\MediaFile\img_WAX"; break;
                case MIMETypes.AUDIO_WMA: m_sIMGPath = @"Misc\MediaFile\img_WMA"; break;
                case MIMETypes.AUDIO_WVA: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;

                // IMAGE_AVI resolves to the same img_AVI icon as VIDEO_AVI.
                case MIMETypes.IMAGE_AVI: m_sIMGPath = @"Misc\MediaFile\img_AVI"; break;
                case MIMETypes.IMAGE_BMP: m_sIMGPath = @"Misc\MediaFile\img_BMP"; break;
                case MIMETypes.IMAGE_DWG: m_sIMGPath = @"Misc\MediaFile\img_DWG"; break;
                case MIMETypes.IMAGE_GIF: m_sIMGPath =  @"Misc\MediaFile\img_GIF"; break;
                case MIMETypes.IMAGE_JPEG: m_sIMGPath = @"Misc\MediaFile\img_JPEG"; break;
                case MIMETypes.IMAGE_PNG: m_sIMGPath = @"Misc\MediaFile\img_PNG"; break;
                case MIMETypes.IMAGE_SVG: m_sIMGPath =  @"Misc\MediaFile\img_SVG"; break;
                case MIMETypes.IMAGE_TIFF: m_sIMGPath =  @"Misc\MediaFile\img_TIFF"; break;

                // MICROSOFT_PPT and MICROSOFT_PPTX both resolve to img_PPTX; every other Office
                // type here has its own icon.
                case MIMETypes.MICROSOFT_DOC: m_sIMGPath = @"Misc\MediaFile\img_DOC"; break;
                case MIMETypes.MICROSOFT_DOCX: m_sIMGPath = @"Misc\MediaFile\img_DOCX"; break;
                case MIMETypes.MICROSOFT_EXE: m_sIMGPath =  @"Misc\MediaFile\img_EXE"; break;
                case MIMETypes.MICROSOFT_PPT: m_sIMGPath = @"Misc\MediaFile\img_PPTX"; break;
                case MIMETypes.MICROSOFT_PPTX: m_sIMGPath = @"Misc\MediaFile\img_PPTX"; break;
                case MIMETypes.MICROSOFT_XLS: m_sIMGPath =  @"Misc\MediaFile\img_XLS"; break;
                case MIMETypes.MICROSOFT_XLSX: m_sIMGPath = @"Misc\MediaFile\img_XLSX"; break;
                case MIMETypes.MICROSOFT_XML: m_sIMGPath =  @"Misc\MediaFile\img_XML"; break;

                case MIMETypes.MISC_TXT: m_sIMGPath = @"Misc\MediaFile\img_TXT"; break;
                case MIMETypes.MISC_CSV: m_sIMGPath = @"Misc\MediaFile\img_CSV"; break;
                // MISC_TIFF shares img_TIFF with IMAGE_TIFF, so both TIFF entries show one icon.
                case MIMETypes.MISC_TIFF: m_sIMGPath = @"Misc\MediaFile\img_TIFF"; break;

                // VIDEO_AIFF and VIDEO_MJPG fall back to img_UNKNOWN. VIDEO_MP4, VIDEO_MS_ASF and
                // VIDEO_QUICKTIME all use img_MP4_VIDEO, which is separate from the audio img_MP4.
                case MIMETypes.VIDEO_AIFF: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.VIDEO_AVI: m_sIMGPath = @"Misc\MediaFile\img_AVI"; break;
                case MIMETypes.VIDEO_MJPG: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;
                case MIMETypes.VIDEO_MOV: m_sIMGPath =  @"Misc\MediaFile\img_MOV"; break;
                case MIMETypes.VIDEO_MP4: m_sIMGPath = @"Misc\MediaFile\img_MP4_VIDEO"; break;
                case MIMETypes.VIDEO_MPEG: m_sIMGPath =  @"Misc\MediaFile\img_MPEG"; break;
                case MIMETypes.VIDEO_MS_ASF: m_sIMGPath = @"Misc\MediaFile\img_MP4_VIDEO"; break;
                case MIMETypes.VIDEO_MS_WMV: m_sIMGPath = @"Misc\MediaFile\img_WMV"; break;
                case MIMETypes.VIDEO_QUICKTIME: m_sIMGPath = @"Misc\MediaFile\img_MP4_VIDEO"; break;
                case MIMETypes._3GP: m_sIMGPath = @"Misc\MediaFile\img_3GP"; break;


                // default is stacked on the Unknown label. Any value not listed above, including
                // an integer cast to MIMETypes outside its defined members, gets img_UNKNOWN.
                default:
                case MIMETypes.Unknown: m_sIMGPath = @"Misc\MediaFile\img_UNKNOWN"; break;
            }

            return m_sIMGPath;
        }
        //-------------------------------------------------------------//
        public static Bitmap GetMIMEBitmap(MIMETypes _type)
        {
            // The lookup runs first so an unmapped type still loads the UNKNOWN icon rather than
            // an empty path.
            string m_stPath = GetMIMETypeIconSkinPath(_type);

            // This is a direct cast, so a non-Bitmap return throws InvalidCastException, while a
            // null return passes straight through to the caller.
            Bitmap m_bmp = (Bitmap)SkinManager.Instance.LoadComponentValue(m_stPath);


            return m_bmp;
        }    
        //-------------------------------------------------------------//

        public static Bitmap GetMIMEBitmap(string _path)
        {
            // The caller supplies the skin path as is, for example one built by
            // GetMIMETypeIconSkinPath. The cast behaves the same as in the enum overload.
            Bitmap bmp = (Bitmap)SkinManager.Instance.LoadComponentValue(_path);

            return bmp;
        }
    }
}
