/*
 * Converts between density-independent pixels, pixels and typographic points using Android display
 * metrics, and formats ordinals and distances as display strings. Methods taking a Context read
 * that context's resources. GetScaledHeight and LogDisplayMetrics read the system-wide
 * Resources.System metrics instead. ScaledInt rounds ScaledFloat up, GetFontSizeAsDP ends in
 * PixelToDP, and GenerateDistanceString takes its unit label from UnitToPluralString.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Helpers;

namespace NorreRex.UI.Helpers
{
    public static class GuiUtility
    {
        /// <summary>
        /// These model strings are compared exactly against Build.Model in GetFontSizeAsDP, so a
        /// model name that differs in any character gets no correction.
        /// </summary>
        private const string LEX_700 = "LEX 700";
        private const string MOTO_TC_70 = "TC70GA1";

        /// <summary>
        /// Rounds up so a dp size never maps to fewer pixels than it covers: 10 dp at density 1.33
        /// gives 13.3, which is returned as 14.
        /// </summary>
        public static int ScaledInt(int _n, Context _context)
        {
            return (int)Math.Ceiling(ScaledFloat(_n, _context));
        }

        public static float ScaledFloat(float _n, Context _context)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, _n, _context.Resources.DisplayMetrics);
        }

        /// <summary>
        /// This is the inverse of ScaledFloat: 48 px at density 2.0 gives 24 dp.
        /// </summary>
        public static float PixelToDP(float _n, Context _context)
        {
            return _n / _context.Resources.DisplayMetrics.Density;
        }

        //Get the text size in DP to accurately set the height of the EditText
        //see this answer to learn how to set the correct height: http://stackoverflow.com/a/7069969/1635161
        public static float GetFontSizeAsDP(float _pointSize, Context _context)
        {
            float metricUnitFontSize = _context.Resources.DisplayMetrics.Ydpi;

            // LEX 700 and MotoTC70, arrived with a defective YDPI factor in the screen definitions.
            if (Build.Model == LEX_700 || Build.Model == MOTO_TC_70)
                metricUnitFontSize *= 2;

            // One point is 1/72 inch, so Ydpi / 72 * points gives pixels, which are then converted
            // to dp. For example, with Ydpi 320, density 2.0 and 12 pt, 320 / 72 * 12 = 53.3 px,
            // or 26.7 dp.
            return PixelToDP(metricUnitFontSize / 72 * _pointSize, _context);
        }

        public static int GetScaledHeight(int _minimumHeight)
        {
            int height =  Resources.System.DisplayMetrics.HeightPixels;
            float density = Resources.System.DisplayMetrics.Density;
            // With a screen height of 1920 px and density 3.0, a minimum of 100 is below 192, so
            // 1920 * 0.1 * 3.0 = 576 is returned, truncated to int. Any minimum of 192 or more is
            // returned unchanged.
            if (_minimumHeight < height * 0.1) //always make sure the buttons are at least 10% of the height of the screen
                return (int)(height * 0.1 * density);

            return _minimumHeight;
        }

        public static void LogDisplayMetrics()
        {
            float density = Resources.System.DisplayMetrics.Density;
            DisplayMetricsDensity displayMetricsDensity = Resources.System.DisplayMetrics.DensityDpi;
            int height = Resources.System.DisplayMetrics.HeightPixels;
            int width = Resources.System.DisplayMetrics.WidthPixels;
            float scaledDensity = Resources.System.DisplayMetrics.ScaledDensity;
            float xdpi = Resources.System.DisplayMetrics.Xdpi;
            float ydpi = Resources.System.DisplayMetrics.Ydpi;

            TraceFileHelper.Info("Display Metrics: Density {0}, DensityDPI {1}, Size {2}x{3}, ScaledDensity {4}, DPI {5}x{6}", density, displayMetricsDensity, width, height, scaledDensity, xdpi, ydpi);
        }

        /// <summary>
        /// Tests whether _nInt is either 1, 2, or 3, and for the last digit of 11-13, is correct in adding the ordinal to the number.
        /// </summary>
        /// <param name="_nInt"></param>
        /// <returns></returns>
        public static string ToOrdinalString(int _nInt)
        {
            int nDigits = _nInt % 100;

            // The last two digits are checked first so that 11, 12, 13, 111 and so on take "th"
            // instead of the suffix their last digit would pick. Negative input gives negative
            // remainders in C#, so it always falls through to "th".
            if (nDigits >= 11 && nDigits <= 13)
            {
                return _nInt.ToString() + "th";
            }
            else
            {
                // Outside the teens only the last digit decides: 22 gives "22nd" and 101 gives
                // "101st".
                switch (_nInt % 10)
                {
                    case 1:
                        return _nInt.ToString() + "st";
                    case 2:
                        return _nInt.ToString() + "nd";
                    case 3:
                        return _nInt.ToString() + "rd";
                    default:
                        return _nInt.ToString() + "th";
                }
            }
        }

        public static string GenerateDistanceString(Distance _dstDistance)
        {
            string strDistance = "";

            // Each branch converts to the Distance's own unit and rounds to one decimal with
            // Math.Round's default midpoint-to-even rule. It then formats with the current
            // culture, so 2.46 statute miles gives "2.5 Miles".
            if (_dstDistance.Units == DistanceUnits.StatuteMiles)
                strDistance = Math.Round(_dstDistance.ToStatuteMiles(), 1).ToString() + " " + UnitToPluralString(_dstDistance.Units);
            else if (_dstDistance.Units == DistanceUnits.NauticalMiles)
                strDistance = Math.Round(_dstDistance.ToNauticalMiles(), 1).ToString() + " " + UnitToPluralString(_dstDistance.Units);
            else if (_dstDistance.Units == DistanceUnits.Meters)
                strDistance = Math.Round(_dstDistance.ToMeters(), 1).ToString() + " " + UnitToPluralString(_dstDistance.Units);
            else if (_dstDistance.Units == DistanceUnits.Feet)
                strDistance = Math.Round(_dstDistance.ToFeet(), 1).ToString() + " " + UnitToPluralString(_dstDistance.Units);
            else if (_dstDistance.Units == DistanceUnits.Kilometers)
                strDistance = Math.Round(_dstDistance.ToKilometers(), 1).ToString() + " " + UnitToPluralString(_dstDistance.Units);

            // Units not matched above, such as Centimeters or Inches, leave this string empty.
            return strDistance;
        }

        public static string UnitToPluralString(DistanceUnits _units)
        {
            switch (_units)
            {
                case DistanceUnits.Centimeters:
                    return "Centimeters";
                case DistanceUnits.Feet:
                    return "Feet";
                case DistanceUnits.Inches:
                    return "Inches";
                case DistanceUnits.Kilometers:
                    return "Kilometers";
                case DistanceUnits.Meters:
                    return "Meters";
                // Nautical miles share the "Miles" label with statute miles, and any unlisted unit
                // also gets "Miles".
                case DistanceUnits.NauticalMiles:
                    return "Miles";
                case DistanceUnits.StatuteMiles:
                default:
                    return "Miles";
            }
        }
    }
}
