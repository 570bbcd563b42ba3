/*
 * Wraps one DataRow and reads typed values from it by column name. Most getters check for DBNull
 * first: plain getters then return a default such as 0, an empty string or a default DateTime, and
 * the nullable getters return null. The Guid getters and GetCharAsBool build on GetString, so they
 * see trimmed text with "" in place of DBNull. Dates are labelled UTC, and timestamps are read as
 * big-endian bytes.
 */
using System;
using System.Data;
using NorreRex.Exceptions;
using NorreRex.Helpers;

namespace NorreRex.Database
{
    public class RowHandler
    {
        /// <summary>
        /// Every getter indexes this row by name, so a column missing from the table makes the
        /// DataRow indexer throw; ContainsColumn lets callers test first.
        /// </summary>
        public RowHandler(DataRow _row)
        {
            m_Row = _row;
        }


        #region Pubic Methods

        public bool ContainsColumn(String _columnName)
        {
            return m_Row.Table.Columns.Contains(_columnName);
        }

        /// <summary>
        /// Text that GuidHelper.IsValidGuidString rejects yields Guid.Empty instead of an error.
        /// Text it accepts but the Guid constructor cannot parse is written to the trace file and
        /// surfaces as GuidFormatException.
        /// </summary>
        public Guid GetStringAsGuid(String _columnName)
        {
            String _string = GetString(_columnName);

            if (GuidHelper.IsValidGuidString(_string))
            {
                try
                {
                    return new Guid(_string);
                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                    throw new GuidFormatException();
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Same path as GetStringAsGuid, except that rejected text yields null instead of
        /// Guid.Empty.
        /// </summary>
        public Guid? GetNullableStringAsGuid(String _columnName)
        {
            String _string = GetString(_columnName);

            if (GuidHelper.IsValidGuidString(_string))
            {
                try
                {
                    return new Guid(_string);
                }
                catch (Exception exception)
                {
                    TraceFileHelper.Exception(exception);
                    throw new GuidFormatException();
                }
            }

            return null;
        }

        
        /// <summary>
        /// Only "Y" or "y", after trimming, gives true. "N", "1", "yes" and DBNull (read as "") all
        /// give false.
        /// </summary>
        public Boolean GetCharAsBool(String _columnName)
        {
            if (GetString(_columnName).ToUpper() == "Y") return true;

            return false;
        }

        /// <summary>
        /// There is no DBNull check, so the column must hold a value: Convert.ToInt32 cannot
        /// convert DBNull and throws. Any nonzero value, for example -1 or 2, counts as true.
        /// </summary>
        public Boolean GetBoolean(String _columnName)
        {
            if (Convert.ToInt32(m_Row[_columnName]) == 0) return false;

            return true;
        }

        /// <summary>
        /// SpecifyKind only relabels the value: a stored 10:00 stays 10:00 with Kind Utc, and no
        /// time-zone conversion happens. DBNull returns DateTime.MinValue.
        /// </summary>
        public DateTime GetDate( String _columnName )
        {
			if (m_Row[_columnName] != System.DBNull.Value)
            {
				return DateTime.SpecifyKind(Convert.ToDateTime(m_Row[_columnName]), DateTimeKind.Utc);
            }

            return new DateTime();
        }

		public DateTime? GetNullableDate(String _columnName)
        {
			if (m_Row[_columnName] != System.DBNull.Value)
            {
				DateTime dt = Convert.ToDateTime(m_Row[_columnName]);
                
				return DateTime.SpecifyKind(dt, DateTimeKind.Utc);
            }

            return null;
        }

        /// <summary>
        /// Unlike GetString, this casts directly, so whitespace is kept and a column that does not
        /// hold a string throws InvalidCastException.
        /// </summary>
        public String GetMemo( String _columnName )
        {
            String _return = null;
            
            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = (String)m_Row[_columnName];
            }

            return _return;
        }

        /// <summary>
        /// Any value type is turned into text and trimmed, so "  abc " becomes "abc". DBNull
        /// becomes "".
        /// </summary>
        public String GetString( String _columnName )
        {
            String _return;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToString(m_Row[_columnName]).Trim();
            }
            else
            {
                _return = "";
            }

            return _return;
        }

        public Byte[] GetBinary ( String _columnName)
        {
            Byte[] _return;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = (byte[])m_Row[_columnName];
            }
            else
            {
                _return = null;
            }

            return _return;
        }

        /// <summary>
        /// Same conversion and trimming as GetString, but DBNull returns null, so callers can tell
        /// a missing value from blank text.
        /// </summary>
        public String GetNullableString (String _columnName)
        {
            String _return;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToString(m_Row[_columnName]).Trim();
            }
            else
            {
                _return = null;
            }

            return _return;
        }


        public Double? GetNullableDouble( String _columnName )
        {
            Double? _return;
            
            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToDouble(m_Row[_columnName]);
            }
            else
            {
                _return = null;
            }

            return _return;
        }

        public Int32? GetNullableInteger(String _columnName)
        {
            Int32? _return;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToInt32(m_Row[_columnName]);
            }
            else
            {
                _return = null;
            }

            return _return;
        }

        /// <summary>
        /// Convert.ToInt32 rounds fractional values to the nearest even number, so 2.5 gives 2 and
        /// 3.7 gives 4. Values outside the Int32 range throw OverflowException. DBNull returns 0.
        /// </summary>
        public Int32 GetInteger( String _columnName )
        {
            Int32 _return = 0;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToInt32(m_Row[_columnName]);
            }

            return _return;
        }

        public Int64 GetLong( String _columnName )
        {
            Int64 _return = 0;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToInt64(m_Row[_columnName]);
            }

            return _return;
        }

        /// <summary>
        /// A negative stored value cannot convert to UInt64 and throws OverflowException.
        /// </summary>
        public UInt64 GetUlong(String _columnName)
        {
            UInt64 _return = 0;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToUInt64(m_Row[_columnName]);
            }

            return _return;
        }

        /// <summary>
        /// Treats the column as a big-endian 8-byte counter. On little-endian machines the array
        /// taken from the row is reversed in place before conversion, so bytes 00 00 00 00 00 00 00
        /// 01 give 1. An array shorter than 8 bytes makes BitConverter throw.
        /// </summary>
        public Int64 GetTimestampAsLong( String _columnName )
        {
            Int64 _return = 0;

            if (m_Row[ _columnName ] != System.DBNull.Value)
            {
                Byte[] _bytes = (byte[])m_Row[_columnName];
                if (BitConverter.IsLittleEndian) Array.Reverse(_bytes);
                
                _return = BitConverter.ToInt64(_bytes, 0);
            }

            return _return;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// DBNull returns 0, so a stored zero cannot be told apart from a missing value;
        /// GetNullableDouble keeps the two apart.
        /// </summary>
        public Double GetDouble(String _columnName)
        {
            Double _return = 0;

            if (m_Row[_columnName] != System.DBNull.Value)
            {
                _return = Convert.ToDouble(m_Row[_columnName]);
            }

            return _return;
        }

        #endregion


        private readonly DataRow m_Row;
    }
}
