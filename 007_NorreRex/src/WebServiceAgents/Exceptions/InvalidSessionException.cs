using System;

namespace NorreRex.WebServiceAgents.Exceptions
{
    /// <summary>
    /// This is thrown when there is an invalid session guid passed 
    /// to a web service.
    /// </summary>
    public class InvalidSessionException : ApplicationException
    {
        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the InvalidSessionException class.
        /// </summary>
        public InvalidSessionException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the InvalidSessionException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidSessionException(string message) : base(message)
        {
        }
        
        #endregion Constructors
    }
}
