/*
 * Turns the raw object values held by the core controller's SettingManager into typed static
 * properties, and keeps a cached geo position in the registry through RegistryHelper. Most getters
 * cast the indexer's value to a nullable type, map null to a fixed default, and clamp numbers to a
 * range. The setters clamp the same way before writing. Boolean flags are stored as Tristate, and
 * only Tristate.True reads as true. For geo positions, SetGeoPosSmart saves the last position, and
 * GetGeoPosSmart reads it back only after CheckForNewDefaultPosition has confirmed that the
 * configured default map position has not changed since the last check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Managers;
using NorreRex.Controllers;
using NorreRex.Helpers;

namespace NorreRex.UI.PresentationLayer
{
    /// <summary>
    /// Every member is static, so callers read settings through the class without an instance, and
    /// all of it goes through the single SettingManager resolved from MobileCoreController.
    /// </summary>
    public class plSettings : PresentationLayerBase
    {
        //
        // Reference
        //

        private static SettingManager SettingManager
        {
            // The manager is looked up again on each access rather than cached, so a replaced
            // controller instance is picked up. When there is no instance this returns null, and
            // indexing that null throws NullReferenceException, so getters that skip
            // IsSettingManagerAvailible depend on the controller already existing.
            get
            {
                if (MobileCoreController.GetInstance() != null)
                    return MobileCoreController.GetInstance().SettingManager;

                return null;
            }
        }

        public static bool IsSettingManagerAvailible()
        {
            bool result = false;
            // Both the controller instance and its SettingManager must be non-null, because the
            // controller can exist before its manager is set.
            if (MobileCoreController.GetInstance() != null && MobileCoreController.GetInstance().SettingManager != null)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Only Tristate.True maps to true; Tristate.False and any other value of the enum map to
        /// false.
        /// </summary>
        private static bool TristateToBool(Tristate _state)
        {
            if (_state == Tristate.True)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //
        // Geo Positions
        //

        private const string GEO_REGISTRY_FOLDER = "GEODEFAULTS";
        /// <summary>
        /// POSITION_LAT/LON hold the last position written by SetGeoPosSmart. The EFFECTIVE keys
        /// hold the string form of the settings default as recorded at the last
        /// CheckForNewDefaultPosition, and serve only to detect when that default changes.
        /// </summary>
        private const string GEO_REGISTRY_LAT = "POSITION_LAT";
        private const string GEO_REGISTRY_LON = "POSITION_LON";
        private const string GEO_REGISTRY_EFFECTIVE_LAT = "EFFECTIVE_POSITION_LAT";
        private const string GEO_REGISTRY_EFFECTIVE_LON = "EFFECTIVE_POSITION_LON";

        public static Position DefaultGeoPosition
        {
            get
            {
                // The cast to double? accepts a boxed double or null; any other stored type throws
                // InvalidCastException here, because this getter has no try block.
                double? lat = (double?)SettingManager["GEO_DEFAULT_MAP_POSITION_LAT"];
                double? lon = (double?)SettingManager["GEO_DEFAULT_MAP_POSITION_LONG"];

                // Both coordinates must be present. With a latitude stored but no longitude, the
                // result is (0, 0), not a half-filled position.
                if (lat != null && lon != null)
                {
                    return new Position(lat.Value, lon.Value);
                }

                return new Position(0, 0);
            }
            set
            {
                // A failure is logged and swallowed, so the caller is never told. If the latitude
                // write succeeds and the longitude write throws, the latitude stays saved.
                try
                {
                    SettingManager["GEO_DEFAULT_MAP_POSITION_LAT"] = value.Latitude;
                    SettingManager["GEO_DEFAULT_MAP_POSITION_LONG"] = value.Longitude;
                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                }
            }
        }

        public static Position GetGeoPosSmart()
        {
            // The default check has to run before the cached position is read. If the configured
            // default has changed, the cache is blanked first, and the method returns the new
            // default instead of a stale position.
            CheckForNewDefaultPosition();

            string latString = RegistryHelper.Load(GEO_REGISTRY_FOLDER, GEO_REGISTRY_LAT) as string;
            string lonString = RegistryHelper.Load(GEO_REGISTRY_FOLDER, GEO_REGISTRY_LON) as string;

            // ClearGeoRegistry writes empty strings, so a cleared cache, a never-saved cache, or
            // one with only one coordinate falls through to DefaultGeoPosition.
            if (!string.IsNullOrEmpty(latString) && !string.IsNullOrEmpty(lonString))
            {
                double lat, lon;
                try
                {
                    // double.Parse uses the current culture, the same one SetGeoPosSmart's
                    // ToString used. For example, "51.5" and "-0.12" give Position(51.5, -0.12). A
                    // parse failure is logged, and the method then returns the default.
                    lat = double.Parse(latString);
                    lon = double.Parse(lonString);
                    return new Position(lat, lon);
                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                }
            }

            return DefaultGeoPosition;
        }

        public static void CheckForNewDefaultPosition()
        {
            // The stored EFFECTIVE strings come back as null when never saved, which counts as
            // different from the empty string used for an unset default.
            string oldLat = RegistryHelper.Load(GEO_REGISTRY_FOLDER, GEO_REGISTRY_EFFECTIVE_LAT) as string;
            string oldLon = RegistryHelper.Load(GEO_REGISTRY_FOLDER, GEO_REGISTRY_EFFECTIVE_LON) as string;

            double? newLatDb = (double?)SettingManager["GEO_DEFAULT_MAP_POSITION_LAT"];
            double? newLonDb = (double?)SettingManager["GEO_DEFAULT_MAP_POSITION_LONG"];

            // The current default is turned into the same string form that gets saved, so
            // comparing strings detects any change. An unset coordinate becomes "".
            string newLat = (newLatDb == null) ? "" : newLatDb.ToString();
            string newLon = (newLonDb == null) ? "" : newLonDb.ToString();

            // Trace: the default latitude changes from 10 to 11, so "10" != "11", the cached
            // position is blanked and "11" is recorded. On first run with no default configured,
            // the stored value is null and the new one is "", so they differ once, "" is saved,
            // and later calls compare equal.
            if (oldLat != newLat || oldLon != newLon)
            {
                // The clear also blanks the EFFECTIVE keys, so the new values must be saved after
                // it. Saving them first would leave them blank and cause a clear on every call.
                ClearGeoRegistry();
                RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_EFFECTIVE_LAT, newLat);
                RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_EFFECTIVE_LON, newLon);
            }
        }

        /// <summary>
        /// Blanks both the cached position and the recorded default. After an outside call, the
        /// next CheckForNewDefaultPosition sees a difference whenever a default is configured and
        /// records it again.
        /// </summary>
        public static void ClearGeoRegistry()
        {
            RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_LAT, "");
            RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_LON, "");

            RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_EFFECTIVE_LAT, "");
            RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_EFFECTIVE_LON, "");
        }

        public static void SetGeoPosSmart(Position _pos)
        {
            // A null position is ignored and nothing is written.
            if (_pos != null)
            {
                string latString = _pos.Latitude.ToString();
                string lonString = _pos.Longitude.ToString();

                // Only the cached coordinates are written; the EFFECTIVE keys are left alone, so
                // this position survives until the configured default changes.
                RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_LAT, latString);
                RegistryHelper.Save(GEO_REGISTRY_FOLDER, GEO_REGISTRY_LON, lonString);
            }
        }

        // Geo Search

        public static Distance DefaultSearchProximity
        {
            get
            {
                // Unlike most getters here, this one checks the manager first and returns 0 miles
                // when it is missing.
                if (IsSettingManagerAvailible())
                {
                    double? dist = (double?)SettingManager["GEO_DEFAULT_SEARCH_PROXIMITY"];
                    if (dist != null)
                    {
                        // The value is clamped to 0..500 statute miles, so a stored 750 reads as
                        // 500 and -3 reads as 0.
                        dist = Math.Min(dist.Value, 500);
                        dist = Math.Max(dist.Value, 0);
                        return new Distance(dist.Value, DistanceUnits.StatuteMiles);
                    }
                }
                return new Distance(0, DistanceUnits.StatuteMiles);
            }
            set
            {
                // The incoming distance is converted to statute miles with ToStatuteMiles before
                // clamping, so the stored number is always in miles whatever unit the caller used.
                // This setter does not check that the manager exists.
                double val = value.ToStatuteMiles();
                val = Math.Min(val, 500);
                val = Math.Max(val, 0);
                SettingManager["GEO_DEFAULT_SEARCH_PROXIMITY"] = val;
            }
        }

        /// <summary>
        /// The client's skin for Touch Mobile (empty: the bundled one).
        /// </summary>
        public static string SkinName
        {
            // A missing value becomes "" through the null-coalescing operator, so callers never
            // get null. A non-string value throws on the cast.
            get { return (string)SettingManager["SKIN_NAME"] ?? ""; }
        }

        /// <summary>
        /// The barcode scanner the client uses (BELLATIX for the RFID reader; empty: the camera).
        /// </summary>
        public static string BarcodeScannerId
        {
            // Same pattern as SkinName: an unset value becomes "".
            get { return (string)SettingManager["BARCODE_SCANNER_ID"] ?? ""; }
        }

        public static int DefaultMapZoom
        {
            get
            {
                int? zoom = (int?)SettingManager["GEO_DEFAULT_MAP_ZOOM"];
                if (zoom != null)
                {
                    // Clamped to 1..22 on read as well as on write, so values stored by other code
                    // still come back in range. For example, 0 reads as 1 and 30 reads as 22.
                    zoom = Math.Min(zoom.Value, 22);
                    zoom = Math.Max(zoom.Value, 1);
                    return zoom.Value;
                }
                // An unset zoom reads as 1, the lowest value in the range.
                return 1;
            }
            set
            {
                int val = value;
                val = Math.Min(val, 22);
                val = Math.Max(val, 1);
                SettingManager["GEO_DEFAULT_MAP_ZOOM"] = val;
            }
        }

        public static double AutoPosDelay
        {
            get
            {
                double? delay = (double?)SettingManager["GEO_AUTO_POS_TIME_PER_POINT"];
                if (delay != null)
                {
                    // Clamped to 0.5..600. For example, a stored 0.1 reads as 0.5. An unset value
                    // reads as 1.
                    delay = Math.Min(delay.Value, 600);
                    delay = Math.Max(delay.Value, 0.5);
                    return delay.Value;
                }
                return 1;
            }
            set
            {
                double val = value;
                val = Math.Min(val, 600);
                val = Math.Max(val, 0.5);
                SettingManager["GEO_AUTO_POS_TIME_PER_POINT"] = val;
            }
        }

        public static int AutoPosNumberOfPoints
        {
            get
            {
                int? n = (int?)SettingManager["GEO_AUTO_POS_NUM_POINTS"];
                if (n != null)
                {
                    // Clamped to 2..1000, but an unset value returns 1, which the clamp never
                    // produces. A result of 1 therefore means the setting is unset.
                    n = Math.Min(n.Value, 1000);
                    n = Math.Max(n.Value, 2);
                    return n.Value;
                }
                return 1;
            }
            set
            {
                // The write clamps to the same 2..1000, so 1 can never be stored through this
                // setter.
                int val = value;
                val = Math.Min(val, 1000);
                val = Math.Max(val, 2);
                SettingManager["GEO_AUTO_POS_NUM_POINTS"] = val;
            }
        }

        public static double AutoPosRequiredHdop
        {
            get
            {
                double? hdop = (double?)SettingManager["GEO_AUTO_POS_REQ_HDOP"];
                if (hdop != null)
                {
                    // Clamped to 1..10, and an unset value reads as 1, the strictest end of the
                    // range.
                    hdop = Math.Min(hdop.Value, 10);
                    hdop = Math.Max(hdop.Value, 1);
                    return hdop.Value;
                }
                return 1;
            }
            set
            {
                double val = value;
                val = Math.Min(val, 10);
                val = Math.Max(val, 1);
                SettingManager["GEO_AUTO_POS_REQ_HDOP"] = val;
            }
        }

        public static double AutoPosRequiredPdop
        {
            get
            {
                double? pdop = (double?)SettingManager["GEO_AUTO_POS_REQ_PDOP"];
                if (pdop != null)
                {
                    // Same range and default as AutoPosRequiredHdop, applied to the separate PDOP
                    // setting.
                    pdop = Math.Min(pdop.Value, 10);
                    pdop = Math.Max(pdop.Value, 1);
                    return pdop.Value;
                }
                return 1;
            }
            set
            {
                double val = value;
                val = Math.Min(val, 10);
                val = Math.Max(val, 1);
                SettingManager["GEO_AUTO_POS_REQ_PDOP"] = val;
            }
        }

        public static string[] DefaultGeoAssetTypeFilter
        {
            get
            {
                // The list is stored as one comma-joined string. Null or "" gives an empty array
                // rather than one empty entry.
                string sGuidList = (string)SettingManager["GEO_DEFAULT_ASSET_FILTER_GUIDS"];
                if (!string.IsNullOrEmpty(sGuidList))
                {
                    // Split does not trim, so " a" keeps its space, and "a,,b" yields three
                    // entries, the middle one "".
                    return sGuidList.Split(',');
                }

                return new string[0];
            }
            set
            {
                StringBuilder sb = new StringBuilder();
                // Each entry gets a trailing comma, and the last comma is removed afterwards. For
                // example, ["a","b"] becomes "a,b", and an empty array stores "".
                foreach (string guid in value)
                {
                    sb.Append(guid + ",");
                }

                if (sb.Length > 0)
                {
                    sb.Remove(sb.Length - 1, 1); // remove trailing comma
                }

                SettingManager["GEO_DEFAULT_ASSET_FILTER_GUIDS"] = sb.ToString();
            }
        }

        public static DistanceUnits DefaultGeoUOM
        {
            get
            {
                // The match is exact and case-sensitive, so "feet" or "MILES" both fall to the
                // default branch and read as StatuteMiles.
                string str = (string)SettingManager["GEO_DEFAULT_UOM"];
                if (!string.IsNullOrEmpty(str))
                {
                    switch (str)
                    {
                        case "FEET":
                            return DistanceUnits.Feet;
                        case "KILOMETERS":
                            return DistanceUnits.Kilometers;
                        case "METERS":
                            return DistanceUnits.Meters;
                        default:
                            return DistanceUnits.StatuteMiles;
                    }
                }
                else
                {
                    return DistanceUnits.StatuteMiles;
                }
            }
            set
            {
                // Only three units get their own names. StatuteMiles and any other member are
                // written as "MILES", which the getter reads back through its default branch.
                string sUOM = "";
                switch (value)
                {
                    case DistanceUnits.Feet:
                        sUOM = "FEET";
                        break;
                    case DistanceUnits.Kilometers:
                        sUOM = "KILOMETERS";
                        break;
                    case DistanceUnits.Meters:
                        sUOM = "METERS";
                        break;
                    default:
                        sUOM = "MILES";
                        break;
                }

                SettingManager["GEO_DEFAULT_UOM"] = sUOM;
            }
        }

        //
        // Power Down
        //
        private const int MinShutDownInactivity = 5;
        /// <summary>
        /// These bound the inactivity value: reads are clamped to 5..240, and 120 is used when the
        /// setting is unset.
        /// </summary>
        private const int MaxShutDownInactivity = 240;
        private const int DefaultShutDownInactivity = 120;

        public static int ShutdownInactivityDuration
        {
            get
            {
                var inactMins = (int?)SettingManager["MOBILE_INACTIVITY_DURATION"];
                if (inactMins != null)
                {
                    // For example, a stored 2 reads as 5 and 300 reads as 240. This property has
                    // no setter, so only other code writes the value.
                    inactMins = Math.Min(inactMins.Value, MaxShutDownInactivity);
                    inactMins = Math.Max(inactMins.Value, MinShutDownInactivity);
                    return inactMins.Value;
                }
                else
                {
                    return DefaultShutDownInactivity;
                }
            }
        }

        //
        // Inspection
        //

        public static bool ReturnHomeAfterCreateForm
        {
            get
            {
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_HOME_AFTER_INSPECTION"];
                // An unset value reads as false. The cast to Tristate? throws if some other type
                // is stored.
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                // Only Tristate.True or Tristate.False is ever written, so a value read back after
                // this setter is never null.
                if (value == true)
                {
                    SettingManager["UI_SPD_HOME_AFTER_INSPECTION"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_HOME_AFTER_INSPECTION"] = Tristate.False;
                }
            }
        }

        public static bool SkipAssetProps
        {
            get
            {
                // Same pattern as ReturnHomeAfterCreateForm: unset reads as false, and the setter
                // stores True or False.
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_ASSET_PROPS"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_ASSET_PROPS"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_ASSET_PROPS"] = Tristate.False;
                }
            }
        }

        public static bool SkipInspectionQuestions
        {
            get
            {
                // Unset reads as false, so inspection questions are shown unless this is set to
                // True.
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_INSPECTION_QUESTIONS"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_INSPECTION_QUESTIONS"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_INSPECTION_QUESTIONS"] = Tristate.False;
                }
            }
        }

        public static bool SkipSingleAssetInstanceLists
        {
            get
            {
                // This and the following SkipSingle properties share the pattern: off unless set
                // to True, each with its own key.
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_SINGLE_A_INSTANCE"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_A_INSTANCE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_A_INSTANCE"] = Tristate.False;
                }
            }
        }

        public static bool SkipSingleAsssetTypeLists
        {
            get
            {
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_SINGLE_A_TYPE"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_A_TYPE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_A_TYPE"] = Tristate.False;
                }
            }
        }

        public static bool SkipSingleInspInstanceLists
        {
            get
            {
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_SINGLE_I_INSTANCE"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_I_INSTANCE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_I_INSTANCE"] = Tristate.False;
                }
            }
        }

        public static bool SkipSingleInspTypeLists
        {
            get
            {
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_SINGLE_I_TYPE"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_I_TYPE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_I_TYPE"] = Tristate.False;
                }
            }
        }

        public static bool SkipSingleFormInstanceLists
        {
            get
            {
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_SINGLE_F_INSTANCE"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_F_INSTANCE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_F_INSTANCE"] = Tristate.False;
                }
            }
        }

        public static bool SkipSingleFormTypeLists
        {
            get
            {
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_SINGLE_F_TYPE"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_F_TYPE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_F_TYPE"] = Tristate.False;
                }
            }
        }

        /// <summary>
        /// Unset reads as false.
        /// </summary>
        public static bool SkipSingleRow
        {
            get
            {
                Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_SINGLE_ROW"];
                return (skip != null && TristateToBool((Tristate)skip));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_ROW"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_SINGLE_ROW"] = Tristate.False;
                }
            }
        }

        public static bool ListSwipe
        {
            get
            {
                Tristate? swipe = (Tristate?)SettingManager["UI_SPD_SWIPE"];
                // Unlike the skip flags, this uses "== null ||", so an unset value reads as true
                // and swiping is on until it is set to False.
                return (swipe == null || TristateToBool((Tristate)swipe));
            }
            set
            {
                if (value == true)
                {
                    SettingManager["UI_SPD_SWIPE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SWIPE"] = Tristate.False;
                }
            }
        }

        public static bool SkipOKDialogs
        {
            get
            {
                // The try block covers a missing manager (NullReferenceException) and a wrongly
                // typed value (InvalidCastException). Both end in the false default, the same as
                // an unset value.
                try
                {
                    Tristate? skip = (Tristate?)SettingManager["UI_SPD_SKIP_OK_DIALOGS"];
                    if (skip != null)
                    {
                        return TristateToBool((Tristate)skip);
                    }
                }
                catch
                {
                    // ignore the exception
                }
                return false;
            }
            set
            {
                if (value)
                {
                    SettingManager["UI_SPD_SKIP_OK_DIALOGS"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SKIP_OK_DIALOGS"] = Tristate.False;
                }
            }
        }

        public static bool ShowAssetDetailsButton
        {
            get
            {
                // Failures and an unset value both fall through to true below, so the button only
                // hides when the setting is explicitly False.
                try
                {
                    Tristate? showButton = (Tristate?)SettingManager["UI_SPD_SHOW_ASSET_DETAILS_BUTTON"];
                    if (showButton != null)
                    {
                        return TristateToBool((Tristate)showButton);
                    }
                }
                catch
                {
                    // ignore the exception
                }
                return true; // default: show it
            }
            set
            {
                if (value)
                {
                    SettingManager["UI_SPD_SHOW_ASSET_DETAILS_BUTTON"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SHOW_ASSET_DETAILS_BUTTON"] = Tristate.False;
                }
            }
        }

        public static bool ShowToggleButton
        {
            get
            {
                // Same as ShowAssetDetailsButton: only an explicit False hides the toggle; errors
                // and unset values show it.
                try
                {
                    Tristate? showButton = (Tristate?)SettingManager["UI_SPD_SHOW_TOGGLE"];
                    if (showButton != null)
                    {
                        return TristateToBool((Tristate)showButton);
                    }
                }
                catch
                {
                    // ignore the exception
                }
                return true; // default: show it
            }
            set
            {
                if (value)
                {
                    SettingManager["UI_SPD_SHOW_TOGGLE"] = Tristate.True;
                }
                else
                {
                    SettingManager["UI_SPD_SHOW_TOGGLE"] = Tristate.False;
                }
            }
        }

        //
        // Startup
        //

        public static bool Run
        {
            get
            {
                // A missing value reads as false. Any present string other than "DENIED" (compared
                // after ToUpper, so "denied" also counts) reads as true. The indexer is read
                // twice.
                return ((string)SettingManager["Run"] != null && ((string)SettingManager["Run"]).ToUpper() != "DENIED");
            }
        }

        //
        // Misc
        //

        public static bool ShowQuestionTypeNumbers
        {
            get
            {
                // Unset reads as false, so the numbers are hidden by default. The property is
                // read-only.
                Tristate? showNum = (Tristate?)SettingManager["UI_SHOW_Q_TYPE_NUM"];
                return (showNum != null && TristateToBool((Tristate)showNum));
            }
        }

        public static bool ShowCustomHomeScreen
        {
            get
            {
                // Unset reads as false; CustomHomeScreenSet supplies the entries when this is on.
                Tristate? showCust = (Tristate?)SettingManager["UI_SPD_CUSTOM_HOME"];
                return (showCust != null && TristateToBool((Tristate)showCust));
            }
        }

        public static NorreRex.Objects.ScreenEntries.ScreenEntrySet CustomHomeScreenSet
        {
            get
            {
                // The type test means a missing value or one of another type returns null instead
                // of throwing, unlike the cast-based getters.
                object rawGroup = SettingManager["UI_SPD_HOME_ENTRIES"];
                if (rawGroup is NorreRex.Objects.ScreenEntries.ScreenEntrySet)
                {
                    return rawGroup as NorreRex.Objects.ScreenEntries.ScreenEntrySet;
                }
                return null;
            }
        }

        public static int ReportNumberOfRetries
        {
            get
            {
                // Returned without clamping, so a stored negative value passes through. An unset
                // value reads as 0.
                int? retry = (int?)SettingManager["REPORTING_NUMBER_OF_RETRIES"];
                if (retry != null)
                {
                    return (int)retry;
                }
                return 0;
            }
        }

        public static string ResizeConfig
        {
            get
            {
                // The cast is not coalesced, so an unset value returns null here, unlike SkinName.
                return (string)SettingManager["RESIZE_CONFIG"];
            }
        }

        public static string DefaultImageStamp
        {
            get
            {
                // Like ResizeConfig, this can return null.
                return (string)SettingManager["DEFAULT_IMAGE_STAMP"];
            }
        }

        public static Tristate TurnOffReporting
        {
            get
            {
                // The raw Tristate is returned rather than a bool, so callers see every stored
                // value. An unset value reads as Tristate.False.
                Tristate? turnOff = (Tristate?)SettingManager["TURN_OFF_REPORTING"];
                if (turnOff != null)
                {
                    return (Tristate)turnOff;
                }
                else
                {
                    return Tristate.False;
                }
            }
        }

        public static int ProximitySearchInterval
        {
            get
            {
                // No clamping is applied; an unset value reads as 0.
                int? interval = (int?)SettingManager["PROXIMITY_SEARCH_INTERVAL"];
                if (interval != null)
                {
                    return (int)interval;
                }
                else
                {
                    return 0;
                }
            }
        }

        public static int CacheDataTimeout
        {
            get
            {
                // No clamping is applied; an unset value reads as 0.
                int? timeout = (int?)SettingManager["CACHE_DATA_TIMEOUT"];
                if (timeout != null)
                {
                    return (int)timeout;
                }
                else
                {
                    return 0;
                }
            }
        }

        public static int DefaultDownscaleSize
        {
            get
            {
                // An unset value reads as -1 rather than 0, so callers can tell "not configured"
                // apart from a configured 0.
                int? size = (int?)SettingManager["DEFAULT_IMAGE_DOWNSCALE"];
                if (size != null)
                {
                    return (int)size;
                }
                return -1;
            }
        }

        public static int BreadCrumbInterval
        {
            get
            {
                // No clamping is applied; an unset value reads as 0.
                int? interval = (int?)SettingManager["BREAD_CRUMB_INTERVAL"];
                if (interval != null)
                {
                    return (int)interval;
                }
                return 0;
            }
        }

        public static int InactivityTime
        {
            get
            {
                // A separate key from MOBILE_INACTIVITY_DURATION, with no clamping; an unset value
                // reads as 0.
                int? interval = (int?)SettingManager["INACTIVITY_TIME"];
                if (interval != null)
                {
                    return (int)interval;
                }
                return 0;
            }
        }


        public static bool AutoAcceptBarcode
        {
            get
            {
                // On unless explicitly False: an unset value reads as true.
                Tristate? setting = (Tristate?)SettingManager["UI_SPD_AUTO_ACCEPT_BARCODE"];
                return (setting == null || TristateToBool((Tristate)setting));
            }
        }

        public static bool AutoNextEntry
        {
            get
            {
                // An unset value reads as true.
                Tristate? setting = (Tristate?)SettingManager["UI_SPD_AUTO_NEXT_ENTRY"];
                return (setting == null || TristateToBool((Tristate)setting));
            }
        }

        public static bool BarCodeExactSearch
        {
            get
            {
                // An unset value reads as true, so exact search is the default.
                Tristate? setting = (Tristate?)SettingManager["UI_SPD_BARCODE_EXACT_SEARCH"];
                return (setting == null || TristateToBool((Tristate)setting));
            }
        }

        public static bool BarCodeConnectedSearch
        {
            get
            {
                // The connected-search flags below use "!= null &&", so they stay off unless set
                // to True.
                Tristate? setting = (Tristate?)SettingManager["SI_BARCODE_CONNECTED_SEARCH"];
                return (setting != null && TristateToBool((Tristate)setting));
            }
        }

        public static bool ForceQueryConnectedSearch
        {
            get
            {
                // Off unless set to True.
                Tristate? setting = (Tristate?)SettingManager["SI_FILTERQUERY_CONNECTED_SEARCH"];
                return (setting != null && TristateToBool((Tristate)setting));
            }
        }

        public static bool AutoConnectedSearchForChildren
        {
            get
            {
                // Off unless set to True.
                Tristate? setting = (Tristate?)SettingManager["SI_CHILDREN_AUTO_CONNECTED_SEARCH"];
                return (setting != null && TristateToBool((Tristate)setting));
            }
        }

        //
        // Start Page
        //

        public static bool ReportingEnabled
        {
            get
            {
                // The feature and start-page flags from here on use "== null ||": they are on
                // unless the setting is explicitly False.
                Tristate? enabled = (Tristate?)SettingManager["FEAT_REPORTING"];
                return (enabled == null || TristateToBool((Tristate)enabled));
            }
        }

        public static bool AllowManageReports
        {
            get
            {
                // An unset value allows managing reports.
                Tristate? allow = (Tristate?)SettingManager["UI_REPORT_ALLOW_MANAGE"];
                return (allow == null || TristateToBool((Tristate)allow));
            }
        }

        public static bool FLAssetCustomQuery
        {
            get
            {
                // The FLAsset flags each read their own key and default to true when unset.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_CUSTOM_QUERY"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLAssetMy
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_MY"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLAssetAll
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_ALL"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLAssetNewCustomQuery
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_NEW_CUSTOM_QUERY"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLAssetProximity
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_PROX"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLAssetProximityAroundAPoint
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_PROX_ON_POINT"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLAssetRFID
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_RFID"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }


        public static bool FLInspectionCustomQuery
        {
            get
            {
                // The FLInspection flags follow the same rule as the FLAsset ones: true when
                // unset.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_I_CUSTOM_QUERY"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLInspectionMy
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_I_MY"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLInspectionAll
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_I_ALL"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLInspectionNewCustomQuery
        {
            get
            {
                // On unless explicitly False.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_I_NEW_CUSTOM_QUERY"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        //
        // Map
        //

        public static bool FLAssetProximityMap
        {
            get
            {
                // This map variant has its own key, separate from UI_SPD_FL_A_PROX, and also
                // defaults to true.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_PROX_MAP"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }

        public static bool FLAssetProximitAroundAPointMap
        {
            get
            {
                // Its own key, separate from UI_SPD_FL_A_PROX_ON_POINT, and true when unset.
                Tristate? show = (Tristate?)SettingManager["UI_SPD_FL_A_PROX_ON_POINT_MAP"];
                return (show == null || TristateToBool((Tristate)show));
            }
        }


        //
        // Tech Investigate
        //

        public static bool FeatShowOptions
        {
            get
            {
                // True when unset, like the other feature flags.
                Tristate? setting = (Tristate?)SettingManager["FEAT_TI_OPTIONS"];
                return (setting == null || TristateToBool((Tristate)setting));
            }
        }

        /// <summary>
        /// Whether answers in the details list open as links (phone, address, e-mail). Unset reads
        /// as false.
        /// </summary>
        public static bool AllowLinksInDetails
        {
            get
            {
                // The key comes from SettingConstants rather than a literal, unlike the other
                // properties.
                Tristate? allow = (Tristate?)SettingManager[SettingConstants.UserSettings.UI_ALLOW_LINKS_IN_DETAILS_AN];
                return (allow != null && TristateToBool((Tristate)allow));
            }
        }

        //
        // Hidden buttons
        //

        /// <summary>
        /// The buttons the tenant hides on Android. Unset reads as an empty set, and so does the time
        /// before login, when the buttons of the login pages are skinned and there are no settings
        /// yet.
        /// </summary>
        public static HideButtonSet HideButtons
        {
            get
            {
                HideButtonSet set = null;
                // The availability check lets this run before login. The as cast turns a value of
                // another type into null instead of throwing.
                if (IsSettingManagerAvailible())
                    set = SettingManager[SettingConstants.UserSettings.UI_SPD_HIDE_BUTTON_AN] as HideButtonSet;
                // When nothing is stored, a new empty set is created on each call, so changes made
                // to it are never written back to the settings.
                return set ?? new HideButtonSet();
            }
        }


    }
}
