using System;
using System.Runtime.InteropServices;
using NorreRex.UI.ControlLayer;

namespace NorreRex.UI.Helpers
{
/// <summary>Methods for rotating the display</summary>
public class DisplayRotation
{
    ///<summary>Win API enum for indicating we want current settings</summary>
    private const int ENUM_CURRENT_SETTINGS = -1;

    /// <summary>default display(when changing displays of landscape to portrait or vice versa, windows remembers display coordinates(which are fixed), so have to push back to normal landscape</summary>
    private const int DMDO_DEFAULT = 0;
    /// <summary>90 degrees display rotation(pos indicates clockwise)</summary>
    private const int DMDO_90 = 1;
    /// <summary>180 degrees display rotation(pos indicates clockwise)</summary>
    private const int DMDO_180 = 2;
    /// <summary>270 degrees display rotation(pos indicates clockwise)</summary>
    private const int DMDO_270 = 3;

    /// <summary>DEVMODE struct info on display from MICROSOFY</summary>
    private struct DEVMODE
    {
        /// <summary>
        /// The 32-character ByValTStr fields and the order and size of every field must match the
        /// native DEVMODE layout, or the API fills the wrong members.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmDeviceName;
        public Int16 dmSpecVersion;
        public Int16 dmDriverVersion;
        /// <summary>
        /// GetDevMode sets this from Marshal.SizeOf before the call; the API uses it to know how
        /// much of the structure it may fill.
        /// </summary>
        public Int16 dmSize;
        public Int16 dmDriverExtra;
        public Int32 dmFields;
        public Int32 dmPositionX;
        public Int32 dmPositionY;
        /// <summary>
        /// Holds one of the DMDO values 0 to 3.
        /// </summary>
        public Int32 dmDisplayOrientation;
        public Int32 dmDisplayFixedOutput;
        public Int16 dmColor;
        public Int16 dmDuplex;
        public Int16 dmYResolution;
        public Int16 dmTTOption;
        public Int16 dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string dmFormName;
        public Int16 dmLogPixels;
        public Int16 dmBitsPerPel;
        public Int32 dmPelsWidth;
        public Int32 dmPelsHeight;
        public Int32 dmDisplayFlags;
        public Int32 dmDisplayFrequency;
        public Int32 dmICMMethod;
        public Int32 dmICMIntent;
        public Int32 dmMediaType;
        public Int32 dmDitherType;
        public Int32 dmReserved1;
        public Int32 dmReserved2;
        public Int32 dmPanningWidth;
        public Int32 dmPanningHeight;
    };

    /// <summary>Enumerate the display settings into the DEVMODE structure</summary>
    [DllImport("user32.dll")]
    private static extern int EnumDisplaySettings(string lpszDeviceName, int iModeNum, ref DEVMODE lpDevMode);

    /// <summary>Change the display settings(using the DEVMODE structure to specify the new display settings)</summary>
    [DllImport("user32.dll")]
    private static extern int ChangeDisplaySettings(ref DEVMODE lpDevMode, int dwFlags);

    /// <summary>Get the current display settings</summary>
    /// <purpose>develops a DEVMODE structure and then gets the current settings</purpose>
    private static bool GetDevMode(out DEVMODE _dm)
    {
        //enum the settings into a DEVMODE structure
        DEVMODE dm = new DEVMODE();
        dm.dmDeviceName = new String(new char[32]);
        dm.dmFormName = new String(new char[32]);
        // dmSize must be set before EnumDisplaySettings reads the structure.
        dm.dmSize = (short)Marshal.SizeOf(dm);
        // A null device name means the current display, and ENUM_CURRENT_SETTINGS reads the active
        // mode. A zero result means failure; the unfilled structure is still returned, with false.
        if (0 != EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref dm))
        {
            _dm = dm;
            return true;
        }
        _dm = dm;
        return false;
    }

    /// <summary>Rotates the display 90 degrees</summary>
    /// <propmpt>Rotate display 90 degrees counter clockwise</propmpt>
    public static void Rotate270()
    {
        VerifyAndRotate(DMDO_270);
    }

    /// <summary>Rotate the display 90 degrees</summary>
    /// <propmpt>Rotate display 90 degrees clockwise</propmpt>
    public static void Rotate90()
    {
        VerifyAndRotate(DMDO_90);
    }
    /// <summary>Does some verification before rotating</summary>
    /// <param name="_nRotation">The desired display rotation</param>
    /// <purpose>
    /// checks to insure that we don't calling rotation on something that already has been rotated, this could
    /// arise from having users navigate between this and another app
    /// </purpose>
    private static void VerifyAndRotate(int _nRotation)
    {
        //enum the settings into a DEVMODE structure
        DEVMODE dm;
        // Does nothing when the display is already at the requested orientation, so a repeated
        // call does not re-apply the mode.
        if (GetDevMode(out dm))
        {
            //only interested in the rotation
            if (dm.dmDisplayOrientation == _nRotation)
                return;

            Rotate(dm, _nRotation);
        }
    }

    /// <summary>Do the clockwise rotate</summary>
    public static void RotateClockwise()
    {
        //enum the settings into a DEVMODE structure
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            int nDegreesToSubtractForDesiredOrientatedChange = 3;
            // Adding 3 modulo 4 steps the orientation down by one. For example, 1 becomes (1+3)%4
            // = 0 and 0 becomes 3. The orientation is 0 to 3, so the sum is never negative.
            int nRotationChangeTotal = dm.dmDisplayOrientation + nDegreesToSubtractForDesiredOrientatedChange;
            nRotationChangeTotal = Math.Abs(nRotationChangeTotal % 4);
            //our struct from getdevmode has currently orientation info, now we change it
            Rotate(dm, nRotationChangeTotal);
        }
    }

    /// <summary>Do the counter clockwise rotate</summary>
    /// <purpose>essentially the same as clockwise, but taking into account in changing away from the new current orientation</purpose>
    public static void RotateCounterClock()
    {
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            //make current modified orientation into new orientation
            int nDegreesToMoveForTotalChange = 1;
            // Adding 1 modulo 4 steps the orientation up by one. For example, 3 becomes (3+1)%4 =
            // 0 and 0 becomes 1.
            int nRotationChangeTotal = dm.dmDisplayOrientation + nDegreesToMoveForTotalChange;
            nRotationChangeTotal = Math.Abs(nRotationChangeTotal % 4);
            //set the new orientation
            Rotate(dm, nRotationChangeTotal);
        }
    }

    /// <summary>Change the orientation information and re-set the display</summary>
    private static void Rotate(DEVMODE _dm, int _nRotation)
    {
        // SetRes must run before dmDisplayOrientation is overwritten, because it compares the new
        // value with the current one to decide whether to swap width and height.
        SetRes(ref _dm, _nRotation);
        _dm.dmDisplayOrientation = _nRotation;
        //use result if desired, a value of zero means everything is okay, otherwise not, 1= restart computer for change to work
        //Win API calls return an enum which is really just an int
        int nResult = ChangeDisplaySettings(ref _dm, 0);
    }

    /// <summary>
    /// Reverts a rotation
    /// </summary>
    public static void RevertRotate()
    {
        RevertRotate(false);
    }

    /// <summary>
    /// Rotate us back.  For the revert rotate we
    /// can force the rotation revert back to normal, overriding AppModes.RotatedMode
    /// </summary>
    /// <param name="_bForce">Force the revert, ignoring AppModes.RotatedMode</param>
    public static void RevertRotate(bool _bForce)
    {
        // Without force, nothing is reverted unless AppModes.RotatedMode is set.
        if (!_bForce && !AppModes.RotatedMode)
        {
            return;
        }
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            // When the display is already at the default orientation, the mode is left unchanged.
            if (dm.dmDisplayOrientation != DMDO_DEFAULT)
            {
                SetRes(ref dm, DMDO_DEFAULT);
                dm.dmDisplayOrientation = DMDO_DEFAULT;
                int iRet = ChangeDisplaySettings(ref dm, 0);
            }
        }
    }

    /// <summary>Swaps the resolution if we are rotating...i don't like this, required to due to surface api being screwed up</summary>
    private static void SetRes(ref DEVMODE _dm, int _nRotation)
    {
        //swap the resolution if we need to
        int nTemp = _nRotation - _dm.dmDisplayOrientation;
        // An odd difference means a quarter turn, so width and height swap. For example, going
        // from 0 to 1 turns 1920x1080 into 1080x1920, while 0 to 2 keeps the size. A negative
        // difference such as 0-3 = -3 gives -1 here, which is still odd.
        if (0 != (nTemp % 2))
        {
            int nWidth = _dm.dmPelsHeight;
            _dm.dmPelsHeight = _dm.dmPelsWidth;
            _dm.dmPelsWidth = nWidth;
        }
    }

    /// <summary>Is the display at orientation 90 or 270 presently?</summary>
    public static Boolean IsScreen90or270()
    {
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            // False also when the current settings cannot be read.
            switch (dm.dmDisplayOrientation)
            {
                case DMDO_90:
                case DMDO_270:
                    return true;
                default:
                    return false;
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>Is the display at orientation zero presently?</summary>
    public static Boolean IsScreen0()
    {
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            if (DMDO_DEFAULT == dm.dmDisplayOrientation)
                return true;
        }
        return false;
    }
    /// <summary>Is the display at orientation 90 presently?</summary>
    public static Boolean IsScreen90()
    {
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            if (DMDO_90 == dm.dmDisplayOrientation)
                return true;
        }
        return false;
    }

    /// <summary>Is the display at orientation 180 presently?</summary>
    public static Boolean IsScreen180()
    {
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            if (DMDO_180 == dm.dmDisplayOrientation)
                return true;
        }
        return false;
    }
    /// <summary>Is the display at orientation 270 presently?</summary>
    public static Boolean IsScreen270()
    {
        DEVMODE dm;
        if (GetDevMode(out dm))
        {
            if (DMDO_270 == dm.dmDisplayOrientation)
                return true;
        }
        return false;
    }
}
}
