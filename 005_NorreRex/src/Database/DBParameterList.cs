using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using NorreRex.Helpers;

namespace NorreRex.Database
{
	/// <summary>
	///		Specialized Array list only accepts data parameters
	/// </summary>
	public class DBParameterList : ArrayList, IDisposable, ICloneable
	{
		/// <summary>
		///		Adds the specified _item.
		/// </summary>
		/// <param name="_item">The _item.</param>
		/// <returns>System.Int32.</returns>
		public override int Add(object _item) 
		{
            // This accepts only types related to IDataParameter. Anything else throws, and a null
            // _item throws from GetType.
            if (ReflectionHelper.IsRelated(_item.GetType(), ManagedType()))
				return base.Add(_item);
			else
				throw new Exception(string.Format("You cannot Add type {0} to this array list.  Expecting type {1}", typeof(object).FullName, ManagedType().FullName));
		}
        
		/// <summary>
		///		Constructor with parameters
		/// </summary>
		public DBParameterList()
		{
		}

		/// <summary>
		///		Constructor with parameters
		/// </summary>
		/// <param name="_parameterManager">The _parameter manager.</param>
		public DBParameterList(ParameterManager _parameterManager)
		{
			// Only this constructor enables the named Add helpers. With the parameterless
			// constructor they throw.
			m_ParameterManager = _parameterManager;
		}
		/// <summary>
		///		Type created in this list
		/// </summary>
		public Type ManagedType()
		{
			return typeof(IDataParameter);
		}

        /// <summary>
        /// Gets the generic list.
        /// </summary>
        /// <returns>List.</returns>
        public List<IDataParameter> GetGenericList()
        {
            // ToArray with the managed type yields an IDataParameter[], so the cast holds.
            // Add(object) allows nothing else into the list.
            return new List<IDataParameter>((IDataParameter[])ToArray(ManagedType()));
        }

		/// <summary>
		///		Adds the specified _parameter.
		/// </summary>
		/// <param name="_parameter">The _parameter.</param>
		/// <param name="_length">The _length.</param>
		/// <param name="_value">The _value.</param>
		/// <exception cref="System.Exception">Incorrect constructer called for this function</exception>
		public void Add(string _parameter, int _length, object _value)
		{
			if (m_ParameterManager != null)
			{
				// The length here is a truncation limit. Longer values are cut to _length
				// characters by GetStringParameter.
				base.Add(m_ParameterManager.GetStringParameter(_parameter, _length, _value));
			}
			else
			{
				throw new Exception("Incorrect constructer called for this function");
			}
		}

		/// <summary>
		///		Adds the null if zero.
		/// </summary>
		/// <param name="_parameter">The _parameter.</param>
		/// <param name="_dt">The _dt.</param>
		/// <param name="_value">The _value.</param>
		/// <exception cref="System.Exception">Incorrect constructer called for this function</exception>
		public void AddNullIfZero(string _parameter, DataType _dt, object _value)
		{
			if (m_ParameterManager!=null)
			{
				base.Add(m_ParameterManager.GetNullIfZeroParameter(_parameter, _dt, _value));
			}
			else
			{
				throw new Exception("Incorrect constructer called for this function");
			}
		}

		/// <summary>
		///		Adds the nullable string.
		/// </summary>
		/// <param name="_parameter">The _parameter.</param>
		/// <param name="_value">The _value.</param>
		public void AddNullableString(string _parameter, string _value)
		{
			if (_value == null)
			{
				// A null value becomes a DBNull string parameter with length 0.
				base.Add(m_ParameterManager.GetStringParameter(_parameter, 0, null));
			}
			else
			{
				// The limit is the value's own length, so nothing is truncated.
				base.Add(m_ParameterManager.GetStringParameter(_parameter, _value.Length, _value));
			}
		}


        /// <summary>
        /// Adds the nullable string.
        /// </summary>
        /// <param name="_parameter">The _parameter.</param>
        /// <param name="_length">The _length.</param>
        /// <param name="_value">The _value.</param>
        public void AddNullableString(string _parameter, int _length, string _value)
        {
            if (_value == null)
            {
                base.Add(m_ParameterManager.GetStringParameter(_parameter, 0, null));
            }
            else
            {
                base.Add(m_ParameterManager.GetStringParameter(_parameter, _length, _value));
            }
        }
       

		/// <summary>
		///		Adds the nullable binary.
		/// </summary>
		/// <param name="_parameter">The _parameter.</param>
		/// <param name="_value">The _value.</param>
		public void AddNullableBinary(string _parameter, byte[] _value)
		{
			if (_value == null)
			{
				base.Add(m_ParameterManager.GetBinaryParameter(_parameter, null));
			}
			else
			{
				base.Add(m_ParameterManager.GetBinaryParameter(_parameter, _value));
			}
		}


        /// <summary>
        /// Adds the nullable unique identifier.
        /// </summary>
        /// <param name="_parameter">The _parameter.</param>
        /// <param name="_guid">The _unique identifier.</param>
        public void AddNullableGuid(string _parameter, Guid _guid)
        {
            AddNullableGuid(_parameter, (Guid?) _guid);
        }

        /// <summary>
        /// Adds the nullable GUID.
        /// </summary>
        /// <param name="_parameter">The _parameter.</param>
        /// <param name="_guid">The _guid.</param>
        public void AddNullableGuid(string _parameter, Guid? _guid)
        {
            if (GuidHelper.IsNullOrEmpty(_guid))
            {
                // Both a null Guid and Guid.Empty are stored as DB null through the string path.
                AddNullableString(_parameter, null);
            }
            else
            {
                // The Guid is stored as text with a 50-character limit. A standard 36-character
                // Guid string fits without truncation.
                Add(_parameter, 50, _guid);
            }
        }

		/// <summary>
		///		Adds the specified _parameter.
		/// </summary>
		/// <param name="_parameter">The _parameter.</param>
		/// <param name="_dt">The _dt.</param>
		/// <param name="_value">The _value.</param>
		/// <exception cref="System.Exception">Incorrect constructer called for this function</exception>
		public void Add(string _parameter, DataType _dt, object _value)
		{
			if (m_ParameterManager != null)
			{
				base.Add(m_ParameterManager.GetParameter(_parameter, _dt, _value));
			}
			else
			{
				ThrowIncorrectConstructor();
			}
		}

		/// <summary>
		///		Adds the specified _parameter; text types are cut to _length characters.
		/// </summary>
		/// <param name="_parameter">The _parameter.</param>
		/// <param name="_dt">The _dt.</param>
		/// <param name="_length">The _length.</param>
		/// <param name="_value">The _value.</param>
		public void Add(string _parameter, DataType _dt, int _length, object _value)
		{
			if (_dt == DataType.chString || _dt == DataType.chMemo)
			{
				Add(_parameter, _length, _value);
			}
			else
			{
				Add(_parameter, _dt, _value);
			}
		}

		/// <summary>
		///		Releases the parameter manager of this instance.
		/// </summary>
		public void Dispose()
		{
			// Items already added stay in the list. Only the helper Adds stop working after this.
			m_ParameterManager = null;
		}

		/// <summary>
		///		Adds the boolean as string.
		/// </summary>
		/// <param name="_parameter">The _parameter.</param>
		/// <param name="_value">if set to <c>true</c> [_value].</param>
		/// <exception cref="System.Exception">Incorrect constructer called for this function</exception>
		public void AddBooleanAsString(string _parameter, bool _value)
		{
			if (m_ParameterManager != null)
			{
				if (_value)
				{
					// Booleans added here are stored as "Y" or "N" text. GetParameter with
					// chBoolean stores 1 or 0 instead.
					base.Add(m_ParameterManager.GetParameter(_parameter, DataType.chString, "Y"));
				}
				else
				{
					base.Add(m_ParameterManager.GetParameter(_parameter, DataType.chString, "N"));
				}
			}
			else
			{
				ThrowIncorrectConstructor();
			}
		}


		/// <summary>
		///		Throws the incorrect constructor.
		/// </summary>
		private void ThrowIncorrectConstructor()
		{
			throw new Exception("Incorrect constructer called for this function");
		}

		/// <summary>   The shared data layer parameter manager. </summary>
		private ParameterManager m_ParameterManager;
	}
}
