using System;

namespace NorreRex.Exceptions
{
    /// <summary>
    /// Raised when values cannot be mapped between two representations.
    /// </summary>
    public class MappingException : ApplicationException
    {

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MappingException()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">
        /// Message for exception.
        /// </param>
        public MappingException(string message)
            : base(message)
        {

        }

    }

}
