/*
 * Event data that carries the ValidationInfo produced when a login finishes. Its constructor is
 * public, so any assembly can raise it.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class LoginCompleteEventArgs : EventArgs
    {
        public LoginCompleteEventArgs(ValidationInfo _validationInfo)
        {
            ValidationInfo = _validationInfo;
        }

        public ValidationInfo ValidationInfo { get; private set; }
    }
}
