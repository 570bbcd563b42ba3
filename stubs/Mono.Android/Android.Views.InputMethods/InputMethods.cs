// Stands in for Android.Views.InputMethods (InputMethodManager, ImeAction) of Mono.Android: there is no soft keyboard; its state is kept.
using System;
using Android.Views;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ImeAction { Unspecified = 0, None = 1, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7}
    [Flags] public enum ShowFlags { Implicit = 1}
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1}

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>Whether the (imagined) soft keyboard is up.</summary>
        public bool IsSoftInputShown { get; private set; }
        public bool IsActive => IsSoftInputShown;
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsSoftInputShown = !IsSoftInputShown;
    }
}
