using System;

namespace NorreRex.Exceptions
{
	/// <summary>
	/// Raised when an update to an object is not allowed.
	/// </summary>
	public class UpdateNotPermittedException : ApplicationException
	{

		/// <summary>
		/// Default constructor.
		/// </summary>
		public UpdateNotPermittedException()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">
		/// Message for exception.
		/// </param>
		public UpdateNotPermittedException(string message)
			: base(message)
		{

		}

	}

}
