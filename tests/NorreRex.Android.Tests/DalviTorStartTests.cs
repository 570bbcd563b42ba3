/*
 * Starts the app from DalviTor.dll through Launcher and checks that the login page is current and
 * its screen text shows the Company label and Log In button. It then saves a discovery data URL
 * pointing at a closed loopback port, fills in company, user and password, and taps Log In. The
 * expected result is a dialog with the no-connection message. Find walks the view tree depth-first
 * and returns the first view of type T that matches. The Android data folder is a fresh temp
 * folder and is restored afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidLauncher;
using Xunit;

// The Android stand-in has one host (one main loop, one activity stack): its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorreRex.Tests
{
    public class DalviTorStartTests
    {
        /// <summary>
        /// Returns null when no view matches. A parent is tested before its children, and children
        /// are tested in index order.
        /// </summary>
        static T Find<T>(View view, Func<T, bool> match) where T : View
        {
            if (view is T t && match(t)) return t;
            var group = view as ViewGroup;
            if (group != null)
                for (int i = 0; i < group.ChildCount; i++)
                {
                    T found = Find(group.GetChildAt(i), match);
                    if (found != null) return found;
                }
            return null;
        }

        [Fact]
        public void LauncherStartsTheLoginPageAndALoginWithNoServerEndsInTheNoConnectionMessage()
        {
            string data = Path.Combine(Path.GetTempPath(), "dalvitor" + Guid.NewGuid().ToString("N"));
            string oldData = AndroidHost.DataDirectory;
            // Set before Launcher.Start so everything the app writes lands in a folder removed
            // afterwards.
            AndroidHost.DataDirectory = data;
            try
            {
                Launcher.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalviTor.dll"));
                AndroidHost.RunMainLoop(1000);

                Activity login = AndroidHost.CurrentActivity;
                Assert.Equal("DalviTor.InterfaceLayer.Pages.pLogin", login.GetType().FullName);
                string screen = Launcher.Screen();
                Assert.Contains("TextView \"Company\"", screen);
                Assert.Contains("BiomeButton \"Log In\"", screen);

                // A device that has reached its company's server before (discovery keeps its address), with
                // no server up now: company, user and password typed in, then Log In.
                var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                probe.Start();
                int port = ((System.Net.IPEndPoint) probe.LocalEndpoint).Port;
                probe.Stop();
                // The port was free a moment ago and is released again, so the login's request to
                // this address should find nothing listening.
                NorreRex.Helpers.RegistryHelper.Save("TIDiscovery", "TIDataURL", "http://127.0.0.1:" + port + "/");
                // The entry fields are the EditText children of the layout holding the Company
                // label. The test takes the first three, in child order, as company, user and
                // password.
                LinearLayout form = Find<TextView>(login.ContentView, v => v.Text == "Company").Parent as LinearLayout;
                var entries = Enumerable.Range(0, form.ChildCount).Select(form.GetChildAt).OfType<EditText>().ToList();
                entries[0].Text = "Acme";
                entries[1].Text = "jdoe";
                entries[2].Text = "secret";
                // Buttons take taps once drawn, and not within 850 ms of the last button made.
                login.Window.PerformLayout();
                View decor = login.Window.DecorView;
                // The bitmap is at least 1×1 because a decor view with zero size cannot back a
                // bitmap. Drawing the view is what lets its buttons accept taps.
                using (var frame = Android.Graphics.Bitmap.CreateBitmap(Math.Max(1, decor.Width), Math.Max(1, decor.Height), Android.Graphics.Bitmap.Config.Argb8888))
                    decor.Draw(new Android.Graphics.Canvas(frame));
                System.Threading.Thread.Sleep(900);
                Find<Button>(login.ContentView, b => b.Text == "Log In").PerformClick();
                // This run is much longer than the others to leave time for the failed connection
                // and the dialog that follows it.
                AndroidHost.RunMainLoop(5000);

                Assert.Contains("[dialog]", Launcher.Screen());
                Assert.Contains("TextView \"No connection to the server.", Launcher.Screen());
            }
            finally
            {
                AndroidHost.Quit();
                AndroidHost.DataDirectory = oldData;
                // An IOException while deleting is swallowed so that a file still held open does
                // not fail the test.
                try { Directory.Delete(data, true); } catch (IOException) { }
            }
        }
    }
}
