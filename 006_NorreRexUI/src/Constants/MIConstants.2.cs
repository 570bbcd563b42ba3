/*
 * Adds application-wide constants to MIConstants: the design screen size and DPI, page icon size,
 * temporary image file names, the display names of the tool applications, setting names and the
 * asset query kinds. Display names contain spaces and often differ from their class names, so code
 * that matches on these strings must use the values and not the class names.
 */
using System;

namespace NorreRex.UI.Constants
{
    public static partial class MIConstants
    {
        /// <summary>
        /// Constants for the client itself. Each nested class holds one tool's name, and Launcher
        /// and DalviTor also hold a window state name.
        /// </summary>
        public static class App
        {
            //target design resolution - ruggedizing: make sure resource images are prepared for this resolution
            public const float DESIGNED_DPI = 192;
            /// <summary>
            /// The design size of 480 by 640 is portrait, with a width to height ratio of 3:4. At
            /// DESIGNED_DPI of 192 it measures 2.5 by about 3.33 inches.
            /// </summary>
            public const int DESIGNED_WIDTH = 480;
            public const int DESIGNED_HEIGHT = 640;

            /// <summary>
            /// The icon size is declared height first. It is 127 wide by 170 high, a width to
            /// height ratio of about 0.75, close to the 3:4 design screen.
            /// </summary>
            public const int PAGE_ICON_HEIGHT = 170;
            public const int PAGE_ICON_WIDTH = 127;
            public const string END_POINT_NAME = "AISData";
            /// <summary>
            /// Each image kind (photo, drawing, thumbnail) has one fixed file name, not a separate
            /// name for each image.
            /// </summary>
            public const string TEMP_PHOTO_NAME = "temp.jpg";
            public const string TEMP_DRAWING_NAME = "temp_drawing.jpg";
            public const string TEMP_THUMB_NAME = "temp_thumb.jpg";

            public const string NAME = "TIClient";
            public static class Launcher
            {
                public const string NAME = "AppLauncher";
                public const string WINDOW_STATE = "WindowState";
            }
            public static class DalviTor
            {
                public const string NAME = "DalviTor";
                public const string WINDOW_STATE = "WindowState";
                /// <summary>
                /// SKIN_NAME has the same text as PageParam.SKIN_NAME.
                /// </summary>
                public const string SKIN_NAME = "SKIN_NAME";
            }

            /// <summary>
            /// WINDOW_STATE has the same text here and in Launcher and DalviTor. The enclosing
            /// class, not the value, tells them apart.
            /// </summary>
            public const string WINDOW_STATE = "WindowState";
            /// <summary>
            /// WINDOW and SEARCH are upper-case texts, unlike the mixed-case WINDOW_STATE.
            /// </summary>
            public const string WINDOW = "WINDOW";
            public const string SEARCH = "SEARCH";
            /// <summary>
            /// The tool display names below contain spaces and may not match their class names. For
            /// example, DataExplorer is "Data Manager".
            /// </summary>
            public static class BusinessProcessDesigner
            {
                public const string NAME = "Business Process Designer";
            }

            public static class DataExplorer
            {
                public const string NAME = "Data Manager";
            }

            public static class DataImportTool
            {
                public const string NAME = "Data Import Tool";
            }
            public static class Reporting
            {
                public const string NAME = "Reporting";
            }

            public static class SHPIntegrator
            {
                public const string NAME = "SHP Integrator";
            }
            public static class MapBuilder
            {
                public const string NAME = "Map Builder";
            }
            public static class QATool
            {
                public const string NAME = "QA Tool";
            }

            public static class SercurityManager
            {
                public const string NAME = "Security Manager";
            }
            public static class Settings
            {
                /// <summary>
                /// Setting names are mixed case, unlike most values in this file, so case-sensitive
                /// lookups need these exact texts.
                /// </summary>
                public const string CACHED_DATA_TIMEOUT = "CachedDataTimeout";
                public const string ENVIRONMENT = "Environment";
                public const string INACTIVITY_TIME = "InactivityTime";
                public const string DISPLAY_KEYBOARD = "DisplayKeyboard";
            }
            public static class WorkFlowManager
            {
                public const string NAME = "Work Flow Manager";
            }

        }

        /// <summary>
        /// Proximity kinds put their point and map variants into the value, so PROXIMITY_POINT_MAP
        /// is "PROX_POINT_MAP". MY, ALL, PROPERTIES and PROPERTIES_PREV share their texts with
        /// InspectionQueries.
        /// </summary>
        public static class AssetQueries
        {
            public const string MY = "MY";
            public const string ALL = "ALL";
            public const string PROXIMITY = "PROX";
            public const string PROXIMITY_POINT = "PROX_POINT";
            public const string PROXIMITY_MAP = "PROX_MAP";
            public const string PROXIMITY_POINT_MAP = "PROX_POINT_MAP";
            public const string PROPERTIES = "PROPERTIES";
            public const string PROPERTIES_PREV = "PROPERTIES PREV";
            public const string WEDGE = "WEDGE";
            public const string WEDGE_NUMBER = "WEDGE_NUMBER";
        }
    }
}
