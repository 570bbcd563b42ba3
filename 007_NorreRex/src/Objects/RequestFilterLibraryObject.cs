/*
 * Wraps a guid-to-row-version lookup and carries it through a QueuedObject under the key
 * "RowVersionLookup".
 */
using System;
using System.Collections.Generic;

using NorreRex.Objects;
using NorreRex.Interfaces;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
	[Serializable]
	public class RequestFilterLibraryObject : IQueueSerializable
	{
        private Dictionary<Guid, UInt64> m_rowVersionLookup;

        /// <summary>
        /// The dictionary is created lazily, so the getter never returns null. Setting null only
        /// makes the next read create an empty dictionary, which is also what GetQueuedObject then
        /// writes.
        /// </summary>
        public Dictionary<Guid, UInt64> RowVersionLookup
        {
            get
            {
                if( m_rowVersionLookup == null )
                {
                    m_rowVersionLookup = new Dictionary<Guid, UInt64>();
                }

                return m_rowVersionLookup;
            }
            set
            {
                 m_rowVersionLookup = value;
            }
        }

		public QueuedObject GetQueuedObject()
		{
			QueuedObject qo = new QueuedObject();
			
			qo.SetTypeName( this.GetType() );

            qo.AddDictionary<Guid, UInt64>( "RowVersionLookup", RowVersionLookup );

			return qo;
		}

		public void LoadFromQueuedObject( QueuedObject _queuedObject )
		{
            // The value passes through the setter, so a null returned by the queued object becomes
            // an empty dictionary on the next read.
            this.RowVersionLookup = _queuedObject.GetDictionary<Guid, UInt64>( "RowVersionLookup" );
		}
	}
}
