using System;

namespace NorreRex.Exceptions
{
	/// <summary>
	/// Thrown when a message is updated before it's previous versions
	/// have been processed.
	/// </summary>
	public class MessageOutOfOrderException : ApplicationException
	{
		/// <summary>
		/// Default constructor.
		/// </summary>
		public MessageOutOfOrderException()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">
		/// Message for exception.
		/// </param>
		public MessageOutOfOrderException(string message)
			: base(message)
		{

		}
	}
}
