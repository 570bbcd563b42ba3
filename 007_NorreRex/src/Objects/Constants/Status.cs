namespace NorreRex.Objects.Constants
{
    /// <summary>
    /// Enumerates statuses available for objects that support it.
    /// </summary>
    public enum Status
    {//NOTE: new values need to be added to the end of this because of the enum to string system calls
        /// <summary>
        /// This inspection has just been started.
        /// </summary>
        Started,
        /// <summary>
        /// This inspection or asset has not been completed.
        /// </summary>
        Incomplete,
        /// <summary>
        /// This inspection or asset has been completed.
        /// </summary>
        Complete,
        /// <summary>
        /// This inspection or asset has been discarded.
        /// </summary>
        Discarded,
        /// <summary>
        /// This inspection has been put on hold.
        /// </summary>
        OnHold,
        /// <summary>
        /// This asset has some edits in it that have errors.
        /// </summary>
        Errors,
        /// <summary>
        /// Asset Only as of 6.1.4.289: this is a ghost asset to mark that a shadow type asset has been created for it already on device.
        /// </summary>
        /// @since 6.1.4.289
        NotStarted,
        /// <summary>
        /// Asset Only as of 6.2.4.313: This is a ghost asset to mark that this asset is considered dead and should only be accessed by a search/sync methods.
        /// </summary>
        Dead,
        Queued,
        Ready,
        InProgress,
        Failed,
        Error,
        Assigned,
        NoResponseRecorded,
        ResponseRecorded,
        OperatorCancelled,
        InProcess,
        StartedProcess,
    }
}
