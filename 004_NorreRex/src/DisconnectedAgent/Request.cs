using System;
using NorreRex.Objects;

namespace NorreRex.DisconnectedAgent
{
    /// <summary>
    /// One queued call: the AppCommAgent method to run, its arguments and how the queue treats it
    /// offline. RequestQueueDAO stores it as one row of the Request or ImageRequest table.
    /// </summary>
    public class Request : AbstractObject
    {
        public Request()
        {
            // New rows enter the queue undispatched; the queue only hands out Undispatched rows.
            DispatchState = "Undispatched";
            Behavior = new OfflineBehavior();
        }

        public OfflineBehavior Behavior { get; set; }

        /// <summary>
        /// The arguments of MethodName, by position.
        /// </summary>
        public object[] CallParameters { get; set; }

        /// <summary>
        /// Undispatched, Dispatched, Complete or Failed.
        /// </summary>
        public string DispatchState { get; set; }

        public string Endpoint { get; set; }

        public string MethodName { get; set; }

        public Guid ObjectGuid { get; set; }

        public Type OnlineProxyType { get; set; }

        /// <summary>
        /// The queue table the row came from; null for a request not read from a table yet.
        /// </summary>
        public string TableName { get; set; }
    }
}
