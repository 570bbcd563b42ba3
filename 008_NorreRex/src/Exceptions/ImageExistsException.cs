/*
 * Signals that an image already exists, as an ApplicationException built with or without a
 * message.
 */
using System;

namespace NorreRex.Exceptions
{
    public class ImageExistsException : ApplicationException
    {
        public ImageExistsException()
        {
        }

        public ImageExistsException(String message)
            : base(message)
        {
        }
    }
}
