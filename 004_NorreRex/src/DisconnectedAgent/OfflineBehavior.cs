using System;
using NorreRex.Communication.Enums;

namespace NorreRex.DisconnectedAgent
{
    /// <summary>
    /// How a queued request behaves: the callbacks for its result and its failure, when it
    /// expires and how often it may be retried.
    /// </summary>
    public class OfflineBehavior
    {
        public OfflineBehavior()
        {
            QueuedDate = DateTime.UtcNow;
        }

        public CommandCallback ReturnCallback { get; set; }

        public CommandCallback ExceptionCallback { get; set; }

        /// <summary>
        /// UTC time after which the request is no longer sent; null never expires.
        /// </summary>
        public DateTime? Expiration { get; set; }

        public uint MaxRetries { get; set; }

        public ushort Stamps { get; set; }

        public string Tag { get; set; }

        public DateTime QueuedDate { get; set; }

        public string MessageId { get; set; }

        public DataAgentType DataAgentType { get; set; }
    }
}
