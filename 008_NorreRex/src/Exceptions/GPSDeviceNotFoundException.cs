/*
 * Signals that no GPS device was found, as an ApplicationException; the one-argument constructor
 * passes its message on.
 */
using System;

namespace NorreRex.Exceptions
{
    public class GPSDeviceNotFoundException : ApplicationException
    {
        public GPSDeviceNotFoundException()
        {
        }

        public GPSDeviceNotFoundException(string messaage)
            : base(messaage)
        {
        }
    }
}
