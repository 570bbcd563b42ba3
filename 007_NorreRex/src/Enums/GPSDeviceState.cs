/*
 * Byte-backed device state codes that start at one, so zero matches no member.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum GPSDeviceState : byte
    {
        DeviceFound = 1,
        DeviceNotPresent = 2,
        DeviceDetectionInProgress = 3
    }
}
