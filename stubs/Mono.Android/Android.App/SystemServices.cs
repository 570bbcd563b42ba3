// Stands in for the system services of Mono.Android (GetSystemService): the plain ones the host can give.
using Android.Content;

namespace Android.App
{
    static class SystemServices
    {
        internal static Java.Lang.Object Create(Context context, string name)
        {
            switch (name)
            {
                case Context.WindowService: return new WindowManager();
                case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
                case Context.PowerService: return new Android.OS.PowerManager();
                case Context.ActivityService: return new ActivityManager();
                case Context.LayoutInflaterService: return Android.Views.LayoutInflater.From(context);
                case Context.LocationService: return new Android.Locations.LocationManager();
                case Context.PrintService: return new Android.Print.PrintManager();
            }
            return null;
        }

        sealed class WindowManager : Java.Lang.Object, Android.Views.IWindowManager
        {
            public Android.Views.Display DefaultDisplay => Android.Views.Display.Default;
            /// <summary>
            /// Does nothing, unlike Android's window manager, which shows the view in a window of
            /// its own.
            /// </summary>
            public void AddView(Android.Views.View view, Android.Views.ViewGroup.LayoutParams @params) { }
            public void RemoveView(Android.Views.View view) { }
            public void UpdateViewLayout(Android.Views.View view, Android.Views.ViewGroup.LayoutParams @params) { }
        }
    }
}
