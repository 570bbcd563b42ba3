/*
 * Display names of property data types. The values contain spaces and slashes, such as Date/Time
 * and Yes/No/NA, so they differ from the constant names and must be compared as the exact strings.
 */
using System;
using System.Collections.Generic;

namespace NorreRex.Enums
{
    public static class PropertyDataTypes
    {
        public const string Text = "Text";
        public const string Number = "Number";
        public const string DateTime = "Date/Time";
        public const string PickList = "Pick List";
        public const string GPS = "GPS";
        public const string Photo = "Photo";
        public const string AudioRecording = "Audio Recording";
        public const string VideoRecording = "Video Recording";
        public const string CheckBox = "Check Box";
        public const string YesNo = "Yes/No";
        public const string YesNoNA = "Yes/No/NA";
    }
}
