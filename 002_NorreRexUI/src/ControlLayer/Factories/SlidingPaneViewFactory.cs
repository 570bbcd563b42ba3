/*
 * Implements the view-factory and Java peer interfaces; Dispose does nothing, and the peer
 * properties are get-only auto-properties that the code here never assigns.
 */
using System;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.Views;
using Android.Runtime;
using Java.Interop;

using Android.Content.Res;


namespace NorreRex.UI.ControlLayer.Factories
{
    public partial class SlidingPaneViewFactory : ViewSwitcher.IViewFactory, IJavaObject, IDisposable, IJavaPeerable
    {
        public void Dispose()
        {
        }

        public IntPtr Handle { get; }
        public int JniIdentityHashCode { get; }
        public JniObjectReference PeerReference { get; }
        public JniPeerMembers JniPeerMembers { get; }
        public JniManagedPeerStates JniManagedPeerState { get; }
    }
}
