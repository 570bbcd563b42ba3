// Stands in for Android.Views.InputMethods (InputMethodManager, ImeAction) of Mono.Android: there is no soft keyboard; its state is kept.
using System;
using Android.Views;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ImeAction { ImeNull = 0, Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7, ImeMaskAction = 255, ImeFlagNoExtractUi = 268435456, ImeFlagNoFullscreen = 33554432, ImeFlagNoEnterAction = 1073741824 }
    [Flags] public enum ShowFlags { Implicit = 1, Forced = 2 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    public enum ShowSoftInputResult { UnchangedShown = 0, UnchangedHidden = 1, Shown = 2, Hidden = 3 }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>Whether the (imagined) soft keyboard is up.</summary>
        public bool IsSoftInputShown { get; private set; }
        public bool IsActive => IsSoftInputShown;
        public bool IsAcceptingText => IsSoftInputShown;
        public bool ShowSoftInput(View view, ShowFlags flags) { IsSoftInputShown = true; return true; }
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { bool was = IsSoftInputShown; IsSoftInputShown = false; return was; }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsSoftInputShown = !IsSoftInputShown;
        public void ToggleSoftInputFromWindow(IBinder windowToken, ShowFlags showFlags, HideSoftInputFlags hideFlags) => ToggleSoftInput(showFlags, hideFlags);
        public void RestartInput(View view) { }
    }
}
