/*
 * Holds a list type's guid, its Bon identifier and its list values keyed by guid, and writes them
 * to and reads them from a QueuedObject under fixed key names.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    public class ListTypeExport : IQueueSerializable
    {
        public Guid Guid { get; set; }
        public String BonIdentifier { get; set; }
        public Dictionary<Guid, ListValue> ListValues { get; set; }

        public ListTypeExport()
        {
            this.ListValues = new Dictionary<Guid, ListValue>();
        }

        /// <summary>
        /// Copies only the guid and the Bon identifier; the dictionary starts empty and must be
        /// filled by the caller.
        /// </summary>
        public ListTypeExport( ListType _lt )
        {
            this.Guid = _lt.Guid;
            this.BonIdentifier = _lt.BonIdentifier;
            this.ListValues = new Dictionary<Guid, ListValue>();
        }

        // IQueueSerializable
        public QueuedObject GetQueuedObject()
        {
            QueuedObject qo = new QueuedObject();

            qo.SetTypeName( this.GetType() );

            qo.Add( "Guid", this.Guid );
            qo.Add( "BonIdentifier", this.BonIdentifier );

            qo.AddDictionary<Guid, ListValue>( "ListValues", this.ListValues );

            return qo;
        }

        /// <summary>
        /// Key names must match those written in GetQueuedObject. ListValues is replaced by
        /// whatever the queued object returns for its key.
        /// </summary>
        public void LoadFromQueuedObject( QueuedObject _qo )
        {
            this.Guid = _qo.GetGuid( "Guid" );
            this.BonIdentifier = _qo.GetString( "BonIdentifier" );
            this.ListValues = _qo.GetDictionary<Guid, ListValue>( "ListValues" );
        }
    }
}
