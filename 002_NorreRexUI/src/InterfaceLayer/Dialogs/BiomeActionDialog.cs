/*
 * Defines the modes that choose which action dialog, header and buttons a row gets, and two size
 * constants for dialogs.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.UI.ControlLayer;
using NorreRex.UI.ControlLayer.BiomeListViews.Adapters;
using NorreRex.UI.PresentationLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using NorreRex.UI.Helpers;
using NorreRex.Helpers;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.ControlLayer.BiomeListViews;

namespace NorreRex.UI.InterfaceLayer.Dialogs
{
    /// <summary>
    /// A holder class; callers reach the nested enum as BiomeActionDialogEnum.Mode.
    /// </summary>
    public class BiomeActionDialogEnum
    {
        /// <summary>
        /// Each alias shares its target's value, so edit and Asset compare equal. A switch cannot
        /// list both names as cases, and ToString on a shared value may return any of its names.
        /// </summary>
        public enum Mode
        {
            None = 0,
            Asset = 1,
            Inspection = 2,
            Form = 3,
            File = 4,
            ListValue = 5,
            ListValueMP = 6,
            ListValueH = 7,
            ListValueHMP = 8,
            FileReportRequest = 9,

            // Other names the callers use for the modes above.
            edit = Asset,
            go = Inspection,
            add = Form,
            // Names the Touch Mobile (017) callers use for the members above.
            Normal = None,
            Assets = Asset,
            Inspections = Inspection,
            Forms = Form,
            Files = File,
            FileBucket = File,
            Answer_Entry = ListValue,
            Answer_Entry_Multiple = ListValueMP,
            Answer_Picker = ListValueH,
            SelectList = ListValueHMP,
            Reports = FileReportRequest,
            ViewReport = FileReportRequest,
            ReportRequestList = FileReportRequest
        }
    }

    public class BiomeDialogSize
    {
        public const float ESTIMATED = 0F;
        public const float WRAP = -1F;
    }
}
