// Stands in for the framework's Android.Resource ids and Android.Manifest permission names (Mono.Android).
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int StateEmpty = 16842920;
            public const int StatePressed = 16842919;
            public const int StateExpanded = 16842920 + 1000;
            public const int StateSelected = 16842913;
            public const int StateFocused = 16842908;
            public const int StateEnabled = 16842910;
            public const int StateChecked = 16842912;
            public const int ProgressBarStyleHorizontal = 16842872;
        }

        /// <summary>The framework's simple list item layouts: each builds one TextView.</summary>
        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
            public const int SimpleListItemMultipleChoice = 17367059;
            public const int SimpleListItemSingleChoice = 17367055;
        }

        public sealed class Style
        {
            public const int ThemeNoTitleBar = 16973830;
            public const int ThemeTranslucentNoTitleBar = 16973840;
            public const int ThemeDialog = 16973835;
        }

        public sealed class Drawable
        {
            public const int IcDialogAlert = 17301543;
            public const int IcDialogInfo = 17301659;
        }

        public sealed class Id
        {
            public const int Content = 16908290;
            public const int Text1 = 16908308;
            public const int Home = 16908332;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessMediaLocation = "android.permission.ACCESS_MEDIA_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string WakeLock = "android.permission.WAKE_LOCK";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }
}
