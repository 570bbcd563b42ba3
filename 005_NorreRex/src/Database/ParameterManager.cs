using System;
using System.Data;

using NorreRex.Helpers;

namespace NorreRex.Database
{
	/// <summary>
	///		Generic class used to create parameters for a specific database.
	/// </summary>
	public class ParameterManager
	{
		private readonly AbstractConnectionManager m_ConnectionManager;

		/// <summary>
		///		Gets the y n.
		/// </summary>
		/// <param name="_yesNo">if set to <c>true</c> [_yes no].</param>
		/// <returns>System.String.</returns>
		public string GetYn(bool _yesNo)
		{
			if (_yesNo)
				return "Y";
			else
				return "N";
		}

		/// <summary>
		///		Constructor with parameters
		/// </summary>
		/// <param name="_connectionManager">Connection manager to use</param>
		public ParameterManager(AbstractConnectionManager _connectionManager)
		{
			m_ConnectionManager = _connectionManager;
		}

		/// <summary>
		///		Get parameter array
		/// </summary>
		/// <param name="_count">Expected count of array</param>
		/// <returns>Array of IDataParameters</returns>
		public IDataParameter[] GetParameterArray(int _count)
		{
			IDataParameter[] parameters = m_ConnectionManager.GetParameterArray(_count);
			return parameters;
		}


		/// <summary>
		///		Name of the string parameter
		/// </summary>
		/// <param name="_name">Name of parameter to create</param>
		/// <param name="_maxLength">Maximum Length of the string parameter (will cut off at this length if to long)</param>
		/// <param name="_value">String value to put into parameter</param>
		/// <returns>A instance of a IDataParamter</returns>
		public IDataParameter GetStringParameter(string _name, int _maxLength, object _value)
		{
			string str = null;
			if (_value != null)
			{
				str = Convert.ToString(_value);
				// Values longer than _maxLength are truncated. For example, "abcdef" with a limit
				// of 3 becomes "abc". A negative limit makes Substring throw.
				if (str.Length <= _maxLength)
				{
					str = Convert.ToString(_value);
				}
				else
				{
					str = Convert.ToString(_value).Substring(0, _maxLength);
				}
			}

			// A null value stays null here, and GetParameter turns it into DBNull.
			return GetParameter(_name, DataType.chString, str);
		}

		/// <summary>
		///		Name of the binary parameter
		/// </summary>
		/// <param name="_name">Name of parameter to create</param>
		/// <param name="_value">Binary value to put into parameter</param>
		/// <returns>A instance of a IDataParamter</returns>
		public IDataParameter GetBinaryParameter(string _name, byte[] _value)
		{
			return GetParameter(_name, DataType.chBinary, _value);
		}

		/// <summary>
		///		Name of the parameter
		/// </summary>
		/// <param name="_name">Name of parameter to create</param>
		/// <param name="_type">Type of data</param>
		/// <param name="_obj">Value of data</param>
		/// <returns>A instance of a IDataParamter</returns>
		public IDataParameter GetParameter(string _name, DataType _type, object _obj)
		{
			// The provider builds the parameter for the type. The switch below only sets its
			// value.
			var param = (IDbDataParameter)m_ConnectionManager.GetParameter(_name, _type);

			switch (_type)
			{
				case DataType.chBinary:
					if (_obj != null)
					{
						param.Value = _obj;
					}
					else
					{
						param.Value = DBNull.Value;
					}
					break;

				case DataType.chBoolean:
					// A null _obj or a non-bool _obj throws on the unbox. True is stored as 1 and
					// false as 0.
					if ((bool)_obj)
					{
						param.Value = 1;
					}
					else
					{
						param.Value = 0;
					}

					break;

				case DataType.chDate:
				case DataType.chDateTime:
					if (_obj != null)
					{
						if (_obj.GetType() == typeof(string))
						{
							// An empty string means no date. Any other string is parsed by
							// Convert.ToDateTime, which throws FormatException if the text is not
							// a date.
							if ((string)_obj == "")
							{
								param.Value = DBNull.Value;
							}
							else
							{
								param.Value = Convert.ToDateTime(_obj);
							}
						}
						else
						{
							// A non-string, non-DateTime value throws InvalidCastException here.
							var aux = (DateTime)_obj;

							// The default DateTime, 0001-01-01 at midnight, is treated as "no
							// date" and stored as DBNull.
							if (aux == new DateTime().Date)
							{
								param.Value = DBNull.Value;
							}
							else
							{
								param.Value = _obj;
							}
						}
					}
					else
					{
						param.Value = DBNull.Value;
					}

					break;
				case DataType.chString:
				case DataType.chMemo:
					if (_obj == null)
					{
						param.Value = DBNull.Value;
					}
					else
					{
						param.Value = _obj;
					}

					break;
				case DataType.chULong:
					if (_obj == null)
					{
						param.Value = DBNull.Value;
					}
					else
					{
						param.Value = _obj;
					}
					break;

				default:
					if (_obj != null)
					{
						param.Value = _obj;
					}
					else
					{
						param.Value = DBNull.Value;
					}
					break;
			}

			return param;
		}

		/// <summary>
		///		Given a name and type a parameter will be create.  The following is exception
		///		for the methodologie above.  If _obj is 0 then the parameter will become a
		///		DBNull value.
		/// </summary>
		/// <param name="_name">Name of parameter to create</param>
		/// <param name="_type">DataType of parameter</param>
		/// <param name="_obj">Value to set for parameter</param>
		/// <returns>A instance of a IDataParamter</returns>
		public IDataParameter GetNullIfZeroParameter(string _name, DataType _type, object _obj)
		{
			if (_obj != null)
			{
				double val;
				// Anything whose text parses as numeric zero, for example 0, "0" or 0.0, becomes
				// DBNull. Non-numeric values pass through unchanged.
				if (NumericHelper.Double_TryParse(Convert.ToString(_obj), out val))
				{
					if (val == 0)
					{
						// DBNull.Value is not null, so GetParameter stores it directly as the
						// value.
						return GetParameter(_name, _type, DBNull.Value);
					}
					else
					{
						return GetParameter(_name, _type, _obj);
					}
				}
				else
				{
					return GetParameter(_name, _type, _obj);
				}
			}
			else
			{
				return GetParameter(_name, _type, DBNull.Value);
			}
		}
	}
}
