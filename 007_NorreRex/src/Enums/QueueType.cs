using System.Collections.Generic;

namespace NorreRex.Enums
{
    ///<summary>
    /// Provides the Queue types which are supported, and used to identify various tasks which are
    /// performed by NorreRex.QueueController
    /// </summary>
    public enum QueueType
    {
        /// <summary>
        /// Each queue is followed directly by its dead-letter queue, so the dead-letter value is
        /// the queue's own value plus one. PersistDataQueue is 0 and its dead-letter queue is 1.
        /// </summary>
        PersistDataQueue,
        PersistDataDeadLetterQueue,
        PersistMediaQueue,
        PersistMediaDeadLetterQueue,
        FileRequestQueue,
        FileRequestDeadLeatterQueue,
        SessionQueue,
        SessionDeadLetterQueue,
        PluginPersistDataQueue,
        PluginPersistDataDeadLetterQueue,
        PluginPersistMediaQueue,
        PluginPersistMediaDeadLetterQueue,
        PluginFileRequestQueue,
        PluginFileRequestDeadLeatterQueue,
        PluginSessionQueue,
        PluginSessionDeadLetterQueue,
        InstantiationDataQueue,
        InstantiationDataDeadLetterQueue
    }
}
