/*
 * Byte codes 0 to 13 for how a position was obtained; zero is GPSDevice, so an unset byte reads as
 * a device fix, not as DefaultPosition.
 */
using System;

namespace NorreRex.Enums
{
    [Serializable]
    public enum PositionDataSource : byte
    {
        GPSDevice = 0,
        CalculatedFromAddress = 1,
        HandEntered = 2,
        HandRefined = 3,
        Imported = 4,
        Emulator = 5,
        CellTower = 6,
        GPSDeviceAndPseudoRangeRecords = 7,
        PseudoRangeRecords = 8,
        RealTimeKinematic = 9,
        PostProcessed = 10,
        MultiPointAverage = 11,
        DeviceWithUnknownMethod = 12,
        DefaultPosition = 13,
    }
}
