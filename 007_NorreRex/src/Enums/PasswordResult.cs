namespace NorreRex.Enums
{
    /// <summary>
    /// Success is zero, so a default value reads as Success, and a failure must be set explicitly.
    /// Only PasswordIncorrect (3) points at the entered password, while ConnectionError (2) leaves
    /// it untested.
    /// </summary>
    public enum PasswordResult
    {
        /// <summary>
        /// This indicates that the password was successfully validated
        /// </summary>
        Success = 0,

        /// <summary>
        /// This indicates that the password was not validated, but it is not directly due to the password being invalid. This typically is from
        /// some problem with the application version or some other problem that didn't recognize oneself as "having bubbled up to the user..."
        /// </summary>
        Failure = 1,

        /// <summary>
        /// This indicates that the password was not validated due to some problem with being able to talk to the remote application server
        /// </summary>
        ConnectionError = 2,

        /// <summary>
        /// This indicates that the password the user entered is incorrect
        /// </summary>
        PasswordIncorrect = 3,

        /// <summary>
        /// This indicates that the application that was attempted to validate with was the wrong version
        /// </summary>
        BadVersion = 4,

        /// <summary>
        /// This indicates that the server didn't get a chance to validate password because it wasn't valid as the first place
        /// </summary>
        PasswordValidationFailed = 5,

        /// <summary>
        /// The server changed the password.
        /// </summary>
        PasswordChangedToServer = 6,

        /// <summary>
        /// The new password may be set (it meets the password constraint).
        /// </summary>
        Allow = 7,

        /// <summary>
        /// The new password does not meet the password constraint.
        /// </summary>
        PasswordFailsMinRequirements = 8,

        /// <summary>
        /// The new password is empty or the same as the current one.
        /// </summary>
        InvalidPassword = 9,
    }
}
