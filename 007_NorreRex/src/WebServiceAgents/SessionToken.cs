using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace NorreRex.WebServiceAgents
{
    /// <summary>
    /// This is the SoapHeader class that is sent with the biome services.
    /// The SessionGuid is the <see cref = "System.Guid" /> that is sent back
    /// as a result of the login web service call. 
    /// </summary>
    [XmlRoot(Namespace="http://vendor.example/")]
    public class SessionToken: SoapHeader
    {
        #region Constructors (2)

        /// <summary>
        /// parameterless constructor, required by Serialization
        /// </summary>
        public SessionToken()
        {
        }

        /// <summary>
        /// construct a usable Session token
        /// </summary>
        /// <param name="sessionGuid">the session guid</param>
        /// <param name="deviceID">the device's ID</param>
        public SessionToken(Guid sessionGuid, String deviceID)
        {
            // This is the session guid returned by the login call, and it is sent as a SOAP header
            // with later service calls together with the device ID.
            SessionGuid = sessionGuid;
            DeviceID = deviceID;
        }

        #endregion Constructors

        #region Properties (2)

        /// <summary>
        /// the device's ID
        /// </summary>
        public String DeviceID { get; set; }

        /// <summary>
        /// get the session guid
        /// </summary>
        public Guid SessionGuid { get; set; }

        #endregion Properties
    }
}
