using System;

namespace NorreRex.Exceptions
{
	/// <summary>
	/// An action is not allowed for this object.
	/// </summary>
	public class DoActionNotSupportedException : ApplicationException
	{

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DoActionNotSupportedException()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">
		/// Message for exception.
		/// </param>
		public DoActionNotSupportedException(string message)
			: base(message)
		{

		}

	}

}
