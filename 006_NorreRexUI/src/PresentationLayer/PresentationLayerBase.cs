using System;
using System.Linq;
using System.Text;

using ControlLayer = NorreRex.UI.ControlLayer;
using HelperObjs = NorreRex.UI.Helpers.GuiUtility;
using NorreRex.Controllers;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.PresentationLayer
{
	public abstract class PresentationLayerBase
	{
		/// <summary>
		/// Resolves the singleton on every access. Nothing is cached here.
		/// </summary>
		protected static MobileCoreController Core
		{
			get { return MobileCoreController.GetInstance(); }
		}

		public PresentationLayerBase()
		{
		}

		#region Protected methods
		/// <summary>
		/// Returns a long form string version of the the specified api date.
		/// </summary>
		/// <param name="_dtDate">an api date</param>
        protected string GetLongFormattedDate(DateTime? _dtDate)
        {
			return GetLongFormattedDate(_dtDate, false);
        }

        /// <summary>
        /// Returns a long form string version of the the specified api date.
        /// </summary>
        /// <param name="_dtDate">an api date</param>
        /// <param name="_bToLocal">true if the api date is in UTC time, false otherwise</param>
        protected string GetLongFormattedDate(DateTime? _dtDate, bool _bToLocal)
        {
            // A null date formats as an empty string.
            if (_dtDate.HasValue == false)
            {
                return "";
            }

            // ToLocalTime treats an Unspecified kind as UTC and leaves a Local kind unchanged.
            if (_bToLocal)
            {
				return GetLongFormattedDate(_dtDate.Value.ToLocalTime());
            }

			return GetLongFormattedDate(_dtDate.Value);
        }

		/// <summary>
		/// Returns a long form string version of the the specified DateTime.
		/// </summary>
		/// <param name="_dtDate">a DateTime</param>
		/// <param name="_bToLocal">true if the date is in UTC time, false otherwise</param>
		protected string GetLongFormattedDate(DateTime _dtDate, bool _bToLocal)
		{
			if (_bToLocal)
			{
				return GetLongFormattedDate(_dtDate.ToLocalTime());
			}

			return GetLongFormattedDate(_dtDate);
		}

		/// <summary>
		/// Returns a long form string version of the the specified DateTime.
		/// </summary>
		/// <param name="_dtDate">a DateTime</param>
		protected string GetLongFormattedDate(DateTime _dtDate)
		{
			// 14:05 on the 3rd of March gives "Mar ", then the ordinal of 3, then ", <year> 2:05
			// PM". Month and AM/PM text follow the current culture.
			var bldr = new StringBuilder();
			bldr.Append(_dtDate.ToString("MMM "));
			bldr.Append(GuiUtility.ToOrdinalString(_dtDate.Day));
			bldr.Append(_dtDate.ToString(", yyyy h:mm tt"));
			return bldr.ToString();
		}

        /// <summary>
        /// Returns a long form string version of the the specified date string.
        /// </summary>
        /// <param name="_strDate">the date string</param>
        /// <param name="_bToLocal">true if the date is in UTC time, false otherwise</param>
        protected string GetLongFormattedDate(string _strDate, bool _bToLocal)
        {
            // An empty or unparseable string becomes null, which formats as "".
            var nullableDateTime = TryParseDateTime(_strDate);
            return GetLongFormattedDate(nullableDateTime, _bToLocal);
        }

        /// <summary>
        /// Parses the date or returns null if it couldn't.
        /// </summary>
        /// <param name="_strDate">the date string to parse</param>
        /// <returns></returns>
        protected static DateTime? TryParseDateTime(string _strDate)
        {
            // Parses with the current culture. Empty and malformed input both give null, so
            // callers cannot tell them apart.
            try
            {
                if (string.IsNullOrEmpty(_strDate))
                {
                    return null;
                }

                return DateTime.Parse(_strDate);
            }
            catch
            {
                // pass in an invalid date for parsing
                return null;
            }
        }
        #endregion
    }
}
