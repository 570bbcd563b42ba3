/*
 * Serializable holder for a display name and a client name, exposed as public fields.
 */
using System;

namespace NorreRex.Objects
{
    [Serializable]
    public class LoginDemoObject
    {
        public String DisplayName;
        public String ClientName;

        public LoginDemoObject()
        {

        }
    }
}
