namespace NorreRex.WebServiceAgents.Enums
{
    /// <summary>
    /// Enumerates the different statuses a session can be in on the server.
    /// </summary>
    [System.Serializable]
    public enum SessionValidityResult
    {
        /// <summary>
        /// The session is valid.
        /// </summary>
        Valid,
        /// <summary>
        /// The session is in some way invalid.  Please see reason.
        /// </summary>
        Invalid,
        /// <summary>
        /// The session is invalid due to it being expired and the user may not be actually whom the user says they are.
        /// </summary>
        Expired
    }
}
