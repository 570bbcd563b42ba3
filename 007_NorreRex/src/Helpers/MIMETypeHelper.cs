/*
 * Maps between the MIMETypes enum, file extensions and MIME type strings using one static table of
 * MIMEGroup rows. It also sorts enum values into image, report and archive groups. Three lookup
 * dictionaries are built from that table the first time their properties are read, then kept for
 * the life of the process. Every conversion method reads through those properties, so callers need
 * no setup and no particular call order. Input with no match falls back to MIMETypes.UNKNOWN,
 * null, a caller-supplied default, an empty string or JPEG, depending on the method.
 */
using NorreRex.Enums;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;

namespace NorreRex.Helpers
{
    public static class MIMETypeHelper
    {
        /// <summary>
        /// Source table for every lookup; each row is enum value, extension, then MIME text, with
        /// the extension before the text in the constructor call. An enum value or an extension may
        /// appear only once, because those two dictionaries use Add, which throws ArgumentException
        /// on a repeated key. MIME texts may repeat, and the text dictionary keeps the earliest
        /// row, so row order decides which enum a shared string maps back to. Extensions must be
        /// lowercase with no period, or ExtensionToMIMEType can never reach them.
        /// </summary>
        private static readonly MIMEGroup[] m_MIMETypesArray = new[]{
        new MIMEGroup(MIMETypes.AI, "ai", "application/postscript"),
        new MIMEGroup(MIMETypes.AIF, "aif", "audio/x-aiff"),
        new MIMEGroup(MIMETypes.AIFC, "aifc", "audio/x-aiff"),
        new MIMEGroup(MIMETypes.AIFF, "aiff", "audio/x-aiff"),
        new MIMEGroup(MIMETypes.APPBIN, "abin", "application/octet-stream"),
        new MIMEGroup(MIMETypes.ASC, "asc", "text/plain"),
        new MIMEGroup(MIMETypes.ATOM, "atom", "application/atom+xml"),
        new MIMEGroup(MIMETypes.AU, "au", "audio/basic"),
        new MIMEGroup(MIMETypes.AVI, "avi", "video/x-msvideo"),
        new MIMEGroup(MIMETypes.BCPIO, "bcpio", "application/x-bcpio"),
        new MIMEGroup(MIMETypes.BIN, "bin", "application/octet-stream"),
        new MIMEGroup(MIMETypes.BMP, "bmp", "image/bmp"),
        new MIMEGroup(MIMETypes.CDF, "cdf", "application/x-netcdf"),
        new MIMEGroup(MIMETypes.CGM, "cgm", "image/cgm"),
        new MIMEGroup(MIMETypes.CLASS, "class", "application/octet-stream"),
        new MIMEGroup(MIMETypes.CPIO, "cpio", "application/x-cpio"),
        new MIMEGroup(MIMETypes.CPT, "cpt", "application/mac-compactpro"),
        new MIMEGroup(MIMETypes.CSH, "csh", "application/x-csh"),
        new MIMEGroup(MIMETypes.CSS, "css", "text/css"),
        new MIMEGroup(MIMETypes.DAT, "dat", "DataFile"),
        new MIMEGroup(MIMETypes.DCR, "dcr", "application/x-director"),
        new MIMEGroup(MIMETypes.DIF, "dif", "video/x-dv"),
        new MIMEGroup(MIMETypes.DIR, "dir", "application/x-director"),
        new MIMEGroup(MIMETypes.DJV, "djv", "image/vnd.djvu"),
        new MIMEGroup(MIMETypes.DJVU, "djvu", "image/vnd.djvu"),
        new MIMEGroup(MIMETypes.DLL, "dll", "application/octet-stream"),
        new MIMEGroup(MIMETypes.DMG, "dmg", "application/octet-stream"),
        new MIMEGroup(MIMETypes.DMS, "dms", "application/octet-stream"),
        new MIMEGroup(MIMETypes.DOC, "doc", "application/msword"),
        new MIMEGroup(MIMETypes.DOCX, "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document"),
        new MIMEGroup(MIMETypes.DOTX, "dotx", "application/vnd.openxmlformats-officedocument.wordprocessingml.template"),
        new MIMEGroup(MIMETypes.DOCM, "docm", "application/vnd.ms-word.document.macroEnabled.12"),
        new MIMEGroup(MIMETypes.DOTM, "dotm", "application/vnd.ms-word.template.macroEnabled.12"),
        new MIMEGroup(MIMETypes.DTD, "dtd", "application/xml-dtd"),
        new MIMEGroup(MIMETypes.DV, "dv", "video/x-dv"),
        new MIMEGroup(MIMETypes.DVI, "dvi", "application/x-dvi"),
        new MIMEGroup(MIMETypes.DWG, "dwg", "application/acad"),
        new MIMEGroup(MIMETypes.DXR, "dxr", "application/x-director"),
        new MIMEGroup(MIMETypes.EPS, "eps", "application/postscript"),
        new MIMEGroup(MIMETypes.ETX, "etx", "text/x-setext"),
        new MIMEGroup(MIMETypes.EXE, "exe", "application/octet-stream"),
        new MIMEGroup(MIMETypes.EZ, "ez", "application/andrew-inset"),
        new MIMEGroup(MIMETypes.FAT, "fat", "Data File"),
        new MIMEGroup(MIMETypes.GIF, "gif", "image/gif"),
        new MIMEGroup(MIMETypes.G3P, "3gp", "video/3gp"),
        new MIMEGroup(MIMETypes.GRAM, "gram", "application/srgs"),
        new MIMEGroup(MIMETypes.GRXML, "grxml", "application/srgs+xml"),
        new MIMEGroup(MIMETypes.GTAR, "gtar", "application/x-gtar"),
        new MIMEGroup(MIMETypes.H264, "h264", "video/H264"),
        new MIMEGroup(MIMETypes.HDF, "hdf", "application/x-hdf"),
        new MIMEGroup(MIMETypes.HQX, "hqx", "application/mac-binhex40"),
        new MIMEGroup(MIMETypes.HTM, "htm", "text/html"),
        new MIMEGroup(MIMETypes.HTML, "html", "text/html"),
        new MIMEGroup(MIMETypes.ICE, "ice", "x-conference/x-cooltalk"),
        new MIMEGroup(MIMETypes.ICO, "ico", "image/x-icon"),
        new MIMEGroup(MIMETypes.ICS, "ics", "text/calendar"),
        new MIMEGroup(MIMETypes.IEF, "ief", "image/ief"),
        new MIMEGroup(MIMETypes.IFB, "ifb", "text/calendar"),
        new MIMEGroup(MIMETypes.IGES, "iges", "model/iges"),
        new MIMEGroup(MIMETypes.IGS, "igs", "model/iges"),
        new MIMEGroup(MIMETypes.JNLP, "jnlp", "application/x-java-jnlp-file"),
        new MIMEGroup(MIMETypes.JP2, "jp2", "image/jp2"),
        new MIMEGroup(MIMETypes.JPG, "jpg", "image/jpeg"),
        new MIMEGroup(MIMETypes.JPE, "jpe", "image/jpeg"),
        new MIMEGroup(MIMETypes.JPEG, "jpeg", "image/jpeg"),
        new MIMEGroup(MIMETypes.JS, "js", "application/x-javascript"),
        new MIMEGroup(MIMETypes.KAR, "kar", "audio/midi"),
        new MIMEGroup(MIMETypes.LATEX, "latex", "application/x-latex"),
        new MIMEGroup(MIMETypes.LHA, "lha", "application/octet-stream"),
        new MIMEGroup(MIMETypes.LZH, "lzh", "application/octet-stream"),
        new MIMEGroup(MIMETypes.M3U, "m3u", "audio/x-mpegurl"),
        new MIMEGroup(MIMETypes.M4A, "m4a", "audio/mp4a-latm"),
        new MIMEGroup(MIMETypes.M4B, "m4b", "audio/mp4a-latm"),
        new MIMEGroup(MIMETypes.M4P, "m4p", "audio/mp4a-latm"),
        new MIMEGroup(MIMETypes.M4U, "m4u", "video/vnd.mpegurl"),
        new MIMEGroup(MIMETypes.M4V, "m4v", "video/x-m4v"),
        new MIMEGroup(MIMETypes.MAC, "mac", "image/x-macpaint"),
        new MIMEGroup(MIMETypes.MAN, "man", "application/x-troff-man"),
        new MIMEGroup(MIMETypes.MATHML, "mathml", "application/mathml+xml"),
        new MIMEGroup(MIMETypes.ME, "me", "application/x-troff-me"),
        new MIMEGroup(MIMETypes.MESH, "mesh", "model/mesh"),
        new MIMEGroup(MIMETypes.MID, "mid", "audio/midi"),
        new MIMEGroup(MIMETypes.MIDI, "midi", "audio/midi"),
        new MIMEGroup(MIMETypes.MIF, "mif", "application/vnd.mif"),
        new MIMEGroup(MIMETypes.MOV, "mov", "video/quicktime"),
        new MIMEGroup(MIMETypes.MOVIE, "movie", "video/x-sgi-movie"),
        new MIMEGroup(MIMETypes.MP2, "mp2", "audio/mpeg"),
        new MIMEGroup(MIMETypes.MP3, "mp3", "audio/mpeg"),
        new MIMEGroup(MIMETypes.MP4, "mp4", "video/mp4"),
        new MIMEGroup(MIMETypes.MP4Audio, "mp4a", "audio/mp4"),
        new MIMEGroup(MIMETypes.MPE, "mpe", "video/mpeg"),
        new MIMEGroup(MIMETypes.MPEG, "mpeg", "video/mpeg"),
        new MIMEGroup(MIMETypes.MPG, "mpg", "video/mpeg"),
        new MIMEGroup(MIMETypes.MPGA, "mpga", "audio/mpeg"),
        new MIMEGroup(MIMETypes.MS, "ms", "application/x-troff-ms"),
        new MIMEGroup(MIMETypes.MSH, "msh", "model/mesh"),
        new MIMEGroup(MIMETypes.MULAW, "ulaw", "audio/basic"),
        new MIMEGroup(MIMETypes.MXU, "mxu", "video/vnd.mpegurl"),
        new MIMEGroup(MIMETypes.NC, "nc", "application/x-netcdf"),
        new MIMEGroup(MIMETypes.ODA, "oda", "application/oda"),
        new MIMEGroup(MIMETypes.OGG, "ogg", "application/ogg"),
        new MIMEGroup(MIMETypes.PBM, "pbm", "image/x-portable-bitmap"),
        new MIMEGroup(MIMETypes.PCT, "pct", "image/pict"),
        new MIMEGroup(MIMETypes.PDB, "pdb", "chemical/x-pdb"),
        new MIMEGroup(MIMETypes.PDF, "pdf", "application/pdf"),
        new MIMEGroup(MIMETypes.PGM, "pgm", "image/x-portable-graymap"),
        new MIMEGroup(MIMETypes.PGN, "pgn", "application/x-chess-pgn"),
        new MIMEGroup(MIMETypes.PIC, "pic", "image/pict"),
        new MIMEGroup(MIMETypes.PICT, "pict", "image/pict"),
        new MIMEGroup(MIMETypes.PNG, "png", "image/png"),
        new MIMEGroup(MIMETypes.PNM, "pnm", "image/x-portable-anymap"),
        new MIMEGroup(MIMETypes.PNT, "pnt", "image/x-macpaint"),
        new MIMEGroup(MIMETypes.PNTG, "pntg", "image/x-macpaint"),
        new MIMEGroup(MIMETypes.PPM, "ppm", "image/x-portable-pixmap"),
        new MIMEGroup(MIMETypes.PPT, "ppt", "application/vnd.ms-powerpoint"),
        new MIMEGroup(MIMETypes.PPTX, "pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation"),
        new MIMEGroup(MIMETypes.POTX, "potx", "application/vnd.openxmlformats-officedocument.presentationml.template"),
        new MIMEGroup(MIMETypes.PPSX, "ppsx", "application/vnd.openxmlformats-officedocument.presentationml.slideshow"),
        new MIMEGroup(MIMETypes.PPAM, "ppam", "application/vnd.ms-powerpoint.addin.macroEnabled.12"),
        new MIMEGroup(MIMETypes.PPTM, "pptm", "application/vnd.ms-powerpoint.presentation.macroEnabled.12"),
        new MIMEGroup(MIMETypes.POTM, "potm", "application/vnd.ms-powerpoint.template.macroEnabled.12"),
        new MIMEGroup(MIMETypes.PPSM, "ppsm", "application/vnd.ms-powerpoint.slideshow.macroEnabled.12"),
        new MIMEGroup(MIMETypes.PS, "ps", "application/postscript"),
        new MIMEGroup(MIMETypes.QT, "qt", "video/quicktime"),
        new MIMEGroup(MIMETypes.QTI, "qti", "image/x-quicktime"),
        new MIMEGroup(MIMETypes.QTIF, "qtif", "image/x-quicktime"),
        new MIMEGroup(MIMETypes.QO, "qo", "QueuedObject"),
        new MIMEGroup(MIMETypes.RA, "ra", "audio/x-pn-realaudio"),
        new MIMEGroup(MIMETypes.RAM, "ram", "audio/x-pn-realaudio"),
        new MIMEGroup(MIMETypes.RAS, "ras", "image/x-cmu-raster"),
        new MIMEGroup(MIMETypes.RDF, "rdf", "application/rdf+xml"),
        new MIMEGroup(MIMETypes.RGB, "rgb", "image/x-rgb"),
        new MIMEGroup(MIMETypes.RM, "rm", "application/vnd.rn-realmedia"),
        new MIMEGroup(MIMETypes.ROFF, "roff", "application/x-troff"),
        new MIMEGroup(MIMETypes.RTF, "rtf", "text/rtf"),
        new MIMEGroup(MIMETypes.RTX, "rtx", "text/richtext"),
        new MIMEGroup(MIMETypes.SGM, "sgm", "text/sgml"),
        new MIMEGroup(MIMETypes.SGML, "sgml", "text/sgml"),
        new MIMEGroup(MIMETypes.SH, "sh", "application/x-sh"),
        new MIMEGroup(MIMETypes.SHAR, "shar", "application/x-shar"),
        new MIMEGroup(MIMETypes.SILO, "silo", "model/mesh"),
        new MIMEGroup(MIMETypes.SIT, "sit", "application/x-stuffit"),
        new MIMEGroup(MIMETypes.SKD, "skd", "application/x-koan"),
        new MIMEGroup(MIMETypes.SKM, "skm", "application/x-koan"),
        new MIMEGroup(MIMETypes.SKP, "skp", "application/x-koan"),
        new MIMEGroup(MIMETypes.SKT, "skt", "application/x-koan"),
        new MIMEGroup(MIMETypes.SMI, "smi", "application/smil"),
        new MIMEGroup(MIMETypes.SMIL, "smil", "application/smil"),
        new MIMEGroup(MIMETypes.SND, "snd", "audio/basic"),
        new MIMEGroup(MIMETypes.SO, "so", "application/octet-stream"),
        new MIMEGroup(MIMETypes.SPL, "spl", "application/x-futuresplash"),
        new MIMEGroup(MIMETypes.SRC, "src", "application/x-wais-source"),
        new MIMEGroup(MIMETypes.SV4CPIO, "sv4cpio", "application/x-sv4cpio"),
        new MIMEGroup(MIMETypes.SV4CRC, "sv4crc", "application/x-sv4crc"),
        new MIMEGroup(MIMETypes.SVG, "svg", "image/svg+xml"),
        new MIMEGroup(MIMETypes.SWF, "swf", "application/x-shockwave-flash"),
        new MIMEGroup(MIMETypes.T, "t", "application/x-troff"),
        new MIMEGroup(MIMETypes.TAR, "tar", "application/x-tar"),
        new MIMEGroup(MIMETypes.TCL, "tcl", "application/x-tcl"),
        new MIMEGroup(MIMETypes.TEX, "tex", "application/x-tex"),
        new MIMEGroup(MIMETypes.TEXI, "texi", "application/x-texinfo"),
        new MIMEGroup(MIMETypes.TEXINFO, "texinfo", "application/x-texinfo"),
        new MIMEGroup(MIMETypes.TIF, "tif", "image/tiff"),
        new MIMEGroup(MIMETypes.TIFF, "tiff", "image/tiff"),
        new MIMEGroup(MIMETypes.TR, "tr", "application/x-troff"),
        new MIMEGroup(MIMETypes.TSV, "tsv", "text/tab-separated-values"),
        new MIMEGroup(MIMETypes.TXT, "txt", "text/plain"),
        new MIMEGroup(MIMETypes.USTAR, "ustar", "application/x-ustar"),
        new MIMEGroup(MIMETypes.VCD, "vcd", "application/x-cdlink"),
        new MIMEGroup(MIMETypes.VRML, "vrml", "model/vrml"),
        new MIMEGroup(MIMETypes.VXML, "vxml", "application/voicexml+xml"),
        new MIMEGroup(MIMETypes.WAV, "wav", "audio/x-wav"),
        new MIMEGroup(MIMETypes.WAX, "wax", "audio/x-ms-wax"),
        new MIMEGroup(MIMETypes.WBMP, "wbmp", "image/vnd.wap.wbmp"),
        new MIMEGroup(MIMETypes.WBMXL, "wbmxl", "application/vnd.wap.wbxml"),
        new MIMEGroup(MIMETypes.WMA, "wma", "audio/x-ms-wma"),
        new MIMEGroup(MIMETypes.WML, "wml", "text/vnd.wap.wml"),
        new MIMEGroup(MIMETypes.WMLC, "wmlc", "application/vnd.wap.wmlc"),
        new MIMEGroup(MIMETypes.WMLS, "wmls", "text/vnd.wap.wmlscript"),
        new MIMEGroup(MIMETypes.WMLSC, "wmlsc", "application/vnd.wap.wmlscriptc"),
        new MIMEGroup(MIMETypes.WMV, "wmv", "video/x-ms-wmv"),
        new MIMEGroup(MIMETypes.WRL, "wrl", "model/vrml"),
        new MIMEGroup(MIMETypes.XBM, "xbm", "image/x-xbitmap"),
        new MIMEGroup(MIMETypes.XHT, "xht", "application/xhtml+xml"),
        new MIMEGroup(MIMETypes.XHTML, "xhtml", "application/xhtml+xml"),
        new MIMEGroup(MIMETypes.XLS, "xls", "application/vnd.ms-excel"),
        new MIMEGroup(MIMETypes.XML, "xml", "application/xml"),
        new MIMEGroup(MIMETypes.XPM, "xpm", "image/x-xpixmap"),
        new MIMEGroup(MIMETypes.XSL, "xsl", "application/xml"),
        new MIMEGroup(MIMETypes.XLSX, "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"),
        new MIMEGroup(MIMETypes.XLTX, "xltx", "application/vnd.openxmlformats-officedocument.spreadsheetml.template"),
        new MIMEGroup(MIMETypes.XLSM, "xlsm", "application/vnd.ms-excel.sheet.macroEnabled.12"),
        new MIMEGroup(MIMETypes.XLTM, "xltm", "application/vnd.ms-excel.template.macroEnabled.12"),
        new MIMEGroup(MIMETypes.XLAM, "xlam", "application/vnd.ms-excel.addin.macroEnabled.12"),
        new MIMEGroup(MIMETypes.XLSB, "xlsb", "application/vnd.ms-excel.sheet.binary.macroEnabled.12"),
        new MIMEGroup(MIMETypes.XSLT, "xslt", "application/xslt+xml"),
        new MIMEGroup(MIMETypes.XUL, "xul", "application/vnd.mozilla.xul+xml"),
        new MIMEGroup(MIMETypes.XWD, "xwd", "image/x-xwindowdump"),
        new MIMEGroup(MIMETypes.XYZ, "xyz", "chemical/x-xyz"),
        new MIMEGroup(MIMETypes.ZIP, "zip", "application/zip"),
        new MIMEGroup(MIMETypes.RDL, "rdl", "application/xml"),
        new MIMEGroup(MIMETypes.RDLC, "rdlc", "application/xml"),
        new MIMEGroup(MIMETypes.CSV, "csv", "text/csv")

        };

        /// <summary>
        /// Cache keyed by enum value; null until MimeToGroupDictionary is first read.
        /// </summary>
        private static Dictionary<MIMETypes, MIMEGroup> m_mimeToGroup;
        /// <summary>
        /// Cache keyed by exact MIME text; because several rows share a text, it holds fewer
        /// entries than the table.
        /// </summary>
        private static Dictionary<string, MIMEGroup> m_textToGroup;
        /// <summary>
        /// Cache keyed by the bare lowercase extension, such as "pdf".
        /// </summary>
        private static Dictionary<string, MIMEGroup> m_extensionToGroup;

        // Properties
        public static Dictionary<MIMETypes, MIMEGroup> MimeToGroupDictionary
        {
            get
            {
                // Built on the first read only. The same instance is then handed to every caller,
                // so entries a caller adds or removes change every later lookup.
                if (m_mimeToGroup == null)
                {
                    m_mimeToGroup = new Dictionary<MIMETypes, MIMEGroup>();
                    foreach (MIMEGroup group in m_MIMETypesArray)
                    {
                        // Add throws if the table lists an enum value twice; that exception would
                        // come from the first enum-based lookup, not at startup.
                        m_mimeToGroup.Add(group.MIMEType, group);
                    }
                }

                return m_mimeToGroup;
            }
        }
        /// <summary>
        /// Maps a MIME text back to a row. Because texts repeat, this is the only one of the three
        /// dictionaries built with a ContainsKey guard instead of a bare Add.
        /// </summary>
        public static Dictionary<string, MIMEGroup> TextToGroupDictionary
        {
            get
            {
                if (m_textToGroup == null)
                {
                    m_textToGroup = new Dictionary<string, MIMEGroup>();
                    foreach (MIMEGroup group in m_MIMETypesArray)
                    {
                        // First row wins for a shared text: "audio/x-aiff" maps to AIF rather than
                        // AIFC or AIFF. Likewise "image/jpeg" maps to JPG, "text/plain" to ASC,
                        // "text/html" to HTM and "application/octet-stream" to APPBIN.
                        if (!m_textToGroup.ContainsKey(group.MIMEText))
                        {
                            m_textToGroup.Add(group.MIMEText, group);
                        }
                    }
                }

                return m_textToGroup;
            }
        }
        public static Dictionary<string, MIMEGroup> ExtensionToGroupDictionary
        {
            get
            {
                if (m_extensionToGroup == null)
                {
                    m_extensionToGroup = new Dictionary<string, MIMEGroup>();
                    foreach (MIMEGroup group in m_MIMETypesArray)
                    {
                        // No duplicate check here, unlike the text dictionary, so every extension
                        // in the table must be distinct.
                        m_extensionToGroup.Add(group.FileExtension, group);
                    }
                }

                return m_extensionToGroup;
            }
        }

        // Methods
        public static string MIMETypeToString(MIMETypes _mimeType)
        {
            // Returns the MIME text of the enum's row. An enum value with no row, such as UNKNOWN,
            // yields null rather than throwing.
            if (MimeToGroupDictionary.ContainsKey(_mimeType))
            {
                return MimeToGroupDictionary[_mimeType].MIMEText;
            }
            else return null;
        }
        public static MIMETypes StringToMIMEType(string _mimeType)
        {
            // The null/empty test comes first because Dictionary.ContainsKey throws
            // ArgumentNullException on a null key. Matching uses the default string comparer, so
            // it is case-sensitive: "image/png" gives PNG but "Image/PNG" gives UNKNOWN. A shared
            // text returns only its first row's enum, so a round trip is lossy:
            // StringToMIMEType(MIMETypeToString(JPEG)) gives JPG.
            if (!String.IsNullOrEmpty(_mimeType) && TextToGroupDictionary.ContainsKey(_mimeType))
            {
                return TextToGroupDictionary[_mimeType].MIMEType;
            }
            return MIMETypes.UNKNOWN;
        }
        public static MIMETypes ExtensionToMIMEType(string _extension)
        {
            // Null or empty input skips the lookup and falls through to UNKNOWN.
            if (!String.IsNullOrEmpty(_extension))
            {
                // Strip Out Period
                string modExtension = Regex.Replace(_extension, "\\.", "").ToLower();
                // The key is the input with every period removed, then lowercased. So ".JPG" and
                // "jpg" both become "jpg" and give JPG, while "tar.gz" becomes "targz" and gives
                // UNKNOWN. A lone "." becomes empty and also gives UNKNOWN.
                if (ExtensionToGroupDictionary.ContainsKey(modExtension))
                {
                    return ExtensionToGroupDictionary[modExtension].MIMEType;
                }
            }
            return MIMETypes.UNKNOWN;
        }
        /// <summary>
        /// Returns the bare extension with no leading period; for example, PDF gives "pdf". An enum
        /// value with no table row returns _default, which is an empty string unless the caller
        /// passes one.
        /// </summary>
        public static string MIMETypeToExtension(MIMETypes _mimeType, string _default = "")
        {
            if (MimeToGroupDictionary.ContainsKey(_mimeType))
            {
                return MimeToGroupDictionary[_mimeType].FileExtension;
            }
            else return _default;
        }

        /// <summary>
        /// True for exactly five values: JPG, GIF, BMP, PNG and JPEG. Other image rows in the
        /// table, such as TIFF, TIF, ICO, JPE or SVG, return false. MIMETypeToImageFormat relies on
        /// this list.
        /// </summary>
        public static bool IsImageMIMEType(MIMETypes _mimeType)
        {
            bool retVal = false;
            switch (_mimeType)
            {
                case MIMETypes.JPG: case MIMETypes.GIF: case MIMETypes.BMP: 
                case MIMETypes.PNG: case MIMETypes.JPEG:
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }
        /// <summary>
        /// True only for RDL and RDLC. Both share the MIME text application/xml with XML and XSL,
        /// and XML comes first in the table. So StringToMIMEType("application/xml") returns XML,
        /// never one of these two.
        /// </summary>
        public static bool IsReportMIMEType(MIMETypes _mimeType)
        {
            return _mimeType == MIMETypes.RDL || _mimeType == MIMETypes.RDLC;
        }
        
        /// <summary>
        /// Builds a new list on every call, so a caller may change its copy without affecting
        /// others. It holds six values: PDF, DOC, DOCX, XLS, XLSX and TIFF.
        /// </summary>
        public static List<MIMETypes> GetSupportedReportOutputMIMETypes()
        {
            return new List<MIMETypes>()
                       {
                           MIMETypes.PDF,
                           MIMETypes.DOC,
                           MIMETypes.DOCX,
                           MIMETypes.XLS,
                           MIMETypes.XLSX,
                           MIMETypes.TIFF
                       };
        }
        /// <summary>
        /// Returns a label for seven values and an empty string for everything else, including
        /// UNKNOWN. Each of the six values from GetSupportedReportOutputMIMETypes has a label.
        /// Among image types only JPG is labelled "Image File", so JPEG, PNG, GIF and BMP get an
        /// empty string, as does TIF while TIFF gets "Tiff File".
        /// </summary>
        public static string GetMimeTypeDisplayName(MIMETypes _mimeType)
        {
            switch(_mimeType)
            {
                case MIMETypes.PDF: {return "Acrobat File";}
                case MIMETypes.XLS: { return "Excel File"; }
                case MIMETypes.XLSX: { return "Excel XML File"; }
                case MIMETypes.JPG: { return "Image File"; }
                case MIMETypes.TIFF: { return "Tiff File"; }
                case MIMETypes.DOC: { return "Word File"; }
                case MIMETypes.DOCX: { return "Word XML File"; }
                default: {return String.Empty;}
            }
        }
        /// <summary>
        /// True only for DAT and FAT; any other value, including UNKNOWN and QO, returns false.
        /// </summary>
        public static bool IsArchiveMIMEType(MIMETypes _mimeType)
        {
            return _mimeType == MIMETypes.DAT || _mimeType == MIMETypes.FAT;
        }

        /// <summary>
        /// Never returns null. JPG, GIF, PNG and BMP map to their own formats. JPEG passes the
        /// image test but reaches the default branch, and every non-image value such as TIFF or
        /// UNKNOWN skips the switch entirely; both paths return ImageFormat.Jpeg. A caller that
        /// must reject non-image types has to call IsImageMIMEType itself.
        /// </summary>
        public static ImageFormat MIMETypeToImageFormat(MIMETypes _mimeType)
        {
            if (IsImageMIMEType(_mimeType))
            {
                switch (_mimeType)
                {
                    case MIMETypes.JPG: { return ImageFormat.Jpeg; }
                    case MIMETypes.GIF: { return ImageFormat.Gif; }
                    case MIMETypes.PNG: { return ImageFormat.Png; }
                    case MIMETypes.BMP: { return ImageFormat.Bmp; }
                    default: { return ImageFormat.Jpeg; }
                }
            }
            return ImageFormat.Jpeg;
        }

        // Inner Classes
        public class MIMEGroup
        {
            /// <summary>
            /// Setters are private, so only the constructor sets a row's values; all three
            /// dictionaries hold these same row objects.
            /// </summary>
            public MIMETypes MIMEType { get; private set; }
            public string MIMEText { get; private set; }
            public string FileExtension { get; private set; }

            /// <summary>
            /// Parameter order is type, extension, then MIME text, which differs from the property
            /// order. Swapping the two strings in a table row would put a MIME text into the
            /// extension dictionary and an extension into the text dictionary. Both
            /// ExtensionToMIMEType and StringToMIMEType would then miss that row.
            /// </summary>
            public MIMEGroup(MIMETypes _mimeType, string _fileExtension, string _mimeText)
            {
                MIMEType = _mimeType;
                MIMEText = _mimeText;
                FileExtension = _fileExtension;
            }
        }
    }
}
