using System;
using NorreRex.Application;
using NorreRex.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.PositionProviders.EventArguments;

namespace NorreRex.PositionProviders
{
    /// <summary>
    /// Base class for position sources. Subclasses own starting, stopping and reporting fixes.
    /// </summary>
    public abstract class AbstractPositionProvider
    {
        public abstract string ProviderName { get; }

        /// <summary>
        /// Start collecting position data and reporting values
        /// </summary>
        public abstract void start();

        /// <summary>
        /// Stop collecting position data and reporting values
        /// </summary>
        public abstract void stop();

        /// <summary>
        /// The esimated ranking of this position provider
        /// </summary>
        public int ProviderRanking { get; protected set; }

        /// <summary>
        /// HasFix is the current state. HasHadFix stays true once any fix has arrived.
        /// </summary>
        public bool HasFix { get; protected set; }

        public bool isRunning { get; protected set; }

        public int RetryCount { get; protected set; }

        public bool HasHadFix { get; protected set; }

        public Position LastPosition { get; protected set; }

        /// <summary>
        /// Returns the last received position without waiting.
        /// </summary>
        public Position getPosition()
        {
            // A timeout of 0 asks for the last position without waiting.
            return getPosition(0);
        }


        /// <summary>
        /// Returns the last received position.
        /// </summary>
        /// <param name="timeout">Maximum number of seconds to wait for position.</param>
        public abstract Position getPosition(Int32 timeout);        
 
    }
}
