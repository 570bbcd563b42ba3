/*
 * Archives a document group tree through the persistence queue. persist converts the group to a
 * QueuedObject, sends it to PersistToArchive, then handles each child group and child document
 * type under the same lock.
 */
using System.Threading;
using NorreRex.DisconnectedAgent;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.EventArguments;
using NorreRex.Managers;

namespace NorreRex.Helpers
{
    public static partial class PersistanceHelper
    {
        private static readonly object mLockObject = new object();

        #region Public Methods
        internal static void persist(BiomeDisconnectedAgent _agent, IDocumentTypeGroup _documentGroup)
        {
            try
            {
                // Monitor is re-entrant, so the recursive calls on this thread enter again without
                // blocking. Other threads wait until the whole tree has been archived.
                Monitor.Enter(mLockObject);

                QueuedObject queuedObject = _documentGroup.GetQueuedObject();
                PersistanceQueueManager.Instance.PersistToArchive(queuedObject);

                foreach (IDocumentTypeGroup childGroup in _documentGroup.ChildDocumentGroups.Values)
                {
                    persist(_agent, childGroup);
                }

                foreach (IDocumentType childType in _documentGroup.ChildDocumentTypes.Values)
                {
                    persist(_agent, childType);
                }
            }
            finally
            {
                Monitor.Exit(mLockObject);
            }
        }

        #endregion //Public Methods
    }
}
