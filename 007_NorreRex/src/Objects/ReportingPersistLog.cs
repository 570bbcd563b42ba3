/*
 * Records one reporting persist attempt for another object, with outcome flags and a retry count,
 * and round-trips it through a QueuedObject on top of the base AbstractObject fields.
 */
using System;
using NorreRex.Interfaces;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
	[Serializable]
	public class ReportingPersistLog : AbstractObject
	{

		public Guid AbstractObjectGuid { get; set; }

		public BiomeObjectTypeID TypeID { get; set; }

		public DateTime CreatedDateTime { get; set; }

		public Boolean Skipped { get; set; }

		public Boolean Processed { get; set; }

		public Boolean Errored { get; set; }

		public Int32 Retries { get; set; }

		public override QueuedObject GetQueuedObject()
		{
			// The base fields are written first. The type name is then set to this concrete type,
			// so the queued object carries the derived type instead of whatever the base set.
			QueuedObject qo = base.GetQueuedObject();
			
			qo.SetTypeName( GetType() );
			
			qo.Add( "AbstractObjectGuid", this.AbstractObjectGuid );
			qo.Add( "TypeID", this.TypeID );
			qo.Add( "CreatedDateTime", this.CreatedDateTime );
			qo.Add( "Skipped", this.Skipped );
			qo.Add( "Processed", this.Processed );
			qo.Add( "Errored", this.Errored );
			qo.Add( "Retries", this.Retries );

			return qo;
		}

		public override void LoadFromQueuedObject( QueuedObject _queuedObject )
		{
			// A null queued object leaves every field unchanged, including the base ones. The key
			// names must match those used in GetQueuedObject.
			if( _queuedObject != null)
			{
				base.LoadFromQueuedObject( _queuedObject );

				this.AbstractObjectGuid = _queuedObject.GetGuid( "AbstractObjectGuid" );
				this.TypeID = _queuedObject.GetEnum<BiomeObjectTypeID>( "TypeID" );
				this.CreatedDateTime = _queuedObject.GetDate( "CreatedDateTime" );
				this.Skipped = _queuedObject.GetBool( "Skipped" );
				this.Processed = _queuedObject.GetBool( "Processed" );
				this.Errored = _queuedObject.GetBool( "Errored" );
				this.Retries = _queuedObject.GetInt( "Retries" );
			}
		}
	}
}
