using System;

using Android.App;
using Android.Content;
using Android.Runtime;

using NorreRex.UI.PresentationLayer;

namespace meAndroidPagedGui.ControlLayer.Receivers
{
    /// <summary>
    /// Use this to makes sure the system knows when we are open (not idle).
    /// </summary>
    public class ScreenReceiver : BroadcastReceiver
    {
        public ScreenReceiver() { }
        public ScreenReceiver(IntPtr _ptr, JniHandleOwnership _ownership) : base(_ptr, _ownership) { }

        /// <summary>
        /// Any action other than SCREEN_OFF, including SCREEN_ON, marks the user active.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            // intent.Action must be non-null or this throws.
            if (intent.Action.Equals("android.intent.action.SCREEN_OFF"))
            {
                plCore.UserInactive();
            }
            else
            {
                plCore.UserActive();
            }
        }
    } 
}
