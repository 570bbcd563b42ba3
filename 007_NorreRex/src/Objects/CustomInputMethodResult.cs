/*
 * Plain data holder for what a custom input method returns: a file name, a path, a MIME type and
 * an Android bitmap of the binary data.
 */
using System;
using Android.Graphics;


namespace NorreRex.Objects
{
    [Serializable]
    public class CustomInputMethodResult
    {
        public string BinaryDataFilename { get; set; }
        public string BinaryDataPath { get; set; }
        public string MIMEType { get; set; }
        public Bitmap BinaryDataImage { get; set; }
    }
}
