/*
 * Maps file types to MIME strings: each member stands for a type, usually named after a file
 * extension, and its EnumMember attribute holds the media type text. A first block lists common
 * document, image, audio and video types. A long run from AI to ZIP follows, and the tail adds
 * internal file kinds and catch-all values. Member numbers are implicit and count up from PDF at
 * zero, so reordering or inserting members changes the number of every member after the change.
 */
using System.Runtime.Serialization;

namespace NorreRex.Enums
{
    public enum MIMETypes
    {
        /// <summary>
        /// PDF is 0, DOC is 1, XLS is 2, and so on; any stored or transmitted integer form of these
        /// members depends on this order staying fixed.
        /// </summary>
        [EnumMember(Value = "application/pdf")]
        PDF, //pdf
        [EnumMember(Value = "application/msword")]
        DOC, //doc
        [EnumMember(Value = "application/vnd.ms-excel")]
        XLS, //xls
        [EnumMember(Value = "application/xml")]
        XML, //xml
        /// <summary>
        /// APPBIN and UNKNOWN share the string application/binary, so looking up a member from this
        /// text cannot tell the two apart.
        /// </summary>
        [EnumMember(Value = "application/binary")]
        APPBIN, //ase bin
        /// <summary>
        /// JPG, JPE and JPEG all carry image/jpeg, so a reverse lookup from the MIME string has to
        /// choose one of three members.
        /// </summary>
        [EnumMember(Value = "image/jpeg")]
        JPG, //jpg
        [EnumMember(Value = "image/png")]
        PNG, //png
        [EnumMember(Value = "image/gif")]
        GIF, //gif
        [EnumMember(Value = "image/bitmap")]
        BMP, //bmp
        /// <summary>
        /// MP3 uses audio/mp3, while MP2 and MPGA further down use audio/mpeg, so the MPEG audio
        /// members do not share a single string.
        /// </summary>
        [EnumMember(Value = "audio/mp3")]
        MP3, //mp3
        /// <summary>
        /// MULAW, AU and SND all carry audio/basic, so the string alone cannot say which extension
        /// a file had.
        /// </summary>
        [EnumMember(Value = "audio/basic")]
        MULAW, //mulaw
        [EnumMember(Value = "audio/mp4a-latm")]
        MP4Audio, //m4a
        [EnumMember(Value = "audio/ogg")]
        OGG, //ogg
        [EnumMember(Value = "audio/x-ms-wma")]
        WMA, //wma
        [EnumMember(Value = "audio/x-ms-wax")]
        WAX, //wax
        /// <summary>
        /// WAV uses audio/x-wav, while WAVY near the end uses audio/wav, so the two spellings map
        /// to different members.
        /// </summary>
        [EnumMember(Value = "audio/x-wav")]
        WAV, //wav
        [EnumMember(Value = "video/x-msvideo")]
        AVI, //avi
        /// <summary>
        /// G3P starts with a letter because an enum member name cannot begin with a digit, as the
        /// 3gp extension does.
        /// </summary>
        [EnumMember(Value = "video/3gpp")]
        G3P, //3gp
        [EnumMember(Value = "video/h264")]
        H264, //h264
        [EnumMember(Value = "video/quicktime")]
        MOV, //mov
        /// <summary>
        /// MP4 and MP4VIDEO2 share video/mp4, and MP4Audio shares audio/mp4a-latm with M4A, M4B and
        /// M4P.
        /// </summary>
        [EnumMember(Value = "video/mp4")]
        MP4, //mp4

        /// <summary>
        /// The plus sign in image/svg+xml is a structured suffix that names the XML syntax
        /// underneath, as with atom+xml and xhtml+xml below.
        /// </summary>
        [EnumMember(Value = "image/svg+xml")]
        SVG, //SVG support

        [EnumMember(Value = "application/binary")]
        UNKNOWN, //Unknown file format
        /// <summary>
        /// From AI to ZIP, members follow the alphabetical order of their extensions, except that
        /// Office Open XML variants are grouped after their base type; a member inserted anywhere
        /// renumbers everything after it.
        /// </summary>
        [EnumMember(Value = "application/postscript")]
        AI, // ai
        /// <summary>
        /// AIF, AIFC and AIFF are three extensions of one format, and each maps to audio/x-aiff.
        /// </summary>
        [EnumMember(Value = "audio/x-aiff")]
        AIF, // aif
        [EnumMember(Value = "audio/x-aiff")]
        AIFC, // aifc
        [EnumMember(Value = "audio/x-aiff")]
        AIFF, // aiff
        [EnumMember(Value = "text/plain")]
        ASC, // asc
        [EnumMember(Value = "application/atom+xml")]
        ATOM, // atom
        [EnumMember(Value = "audio/basic")]
        AU, // au
        [EnumMember(Value = "application/x-bcpio")]
        BCPIO, // bcpio
        /// <summary>
        /// application/octet-stream is the generic binary type; BIN, CLASS, DLL, DMG, DMS, EXE,
        /// LHA, LZH, SO and the internal kinds at the end all use it.
        /// </summary>
        [EnumMember(Value = "application/octet-stream")]
        BIN, // bin
        [EnumMember(Value = "application/x-netcdf")]
        CDF, // cdf
        [EnumMember(Value = "image/cgm")]
        CGM, // cgm
        [EnumMember(Value = "application/octet-stream")]
        CLASS, // class
        [EnumMember(Value = "application/x-cpio")]
        CPIO, // cpio
        [EnumMember(Value = "application/mac-compactpro")]
        CPT, // cpt
        [EnumMember(Value = "application/x-csh")]
        CSH, // csh
        [EnumMember(Value = "text/css")]
        CSS, // css
        [EnumMember(Value = "application/x-director")]
        DCR, // dcr
        [EnumMember(Value = "video/x-dv")]
        DIF, // dif
        [EnumMember(Value = "application/x-director")]
        DIR, // dir
        [EnumMember(Value = "image/vnd.djvu")]
        DJV, // djv
        [EnumMember(Value = "image/vnd.djvu")]
        DJVU, // djvu
        [EnumMember(Value = "application/octet-stream")]
        DLL, // dll
        [EnumMember(Value = "application/octet-stream")]
        DMG, // dmg
        [EnumMember(Value = "application/octet-stream")]
        DMS, // dms
        /// <summary>
        /// The Word Open XML types use long vnd.openxmlformats names, while the macro-enabled
        /// variants use vnd.ms- names ending in macroEnabled.12.
        /// </summary>
        [EnumMember(Value = "application/vnd.openxmlformats-officedocument.wordprocessingml.document")]
        DOCX, // docx
        [EnumMember(Value = "application/vnd.openxmlformats-officedocument.wordprocessingml.template")]
        DOTX, // dotx
        [EnumMember(Value = "application/vnd.ms-word.document.macroEnabled.12")]
        DOCM, // docm
        [EnumMember(Value = "application/vnd.ms-word.template.macroEnabled.12")]
        DOTM, // dotm
        [EnumMember(Value = "application/xml-dtd")]
        DTD, // dtd
        [EnumMember(Value = "video/x-dv")]
        DV, // dv
        [EnumMember(Value = "application/x-dvi")]
        DVI, // dvi
        [EnumMember(Value = "application/acad")]
        DWG, // dwg
        [EnumMember(Value = "application/x-director")]
        DXR, // dxr
        [EnumMember(Value = "application/postscript")]
        EPS, // eps
        [EnumMember(Value = "text/x-setext")]
        ETX, // etx
        [EnumMember(Value = "application/octet-stream")]
        EXE, // exe
        [EnumMember(Value = "application/andrew-inset")]
        EZ, // ez
        [EnumMember(Value = "application/srgs")]
        GRAM, // gram
        [EnumMember(Value = "application/srgs+xml")]
        GRXML, // grxml
        [EnumMember(Value = "application/x-gtar")]
        GTAR, // gtar
        [EnumMember(Value = "application/x-hdf")]
        HDF, // hdf
        [EnumMember(Value = "application/mac-binhex40")]
        HQX, // hqx
        /// <summary>
        /// HTM and HTML both give text/html; other extension pairs share one string in the same
        /// way, such as ICS and IFB, TIF and TIFF, or MID, MIDI and KAR.
        /// </summary>
        [EnumMember(Value = "text/html")]
        HTM, // htm
        [EnumMember(Value = "text/html")]
        HTML, // html
        [EnumMember(Value = "x-conference/x-cooltalk")]
        ICE, // ice
        [EnumMember(Value = "image/x-icon")]
        ICO, // ico
        [EnumMember(Value = "text/calendar")]
        ICS, // ics
        [EnumMember(Value = "image/ief")]
        IEF, // ief
        [EnumMember(Value = "text/calendar")]
        IFB, // ifb
        [EnumMember(Value = "model/iges")]
        IGES, // iges
        [EnumMember(Value = "model/iges")]
        IGS, // igs
        [EnumMember(Value = "application/x-java-jnlp-file")]
        JNLP, // jnlp
        [EnumMember(Value = "image/jp2")]
        JP2, // jp2
        [EnumMember(Value = "image/jpeg")]
        JPE, // jpe
        [EnumMember(Value = "image/jpeg")]
        JPEG, // jpeg
        [EnumMember(Value = "application/x-javascript")]
        JS, // js
        [EnumMember(Value = "audio/midi")]
        KAR, // kar
        [EnumMember(Value = "application/x-latex")]
        LATEX, // latex
        [EnumMember(Value = "application/octet-stream")]
        LHA, // lha
        [EnumMember(Value = "application/octet-stream")]
        LZH, // lzh
        [EnumMember(Value = "audio/x-mpegurl")]
        M3U, // m3u
        /// <summary>
        /// M4A repeats the string of MP4Audio from the first block, yet each of the two keeps its
        /// own number.
        /// </summary>
        [EnumMember(Value = "audio/mp4a-latm")]
        M4A, // m4a
        [EnumMember(Value = "audio/mp4a-latm")]
        M4B, // m4b
        [EnumMember(Value = "audio/mp4a-latm")]
        M4P, // m4p
        [EnumMember(Value = "video/vnd.mpegurl")]
        M4U, // m4u
        [EnumMember(Value = "video/x-m4v")]
        M4V, // m4v
        [EnumMember(Value = "image/x-macpaint")]
        MAC, // mac
        [EnumMember(Value = "application/x-troff-man")]
        MAN, // man
        [EnumMember(Value = "application/mathml+xml")]
        MATHML, // mathml
        [EnumMember(Value = "application/x-troff-me")]
        ME, // me
        [EnumMember(Value = "model/mesh")]
        MESH, // mesh
        [EnumMember(Value = "audio/midi")]
        MID, // mid
        [EnumMember(Value = "audio/midi")]
        MIDI, // midi
        [EnumMember(Value = "application/vnd.mif")]
        MIF, // mif
        [EnumMember(Value = "video/x-sgi-movie")]
        MOVIE, // movie
        [EnumMember(Value = "audio/mpeg")]
        MP2, // mp2
        [EnumMember(Value = "video/mpeg")]
        MPE, // mpe
        [EnumMember(Value = "video/mpeg")]
        MPEG, // mpeg
        [EnumMember(Value = "video/mpeg")]
        MPG, // mpg
        [EnumMember(Value = "audio/mpeg")]
        MPGA, // mpga
        [EnumMember(Value = "application/x-troff-ms")]
        MS, // ms
        [EnumMember(Value = "model/mesh")]
        MSH, // msh
        [EnumMember(Value = "video/vnd.mpegurl")]
        MXU, // mxu
        [EnumMember(Value = "application/x-netcdf")]
        NC, // nc
        [EnumMember(Value = "application/oda")]
        ODA, // oda
        [EnumMember(Value = "image/x-portable-bitmap")]
        PBM, // pbm
        [EnumMember(Value = "image/pict")]
        PCT, // pct
        [EnumMember(Value = "chemical/x-pdb")]
        PDB, // pdb
        [EnumMember(Value = "image/x-portable-graymap")]
        PGM, // pgm
        [EnumMember(Value = "application/x-chess-pgn")]
        PGN, // pgn
        [EnumMember(Value = "image/pict")]
        PIC, // pic
        [EnumMember(Value = "image/pict")]
        PICT, // pict
        [EnumMember(Value = "image/x-portable-anymap")]
        PNM, // pnm
        [EnumMember(Value = "image/x-macpaint")]
        PNT, // pnt
        [EnumMember(Value = "image/x-macpaint")]
        PNTG, // pntg
        [EnumMember(Value = "image/x-portable-pixmap")]
        PPM, // ppm
        /// <summary>
        /// PPT is followed by its Open XML and macro-enabled variants, grouped the same way as the
        /// Word types after DMS.
        /// </summary>
        [EnumMember(Value = "application/vnd.ms-powerpoint")]
        PPT, // ppt
        [EnumMember(Value = "application/vnd.openxmlformats-officedocument.presentationml.presentation")]
        PPTX, // pptx
        [EnumMember(Value = "application/vnd.openxmlformats-officedocument.presentationml.template")]
        POTX, // potx
        [EnumMember(Value = "application/vnd.openxmlformats-officedocument.presentationml.slideshow")]
        PPSX, // ppsx
        [EnumMember(Value = "application/vnd.ms-powerpoint.addin.macroEnabled.12")]
        PPAM, // ppam
        [EnumMember(Value = "application/vnd.ms-powerpoint.presentation.macroEnabled.12")]
        PPTM, // pptm
        [EnumMember(Value = "application/vnd.ms-powerpoint.template.macroEnabled.12")]
        POTM, // potm
        [EnumMember(Value = "application/vnd.ms-powerpoint.slideshow.macroEnabled.12")]
        PPSM, // ppsm
        [EnumMember(Value = "application/postscript")]
        PS, // ps
        [EnumMember(Value = "video/quicktime")]
        QT, // qt
        [EnumMember(Value = "image/x-quicktime")]
        QTI, // qti
        [EnumMember(Value = "image/x-quicktime")]
        QTIF, // qtif
        [EnumMember(Value = "audio/x-pn-realaudio")]
        RA, // ra
        [EnumMember(Value = "audio/x-pn-realaudio")]
        RAM, // ram
        [EnumMember(Value = "image/x-cmu-raster")]
        RAS, // ras
        [EnumMember(Value = "application/rdf+xml")]
        RDF, // rdf
        [EnumMember(Value = "image/x-rgb")]
        RGB, // rgb
        [EnumMember(Value = "application/vnd.rn-realmedia")]
        RM, // rm
        /// <summary>
        /// ROFF, T and TR share application/x-troff, while MAN, ME and MS each use a troff subtype
        /// of their own.
        /// </summary>
        [EnumMember(Value = "application/x-troff")]
        ROFF, // roff
        [EnumMember(Value = "text/rtf")]
        RTF, // rtf
        [EnumMember(Value = "text/richtext")]
        RTX, // rtx
        [EnumMember(Value = "text/sgml")]
        SGM, // sgm
        [EnumMember(Value = "text/sgml")]
        SGML, // sgml
        [EnumMember(Value = "application/x-sh")]
        SH, // sh
        [EnumMember(Value = "application/x-shar")]
        SHAR, // shar
        /// <summary>
        /// model/mesh covers MESH, MSH, SILO and the SK extensions SKD, SKM, SKP and SKT.
        /// </summary>
        [EnumMember(Value = "model/mesh")]
        SILO, // silo
        [EnumMember(Value = "application/x-stuffit")]
        SIT, // sit
        [EnumMember(Value = "model/mesh")]
        SKD, // skd
        [EnumMember(Value = "model/mesh")]
        SKM, // skm
        [EnumMember(Value = "model/mesh")]
        SKP, // skp
        [EnumMember(Value = "model/mesh")]
        SKT, // skt
        [EnumMember(Value = "application/smil")]
        SMI, // smi
        [EnumMember(Value = "application/smil")]
        SMIL, // smil
        [EnumMember(Value = "audio/basic")]
        SND, // snd
        [EnumMember(Value = "application/octet-stream")]
        SO, // so
        [EnumMember(Value = "application/futuresplash")]
        SPL, // spl
        [EnumMember(Value = "application/x-wais-source")]
        SRC, // src
        [EnumMember(Value = "application/x-sv4cpio")]
        SV4CPIO, // sv4cpio
        [EnumMember(Value = "application/x-sv4crc")]
        SV4CRC, // sv4crc
        [EnumMember(Value = "application/x-shockwave-flash")]
        SWF, // swf
        [EnumMember(Value = "application/x-troff")]
        T, // t
        [EnumMember(Value = "application/x-tar")]
        TAR, // tar
        [EnumMember(Value = "application/x-tcl")]
        TCL, // tcl
        [EnumMember(Value = "application/x-tex")]
        TEX, // tex
        [EnumMember(Value = "application/x-texinfo")]
        TEXI, // texi
        [EnumMember(Value = "application/x-texinfo")]
        TEXINFO, // texinfo
        [EnumMember(Value = "image/tiff")]
        TIF, // tif
        [EnumMember(Value = "image/tiff")]
        TIFF, // tiff
        [EnumMember(Value = "application/x-troff")]
        TR, // tr
        [EnumMember(Value = "text/tab-separated-values")]
        TSV, // tsv
        /// <summary>
        /// TXT shares text/plain with ASC; the string carries no charset parameter, so a reader has
        /// to assume one.
        /// </summary>
        [EnumMember(Value = "text/plain")]
        TXT, // txt
        [EnumMember(Value = "application/x-ustar")]
        USTAR, // ustar
        [EnumMember(Value = "application/x-cdlink")]
        VCD, // vcd
        [EnumMember(Value = "model/vrml")]
        VRML, // vrml
        [EnumMember(Value = "application/voicexml+xml")]
        VXML, // vxml
        [EnumMember(Value = "image/vnd.wap.wbmp")]
        WBMP, // wbmp
        [EnumMember(Value = "application/vnd.wap.wbxml")]
        WBMXL, // wbmxl
        [EnumMember(Value = "text/vnd.wap.wml")]
        WML, // wml
        [EnumMember(Value = "application/vnd.wap.wmlc")]
        WMLC, // wmlc
        [EnumMember(Value = "text/vnd.wap.wmlscript")]
        WMLS, // wmls
        [EnumMember(Value = "application/vnd.wap.wmlscriptc")]
        WMLSC, // wmlsc
        [EnumMember(Value = "video/x-ms-wmv")]
        WMV, // wmv
        [EnumMember(Value = "model/vrml")]
        WRL, // wrl
        [EnumMember(Value = "image/x-xbitmap")]
        XBM, // xbm
        [EnumMember(Value = "application/xhtml+xml")]
        XHT, // xht
        [EnumMember(Value = "application/xhtml+xml")]
        XHTML, // xhtml
        [EnumMember(Value = "image/x-xpixmap")]
        XPM, // xpm
        /// <summary>
        /// XSL uses application/xml, the same string as XML, while XSLT has its own
        /// application/xslt+xml.
        /// </summary>
        [EnumMember(Value = "application/xml")]
        XSL, // xsl
        /// <summary>
        /// The Excel Open XML group sits between XSL and XSLT rather than at its sorted place;
        /// moving it would renumber every member it passes.
        /// </summary>
        [EnumMember(Value = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")]
        XLSX, // xlsx
        [EnumMember(Value = "application/vnd.openxmlformats-officedocument.spreadsheetml.template")]
        XLTX, // xltx
        [EnumMember(Value = "application/vnd.ms-excel.sheet.macroEnabled.12")]
        XLSM, // xlsm
        [EnumMember(Value = "application/vnd.ms-excel.template.macroEnabled.12")]
        XLTM, // xltm
        [EnumMember(Value = "application/vnd.ms-excel.addin.macroEnabled.12")]
        XLAM, // xlam
        [EnumMember(Value = "application/vnd.ms-excel.sheet.binary.macroEnabled.12")]
        XLSB, // xlsb
        [EnumMember(Value = "application/xslt+xml")]
        XSLT, // xslt
        [EnumMember(Value = "application/vnd.mozilla.xul+xml")]
        XUL, // xul
        [EnumMember(Value = "image/x-xwindowdump")]
        XWD, // xwd
        [EnumMember(Value = "chemical/x-xyz")]
        XYZ, // xyz
        [EnumMember(Value = "application/zip")]
        ZIP, // zip
        /// <summary>
        /// FAT through QO all carry application/octet-stream, so their MIME string alone cannot
        /// tell them apart; keep the member itself whenever the kind matters.
        /// </summary>
        [EnumMember(Value = "application/octet-stream")]
        FAT, // Client Folder of data for import
        [EnumMember(Value = "application/octet-stream")]
        DAT, // Data object - PersistableObject - JSON
        [EnumMember(Value = "application/octet-stream")]
        RDL, // Reporting Services Report Definition File (non-compiled)
        [EnumMember(Value = "application/octet-stream")]
        RDLC,// Reporting Services Report Definition File (compiled) 
        [EnumMember(Value = "application/octet-stream")]
        CSV,// Comma Separated Values

        /// <summary>
        /// QO ends the run of implicitly numbered members; Image below is pinned to QO + 1, which
        /// is the number it would get anyway.
        /// </summary>
        [EnumMember(Value = "application/octet-stream")]
        QO, // Queryobject


        [EnumMember(Value = "image/*")]
        Image = QO + 1, // any image
        /// <summary>
        /// text/uri-list is the standard type for a list of URIs, one per line, so Hyperlink
        /// content is link text rather than file bytes.
        /// </summary>
        [EnumMember(Value = "text/uri-list")]
        Hyperlink, // a link instead of a file
        /// <summary>
        /// ImageBarcode carries image/png, the same text as PNG, so only the member, not the
        /// string, marks a barcode.
        /// </summary>
        [EnumMember(Value = "image/png")]
        ImageBarcode, // a barcode drawn as an image
        [EnumMember(Value = "application/biome-25282208")]
        application_biome_25282208, // the product's own archive
        /// <summary>
        /// MP4VIDEO2 and WAVY get numbers after the earlier MP4 and WAV members, so each pair keeps
        /// distinct integer values although their meanings overlap.
        /// </summary>
        [EnumMember(Value = "video/mp4")]
        MP4VIDEO2, // mp4 video
        [EnumMember(Value = "audio/wav")]
        WAVY, // wav
        [EnumMember(Value = "*/*")]
        ALL, // any format: none chosen yet


        // The name the desktop settings (006) use for a report type not fixed in advance.
    }

}
