/*
 * Starts a reference media viewer listening, sends it two description strings and two paths
 * through the static sender, then sends the clear word. The handlers set AutoResetEvents, so the
 * test waits up to five seconds for each message to arrive.
 */
using System.Collections.Generic;
using System.Threading;
using NorreRex.UI.PresentationLayer;
using Xunit;

namespace NorreRex.Tests
{
    /// <summary>The reference-media messages between the desktop programs, over the RefMediaApp endpoint.</summary>
    public class plRefMediaTests
    {
        [Fact]
        public void MediaAndTheClearWordReachTheListeningViewer()
        {
            using (var viewer = new plRefMedia())
            {
                var media = new AutoResetEvent(false);
                var cleared = new AutoResetEvent(false);
                string desc = null, desc2 = null;
                List<string> paths = null;
                viewer.OnNewRefMedia += (d, d2, p) => { desc = d; desc2 = d2; paths = new List<string>(p); media.Set(); };
                viewer.OnClearNewRefMedia += () => cleared.Set();
                // A kill handler is attached as well, though this test sends no kill message.
                viewer.OnKillNewRefMedia += () => { };
                // The viewer has to be listening before the static senders are called.
                Assert.True(viewer.StartListening());

                Assert.True(plRefMedia.TrySetRefMedia("Pump 12", "North yard", new List<string> { "a.jpg", "b.jpg" }));
                Assert.True(media.WaitOne(5000));
                Assert.Equal("Pump 12", desc);
                Assert.Equal("North yard", desc2);
                // The paths arrive in the order they were sent, and the handler copies them into a
                // new list.
                Assert.Equal(new[] { "a.jpg", "b.jpg" }, paths);

                // CLEAR is a control word: it raises the clear handler, not the media one.
                plRefMedia.ClearRefApp();
                Assert.True(cleared.WaitOne(5000));
                // A short 200 ms wait shows that CLEAR did not also raise the media event.
                Assert.False(media.WaitOne(200));
            }
        }
    }
}
