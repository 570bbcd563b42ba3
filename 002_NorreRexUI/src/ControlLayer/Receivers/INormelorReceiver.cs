/*
 * Receiver contract: start and stop listening with a Context, refresh through Update, and release
 * through Dispose.
 */
using System;
using Android.Content;

namespace NorreRex.UI.ControlLayer.Receivers
{
    public interface INormelorReceiver : IDisposable
    {
        new void Dispose();

        void Update();

        void StartListening(Context _context);

        void StopListening();
    }
}
