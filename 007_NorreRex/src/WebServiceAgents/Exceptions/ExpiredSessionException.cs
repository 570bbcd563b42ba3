using System;

namespace NorreRex.WebServiceAgents.Exceptions
{
    /// <summary>
    /// This is thrown when an expired session is sent to the web service.
    /// </summary>
    public class ExpiredSessionException : ApplicationException
    {
        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the ExpiredSessionException class.
        /// </summary>
        public ExpiredSessionException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ExpiredSessionException class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ExpiredSessionException(string message) : base(message)
        {
        }
        
        #endregion Constructors
    }
}
