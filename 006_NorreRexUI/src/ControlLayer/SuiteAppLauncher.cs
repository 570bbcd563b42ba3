/*
 * Relays a request to launch an app, given its Guid and an optional parameter, to subscribers of a
 * static event.
 */
using System;

namespace NorreRex.UI.ControlLayer
{
    public static class SuiteAppLauncher
    {
        public delegate void LaunchAppDelegate(Guid _appGuid, object _param);
        public static event LaunchAppDelegate OnLaunchAppRequested;

        public static void LaunchApp(Guid _appGuid, object _param)
        {
            // When nothing has subscribed, the request is dropped without error.
            if (OnLaunchAppRequested != null)
            {
                OnLaunchAppRequested(_appGuid, _param);
            }
        }
    }
}
