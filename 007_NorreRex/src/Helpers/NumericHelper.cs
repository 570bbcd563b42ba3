/*
 * Static numeric helpers that wrap the framework's integer and double TryParse, compare nullable
 * doubles with null handled, and format byte counts using 1024-based units.
 */
using System;

namespace NorreRex.Helpers
{
	public class NumericHelper
	{
		public static bool Double_TryParse(string input, out double output)
		{
			output = 0;

			return (Double.TryParse(input, out output));
		}

		public static bool Integer_TryParse(string input, out int output)
		{
			output = 0;

			return (int.TryParse(input, out output));
		}

		/// <summary>
		/// Two missing values count as equal and exactly one missing value counts as unequal;
		/// otherwise the two values are compared.
		/// </summary>
		public static bool NullableDoubleEqual(double? _value1, double? _value2)
		{
			if (!_value1.HasValue && !_value2.HasValue)
				return true;

			if (_value1.HasValue && !_value2.HasValue)
				return false;

			if (!_value1.HasValue)
				return false;

			return _value1.Equals(_value2);
		}

		/// <summary>
		/// Convert a long to a human readable string, e.g. "204.9 KB".
		/// </summary>
		public static string ConvertBytesToReadable(long _bytes)
		{
			string[] suffixes = { "B", "KB", "MB", "GB" };

			int suffixIndex = 0;
			double size = _bytes;

			// The loop stops at GB even for larger sizes. For example, 209817 bytes is divided
			// once to 204.899, which formats as "204.9 KB", while 2 TB stays "2048 GB". Negative
			// counts skip the loop and print in B.
			while (size >= 1024 && suffixIndex + 1 < suffixes.Length)
			{
				suffixIndex += 1;
				size /= 1024;
			}

			return String.Format("{0:0.##} {1}", size, suffixes[suffixIndex]);
		}
	}
}
