using System;

namespace NorreRex.Exceptions
{
	/// <summary>
	/// Raised when a version that already exists is created again.
	/// </summary>
	public class VersionExistsException : ApplicationException
	{

		/// <summary>
		/// Default constructor.
		/// </summary>
		public VersionExistsException()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">
		/// Message for exception.
		/// </param>
		public VersionExistsException(string message)
			: base(message)
		{

		}

	}

}
