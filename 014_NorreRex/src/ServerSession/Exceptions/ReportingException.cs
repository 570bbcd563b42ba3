using System;

namespace NorreRex.ServerSession.Exceptions
{
    /// <summary>
    /// This exception is thrown when there was something wrong saving the report.
    /// </summary>
    
    public class ReportingException : Exception
    {
        /// <summary>
        /// Constructs a new exception.
        /// </summary>
        
        public ReportingException(string message, Exception innerException) : base(message, innerException) { }
    }
}
