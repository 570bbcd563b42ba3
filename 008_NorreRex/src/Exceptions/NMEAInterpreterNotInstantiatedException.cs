/*
 * Signals use of an NMEA interpreter before it was instantiated, as an ApplicationException with
 * an optional message.
 */
using System;

namespace NorreRex.Exceptions
{
    public class NMEAInterpreterNotInstantiatedException : ApplicationException
    {
        public NMEAInterpreterNotInstantiatedException()
        {
        }

        public NMEAInterpreterNotInstantiatedException(string messaage)
            : base(messaage)
        {
        }
    }
}
