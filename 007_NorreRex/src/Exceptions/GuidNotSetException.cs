using System;

namespace NorreRex.Exceptions
{
    /// <summary>
    /// The guid is either null or has not been set.
    /// </summary>
    public class GuidNotSetException : ApplicationException
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public GuidNotSetException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// Message for exception.
        /// </param>
        public GuidNotSetException(string message)
            : base(message)
        {

        }
    }
}
