/*
 * Shows a message as a short-duration Android toast, optionally built from a composite format
 * string.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace NorreRex.UI.Helpers
{
    public static class ToastHelper
    {
        #region Toast Helper Functions

        public static void ShowToast(Context _context, string _string, params object[] _parameters)
        {
            // string.Format throws FormatException if the message has unescaped braces or refers
            // to a missing argument.
            ShowToast(_context, string.Format(_string, _parameters));
        }

        public static void ShowToast(Context _context, string _string)
        {
           Toast.MakeText(_context, _string, ToastLength.Short).Show();
        }

        #endregion
    }
}
