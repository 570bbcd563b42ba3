/*
 * Carries a login result and does not derive from System.EventArgs.
 */
using NorreRex.Enums;

namespace NorreRex.Reporting.Controllers.EventArgs
{
    public class LoginCompleteEventArgs
    {
        public LoginResult LoginResult;

        public LoginCompleteEventArgs()
        {
        }
    }
}
