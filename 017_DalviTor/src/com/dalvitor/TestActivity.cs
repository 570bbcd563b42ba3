/*
 * Shows a single button labelled "new activity" inside a linear layout, with no click handler, and
 * reports through IsDisposed whether Dispose has run.
 */
using Android.App;
using Android.Runtime;
using NorreRex.Interfaces;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace com.dalvitor
{
    /// <summary>
    /// Because these configuration changes are declared as handled, rotation, keyboard and screen
    /// size changes do not recreate the activity, so OnCreate does not run again for them.
    /// </summary>
    [Activity(Label = "Touch Mobile", MainLauncher = false, ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenLayout)]
    public class TestActivity : Activity, IIsDisposed
    {

        private bool m_bisDisposed;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The layout and button are built from the application context rather than the
            // activity itself.
            LinearLayout ll = new LinearLayout(this.ApplicationContext);
            this.SetContentView(ll);
            Android.Widget.Button button = new Android.Widget.Button(this.ApplicationContext);
            button.Text = "new activity";
            ll.AddView(button);
        }

        protected override void OnResume()
        {
            base.OnResume();

        }

        protected override void Dispose(bool _disposing)
        {
            base.Dispose(_disposing);
            // Set after the base call; IsDisposed reads this flag.
            m_bisDisposed = true;
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }



        public bool IsDisposed
        {
            get { return m_bisDisposed; }
        }
    }
}
