using System;
using System.Data;
using NorreRex.Exceptions;
using NorreRex.Helpers;

namespace NorreRex.Database
{
    /// <summary>
    /// Static counterpart of RowHandler, with the same DBNull rules. The overloads that take a
    /// default return it only when the column is absent; a column that is present but null still
    /// follows the base rule.
    /// </summary>
    public static class StaticRowHandler
	{
		/// <summary>
		/// Column exists in row?
		/// </summary>
		public static bool ContainsColumn(DataRow _dr, string _columnName) {
			return _dr.Table.Columns.Contains(_columnName);
		}

		/// <summary>
		/// Get a guid from a string.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static Guid GetStringAsGuid(DataRow _dr, string _columnName) {
			string _string = GetString(_dr, _columnName);

			if (GuidHelper.IsValidGuidString(_string)) {
				try {
					return new Guid(_string);
				}
				catch (Exception exception) {
					TraceFileHelper.Exception(exception);
					throw new GuidFormatException();
				}
			}

			return Guid.Empty;
		}

		/// <summary>
		/// Get a string as nullable guid.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static Guid? GetNullableStringAsGuid(DataRow _dr, string _columnName) {
			string _string = GetString(_dr, _columnName);

			if (GuidHelper.IsValidGuidString(_string)) {
				try {
					return new Guid(_string);
				}
				catch (Exception exception) {
					TraceFileHelper.Exception(exception);
					throw new GuidFormatException();
				}
			}

			return null;
		}

		/// <summary>
		/// Get char as boolean.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static bool GetCharAsBool(DataRow _dr, string _columnName) {
			// Only "Y" or "y" (after trimming) counts as true; anything else, DBNull included, is
			// false.
			if (GetString(_dr, _columnName).ToUpper() == "Y") return true;

			return false;
		}

		/// <summary>
		/// Get boolean column.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static bool GetBoolean(DataRow _dr, string _columnName) {
			// DBNull is not handled here, and Convert.ToInt32 throws on it.
			if (Convert.ToInt32(_dr[_columnName]) == 0) return false;

			return true;
		}

		/// <summary>
		/// Get date column.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static DateTime GetDate(DataRow _dr, string _columnName) {
			if (_dr[_columnName] != DBNull.Value) {
				// Marks the value as UTC without converting it, so the stored time must already be
				// UTC.
				return DateTime.SpecifyKind(Convert.ToDateTime(_dr[_columnName]), DateTimeKind.Utc);
			}

			return new DateTime();
		}

		/// <summary>
		/// Get nullable date.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static DateTime? GetNullableDate(DataRow _dr, string _columnName) {
			if (_dr[_columnName] != DBNull.Value) {
				DateTime dt = Convert.ToDateTime(_dr[_columnName]);

				return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
			}

			return null;
		}

		/// <summary>
		/// Get memo column.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static string GetMemo(DataRow _dr, string _columnName) {
			string _return = null;

			if (_dr[_columnName] != DBNull.Value) {
				_return = (string)_dr[_columnName];
			}

			return _return;
		}

		/// <summary>
		/// Get string column.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static string GetString(DataRow _dr, string _columnName) {
			string _return;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToString(_dr[_columnName]).Trim();
			} else {
				_return = "";
			}

			return _return;
		}

		/// <summary>
		/// Get string column with default value if column does not exist.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static string GetString(DataRow _dr, string _columnName, string _defaultValue) {
			// A missing column gives the default, while a present DBNull column gives "" from the
			// two-argument overload.
			if (_dr.Table.Columns.Contains(_columnName)) {
				return GetString(_dr, _columnName);
			}

			return _defaultValue;
		}

		/// <summary>
		/// Get blob.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static byte[] GetBinary(DataRow _dr, string _columnName) {
			byte[] _return;

			if (_dr[_columnName] != DBNull.Value) {
				_return = (byte[])_dr[_columnName];
			} else {
				_return = null;
			}

			return _return;
		}

		/// <summary>
		/// Get nullable string.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static string GetNullableString(DataRow _dr, string _columnName) {
			string _return;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToString(_dr[_columnName]).Trim();
			} else {
				_return = null;
			}

			return _return;
		}

		/// <summary>
		/// The literal text "NULL" (after trimming) is treated the same as DBNull and gives null.
		/// </summary>
		public static string GetHierarchicalIdAsNullableString(DataRow _dr, string _columnName) {
			string _return;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToString(_dr[_columnName]).Trim();

				if (_return == "NULL") {
					return null;
				}
			} else {
				_return = null;
			}

			return _return;
		}

		/// <summary>
		/// Get nullable double.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static double? GetNullableDouble(DataRow _dr, string _columnName) {
			double? _return;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToDouble(_dr[_columnName]);
			} else {
				_return = null;
			}

			return _return;
		}

		/// <summary>
		/// Get nullable int.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static int? GetNullableInteger(DataRow _dr, string _columnName) {
			int? _return;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToInt32(_dr[_columnName]);
			} else {
				_return = null;
			}

			return _return;
		}

		/// <summary>
		/// Get nullable int w/ default value if column does not exist.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <param name="_defaultValue"></param>
		/// <returns></returns>
		public static int? GetNullableInteger(DataRow _dr, string _columnName, int? _defaultValue) {
			if (_dr.Table.Columns.Contains(_columnName)) {
				return GetNullableInteger(_dr, _columnName);
			}

			return _defaultValue;
		}

		/// <summary>
		/// Get int column.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static int GetInteger(DataRow _dr, string _columnName) {
			int _return = 0;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToInt32(_dr[_columnName]);
			}

			return _return;
		}

		/// <summary>
		/// Get unsigned long.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static ulong GetUnsignedLong(DataRow _dr, string _columnName) {
			ulong _return = 0;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToUInt64(_dr[_columnName]);
			}

			return _return;
		}

		/// <summary>
		/// Get int column w/ default value if column does not exist.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <param name="_defaultValue"></param>
		/// <returns></returns>
		public static int GetInteger(DataRow _dr, string _columnName, int _defaultValue) {
			if (_dr.Table.Columns.Contains(_columnName)) {
				return GetInteger(_dr, _columnName);
			}

			return _defaultValue;
		}

		/// <summary>
		/// Get long column.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static long GetLong(DataRow _dr, string _columnName) {
			long _return = 0;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToInt64(_dr[_columnName]);
			}

			return _return;
		}

		/// <summary>
		/// Get double column.
		/// </summary>
		/// <param name="_dr"></param>
		/// <param name="_columnName"></param>
		/// <returns></returns>
		public static double GetDouble(DataRow _dr, string _columnName) {
			double _return = 0;

			if (_dr[_columnName] != DBNull.Value) {
				_return = Convert.ToDouble(_dr[_columnName]);
			}

			return _return;
		}

		public static ulong GetTimestampAsULong(DataRow _row, string _columnName) {
			return GetTimestampAsULong(_row[_columnName]);
		}

		public static ulong GetTimestampAsULong(Object _obj)
		{
			// A value already stored as an integer is converted straight to ulong, and a negative
			// long throws OverflowException.
			if (_obj is long)
				return Convert.ToUInt64(_obj);

			ulong _return = 0;

			if (_obj != DBNull.Value)
			{
				byte[] _bytes = (byte[]) _obj;
				// Big-endian bytes are reversed in place, which changes the array the row holds,
				// so a repeated read of the same cell gives a different result.
				if (BitConverter.IsLittleEndian) Array.Reverse(_bytes);

				_return = BitConverter.ToUInt64(_bytes, 0);
			}

			return _return;
		}



		/// <summary>
		/// Same in-place byte reversal as GetTimestampAsULong, so the cell's array is changed after
		/// the first read.
		/// </summary>
		public static long GetTimestampAsLong(DataRow _row, string _columnName) {
			long _return = 0;

			if (_row[_columnName] != DBNull.Value) {
				byte[] _bytes = (byte[])_row[_columnName];
				if (BitConverter.IsLittleEndian) Array.Reverse(_bytes);

				_return = BitConverter.ToInt64(_bytes, 0);
			}

			return _return;
		}

		// Manual Setters

		/// <summary>
		/// Set value into datarow date.
		/// </summary>
		/// <param name="_row"></param>
		/// <param name="_columnName"></param>
		/// <param name="_dateTime"></param>
		public static void SetDate(DataRow _row, string _columnName, DateTime? _dateTime) {
			// Null is written as DBNull so the column ends up as SQL NULL. The date is stored as
			// given, with no conversion to UTC.
			if (_dateTime.HasValue) {
				_row[_columnName] = _dateTime;
			} else {
				_row[_columnName] = DBNull.Value;
			}
		}

		/// <summary>
		/// Set value into datarow double.
		/// </summary>
		/// <param name="_row"></param>
		/// <param name="_columnName"></param>
		/// <param name="_double"></param>
		public static void SetDouble(DataRow _row, string _columnName, Double? _double) {
			if (_double.HasValue) {
				_row[_columnName] = _double;
			} else {
				_row[_columnName] = DBNull.Value;
			}
		}

		/// <summary>
		/// Set value into datarow long.
		/// </summary>
		/// <param name="_row"></param>
		/// <param name="_columnName"></param>
		/// <param name="_long"></param>
		public static void SetLong(DataRow _row, string _columnName, long? _long) {
			if (_long.HasValue) {
				_row[_columnName] = _long;
			} else {
				_row[_columnName] = DBNull.Value;
			}
		}

		/// <summary>
		/// Set value into datarow string.
		/// </summary>
		/// <param name="_row"></param>
		/// <param name="_columnName"></param>
		/// <param name="_string"></param>
		public static void SetString(DataRow _row, string _columnName, string _string) {
			// Null is stored as DBNull, but an empty string is kept as "". GetString reads both
			// back as "".
			if (_string != null) {
				_row[_columnName] = _string;
			} else {
				_row[_columnName] = DBNull.Value;
			}
		}

		/// <summary>
		/// Set value into datarow int.
		/// </summary>
		/// <param name="_row"></param>
		/// <param name="_columnName"></param>
		/// <param name="_int32"></param>
		public static void SetInteger(DataRow _row, string _columnName, int? _int32) {
			if (_int32.HasValue) {
				_row[_columnName] = _int32;
			} else {
				_row[_columnName] = DBNull.Value;
			}
		}

		/// <summary>
		/// Set value into datarow byte[].
		/// </summary>
		/// <param name="_row"></param>
		/// <param name="_columnName"></param>
		/// <param name="_bytes"></param>
		public static void SetBytes(DataRow _row, string _columnName, byte[] _bytes) {
			if (_bytes != null) {
				_row[_columnName] = _bytes;
			} else {
				_row[_columnName] = DBNull.Value;
			}
		}
    }
}
