using System;

namespace NorreRex.Exceptions
{
    /// <summary>
    /// The Guid used is not in a valid format.
    /// </summary>
    public class GuidFormatException : ApplicationException
    {

        /// <summary>
        /// Default constructor.
        /// </summary>
        public GuidFormatException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// Message for exception.
        /// </param>
        public GuidFormatException(string message)
            : base(message)
        {

        }

    }

}
