/*
 * Describes a login client, with its name, server URL, demo flag, identifier and the system users
 * that can log in to it.
 */
using System;
using System.Collections.Generic;
using NorreRex.Controllers;
using NorreRex.Managers;
using NorreRex.Objects;

namespace NorreRex.Local.Objects
{
    public class LoginClient : AbstractObject
    {
        /// <summary>
        /// The user list starts empty rather than null, so callers can add users straight away.
        /// </summary>
        public LoginClient()
        {
            LoginSystemUsers = new List<LoginSystemUser>();
        }

        public String Name { get; set; }
        public List<LoginSystemUser> LoginSystemUsers { get; set; }
        public Boolean Latest { get; set; }
        public string ServerURL { get; set; }
        public bool IsDemo { get; set; }
        public string ChandelierIdentifier { get; set; }

    }
}
