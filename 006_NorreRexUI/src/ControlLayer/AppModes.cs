/*
 * Holds process-wide UI mode flags and the name of a screen to capture in static fields, read and
 * written through static properties with no checks or locking.
 */
namespace NorreRex.UI.ControlLayer
{
    /// <summary>
    /// The class is not declared static, but every member is, so all callers share one set of
    /// values. The flags start false and ScreenToCapture starts null.
    /// </summary>
    public class AppModes
    {
        private static bool m_bSingleScreenMode;
        public static bool SingleScreenMode
        {
            get { return AppModes.m_bSingleScreenMode; }
            set { AppModes.m_bSingleScreenMode = value; }
        }

        private static bool m_bRotated;
        public static bool RotatedMode
        {
            get { return AppModes.m_bRotated; }
            set { AppModes.m_bRotated = value; }
        }

        private static bool m_bScreenCaptureMode;
        public static bool ScreenCaptureMode
        {
            get { return AppModes.m_bScreenCaptureMode; }
            set { AppModes.m_bScreenCaptureMode = value; }
        }

        private static bool m_bAppLauncher;
        public static bool AppLauncher
        {
            get { return AppModes.m_bAppLauncher; }
            set { AppModes.m_bAppLauncher = value; }
        }

        private static string m_strScreen;
        public static string ScreenToCapture
        {
            get { return AppModes.m_strScreen; }
            set { AppModes.m_strScreen = value; }
        }
    }
}
