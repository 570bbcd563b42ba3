using System;

namespace NorreRex.Exceptions
{
	/// <summary>
	/// Raised when an image that already exists is added again.
	/// </summary>
	public class ImageExistsException : ApplicationException
	{

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ImageExistsException()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">
		/// Message for exception.
		/// </param>
		public ImageExistsException(string message)
			: base(message)
		{

		}

	}

}
