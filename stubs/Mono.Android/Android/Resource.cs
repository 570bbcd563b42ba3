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
        }

        /// <summary>The framework's simple list item layouts: each builds one TextView.</summary>
        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }

        /// <summary>
        /// Empty in this stub; Mono.Android's Android.Resource.Style and Android.Resource.Drawable
        /// hold the framework's style and drawable ids.
        /// </summary>
        public sealed class Style
        {
        }

        public sealed class Drawable
        {
        }

        public sealed class Id
        {
            public const int Content = 16908290;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessMediaLocation = "android.permission.ACCESS_MEDIA_LOCATION";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string Camera = "android.permission.CAMERA";
            public const string WakeLock = "android.permission.WAKE_LOCK";
            public const string Bluetooth = "android.permission.BLUETOOTH";
        }
    }
}
