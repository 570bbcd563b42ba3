/*
 * Opens a YesNo BiomeMessageDialog on a host that has the shipped skin loaded. It finds the
 * dialog's buttons by walking its view tree and checks that tapping Yes raises PositiveEvent,
 * closes the dialog and records Positive. On a second dialog it checks that Back records Negative.
 * StartWithShippedSkin and Collect are internal so the list adapter tests can reuse them. Show
 * forces a layout and a draw, because buttons only take taps once drawn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.UI.InterfaceLayer;
using NorreRex.UI.InterfaceLayer.Dialogs;
using Xunit;

namespace NorreRex.Tests
{
    public class BiomeMessageDialogTests
    {
        /// <summary>
        /// An empty Activity subclass gives AndroidHost a type to start.
        /// </summary>
        public class HostActivity : Activity { }

        [Fact]
        public void DialogBuiltFromTheShippedSkinAnswersYesAndBack()
        {
            Activity host = StartWithShippedSkin();

            bool positive = false;
            BiomeMessageDialog dialog = BiomeMessageDialog.Show("Send logs to support?", "Send Logs",
                BiomeMessageDialog.Buttons.YesNo, BiomeBaseDialog.Mode.Info, host);
            dialog.PositiveEvent += () => positive = true;
            Assert.True(dialog.IsShowing);

            // The buttons carry the skin's texts; "Yes" is the positive one.
            List<BiomeButtonBase> buttons = new List<BiomeButtonBase>();
            Collect(dialog.ContentView, buttons);
            Assert.Equal(2, buttons.Count);
            // The positive button is found by the skin's text rather than by its position among
            // the buttons.
            BiomeButtonBase yes = buttons.Find(b => b.Text == (string)SkinManager.Instance["Dialog\\Message\\Text\\txt_Yes"]);
            Assert.NotNull(yes);
            // Buttons take taps once drawn, and not within 850 ms of the last button made.
            Show(dialog);
            // 900 ms clears the 850 ms guard with 50 ms to spare; a shorter wait would leave the
            // click ignored.
            Thread.Sleep(900);
            yes.PerformClick();
            // The click's effects are asserted only after the host's main loop has run for 300 ms.
            AndroidHost.RunMainLoop(300);
            Assert.True(positive);
            Assert.False(dialog.IsShowing);
            Assert.Equal(BiomeBaseDialog.Result.Positive, dialog.DialogResult);

            // Back answers No when there are two buttons.
            BiomeMessageDialog second = BiomeMessageDialog.Show("Discard?", "Cancel", BiomeMessageDialog.Buttons.YesNo, BiomeBaseDialog.Mode.Warning, host);
            Show(second);
            Thread.Sleep(900);
            second.OnBackPressed();
            AndroidHost.RunMainLoop(300);
            Assert.Equal(BiomeBaseDialog.Result.Negative, second.DialogResult);
            Assert.False(second.IsShowing);
        }

        /// <summary>
        /// Starts a plain host activity with the app's skin (017_DalviTor/Assets/meSkinTI) loaded.
        /// </summary>
        internal static Activity StartWithShippedSkin()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary folder until some parent holds 017_DalviTor. If none
            // does, GetDirectoryName eventually yields null and Path.Combine throws.
            while (!Directory.Exists(System.IO.Path.Combine(root, "017_DalviTor")))
                root = System.IO.Path.GetDirectoryName(root.TrimEnd(System.IO.Path.DirectorySeparatorChar));
            AndroidHost.CreateApplication();
            // A new SkinManager replaces the static instance, so each caller starts from a freshly
            // loaded skin.
            SkinManager.Instance = new SkinManager();
            SkinManager.Instance.LoadSkin(System.IO.Path.Combine(root, "017_DalviTor", "Assets", "meSkinTI.fat"), false, true);
            return AndroidHost.StartActivity(new Intent(null, typeof(HostActivity)));
        }

        private static void Show(Dialog _dialog)
        {
            _dialog.Window.PerformLayout();
            View decor = _dialog.Window.DecorView;
            // Math.Max keeps both sizes at least 1, since Android's createBitmap rejects a zero
            // width or height, as an unlaid-out decor view may have.
            using (Bitmap screen = Bitmap.CreateBitmap(Math.Max(1, decor.Width), Math.Max(1, decor.Height), Bitmap.Config.Argb8888))
                decor.Draw(new Canvas(screen));
        }

        internal static void Collect(View _view, List<BiomeButtonBase> _buttons)
        {
            // A node is added before its children, giving depth-first pre-order. A button that is
            // also a ViewGroup is both added and searched.
            if (_view is BiomeButtonBase)
                _buttons.Add((BiomeButtonBase)_view);
            ViewGroup group = _view as ViewGroup;
            if (group != null)
                for (int i = 0; i < group.ChildCount; i++)
                    Collect(group.GetChildAt(i), _buttons);
        }
    }
}
