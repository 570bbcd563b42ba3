/*
 * Holds a snapshot of caching progress: state, start and finish times, data size and position, and
 * process count and position. Only CachingState and UserPermission are publicly settable; the
 * progress fields are set within the assembly.
 */
using System;
using NorreRex.Local.Enums;

namespace NorreRex.Local.Objects
{
    public class CachingStatus
    {
        public CachingStatus()
        {
        }

        /// <summary>
        /// Copies state, times and counters from _oldStatus; UserPermission is left at its default,
        /// and a null _oldStatus gives a blank status.
        /// </summary>
        public CachingStatus(CachingStatus _oldStatus)
        {
            if (_oldStatus != null)
            {
                CachingState = _oldStatus.CachingState;
                WorkStarted = _oldStatus.WorkStarted;
                WorkCompleted = _oldStatus.WorkCompleted;
                DataSize = _oldStatus.DataSize;
                DataPosition = _oldStatus.DataPosition;
                ProcessCount = _oldStatus.ProcessCount;
                ProcessPosition = _oldStatus.ProcessPosition;
            }
        }

        public CachingState CachingState { get; set; }

        public DateTime WorkStarted
        { get; internal set; }
        public DateTime WorkCompleted
        { get; internal set; }

        public long DataSize
        { get; internal set; }
        public long DataPosition
        { get; internal set; }

        public long ProcessCount
        { get; internal set; }
        public long ProcessPosition
        { get; internal set; }

        public CachingUserPermission UserPermission
        { get; set; }

    }
}
