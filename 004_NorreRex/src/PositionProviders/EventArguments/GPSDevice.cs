/*
 * Declares two event-argument types that carry no data, signalling only whether a GPS device was
 * found.
 */
using System;
using System.Threading;
using Android;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using Location = Android.Locations.Location;
using Timer = NorreRex.Application.BiomeTimer;

namespace NorreRex.PositionProviders.EventArguments
{
    public class GPSDeviceFoundEventArgs : EventArgs
    {
    }

    public class GPSDeviceNotFoundEventArgs : EventArgs
    {
    }
}
