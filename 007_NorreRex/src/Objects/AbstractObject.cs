/*
 * Root of the queue-serializable object model. Each new instance gets a fresh Guid, is active, has
 * queue priority 10 and version "2.0". It converts the shared fields to and from a QueuedObject
 * key/value bag. Subclasses override GetQueuedObject and LoadFromQueuedObject and call the base
 * first, so these common keys are handled before their own. On load, a stored "QOVersion" other
 * than "2.0" is stepped forward one version at a time through the MigrateOneVersion hooks, which
 * do nothing here and are meant to be overridden.
 */
using System;
using System.Globalization;
using System.Text;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    public abstract class AbstractObject :
        NorreRex.Interfaces.IBiomeObject,
        NorreRex.Interfaces.IQueueSerializable,
        IActive, IIntegratable
    {
        /// <summary>
        /// Compared as an exact string: both migration loops stop only when the version text equals
        /// "2.0", and every serialized object is stamped with it.
        /// </summary>
        public const string CURRENT_OBJECT_VERSION = "2.0";
        /// <summary>
        /// Version assumed for a QueuedObject that has no "QOVersion" key.
        /// </summary>
        public const string UNVERSIONED_OBJECT = "1.0";

        protected AbstractObject()
        {            
            // Each new instance gets its own Guid; LoadFromQueuedObject replaces it whenever the
            // data has a "Guid" key, so a reloaded object keeps its stored identity.
            Guid = Guid.NewGuid();
            Active = true;
            // Default priority 10 stays in effect when loaded data has no "QueuePriority" key.
            QueuePriority = 10;
            QOVersion = CURRENT_OBJECT_VERSION;
        }

        #region IBiomeObject Members

        public string QOVersion { get; set; }

        /// <summary>
        /// The primary key of the object.  If it is a newly
        /// created object, this should be set to -1
        /// </summary>
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// True if this object is flagged as active. False otherwise.
        /// </summary>
        public bool Active
        {
            get;
            set;
        }

        /// <summary>
        /// The unique system identifier for this object.
        /// </summary>
        public Guid Guid
        {
            get;
            set;
        }

        /// <summary>
        /// The row version used in offline data association.
        /// </summary>
        public UInt64 RowVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Cache Identifier - Used for Cache Refresh
        /// Time.
        /// </summary>
        public Guid LastCacheIdentifier
        {
            get;
            set;
        }

        #endregion

        #region IQueueSerializable Members
        public virtual QueuedObject GetQueuedObject()
        {
            // A partially loaded heavy object is refused with an exception before any QueuedObject
            // is built.
            if(this is NorreRex.Interfaces.IHeavyQueuedSerializable)
            {
                NorreRex.Interfaces.IHeavyQueuedSerializable hqso = (NorreRex.Interfaces.IHeavyQueuedSerializable)this;
                if(hqso.IsPartialyLoaded == true)
                {
                    throw new Exception("Attempting to serialize an IHeavyQueuedSerializable that was only partially loaded.");
                }
            }

            QueuedObject queuedObject = new QueuedObject();

            // Add abstract properties here.
            queuedObject.Add("Active", this.Active);
            queuedObject.Add("Guid", this.Guid);
            queuedObject.Add("RowVersion", this.RowVersion);
            queuedObject.Add("IntegrationInfo", this.IntegrationInfo);
            queuedObject.Add("LastCacheIdentifier", this.LastCacheIdentifier);
            queuedObject.Add("QueuePriority", this.QueuePriority);
            // The constant is written, not the QOVersion property, so an object loaded from "1.0"
            // data is written back stamped "2.0".
            queuedObject.Add("QOVersion", CURRENT_OBJECT_VERSION);
            queuedObject.Add("FromLibrary", this.FromLibrary);
                        
            return queuedObject;
        }

        public virtual void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // Missing key counts as "1.0", so unversioned data always goes through migration.
            string queuedObjectVersion = AbstractObject.GetVersionNumber(_queuedObject);
            if (queuedObjectVersion != CURRENT_OBJECT_VERSION)
            {
                // Captured before Migrate because a migration hook may set the reference to null,
                // and the error message below still needs the type name.
                string queuedObjectTypeName = _queuedObject.QueuedObjectTypeName;
                Migrate(ref _queuedObject);

                if(_queuedObject == null)
                {
                    throw new Exception(string.Format("Failed to deserialize QueuedObject {0}, with object version {1}. Migrate() returned null.", queuedObjectTypeName, queuedObjectVersion));
                }
            }

            // RowVersion is read only when the key exists and holds a non-null value; otherwise
            // the current value is kept.
            if (_queuedObject.ContainsKey("RowVersion") && _queuedObject["RowVersion"] != null)
            {
                this.RowVersion = _queuedObject.GetULong("RowVersion");
            }
            // Each of these keys is optional; a missing key leaves the value from the constructor
            // or from earlier code untouched.
            if(_queuedObject.ContainsKey("Guid"))
            {
                this.Guid = _queuedObject.GetGuid("Guid");
            }
            if(_queuedObject.ContainsKey("Active"))
            {
                this.Active =_queuedObject.GetBool("Active");
            }
            if(_queuedObject.ContainsKey("IntegrationInfo"))
            {
                this.IntegrationInfo = _queuedObject.GetString("IntegrationInfo");
            }
            if (_queuedObject.ContainsKey("LastCacheIdentifier"))
            {
                this.LastCacheIdentifier = _queuedObject.GetGuid("LastCacheIdentifier");
            }
            if (_queuedObject.ContainsKey("QueuePriority"))
            {
                this.QueuePriority = _queuedObject.GetInt("QueuePriority");
            }

            // Taken from the QueuedObject's own "QOVersion" key after any migration, or "1.0" when
            // that key is absent.
            this.QOVersion = AbstractObject.GetVersionNumber(_queuedObject);

            // Unlike the fields above, FromLibrary has no ContainsKey check; false is passed to
            // GetBool alongside the key.
            this.FromLibrary = _queuedObject.GetBool("FromLibrary", false);
        }

        /// <summary>
        /// Returns the "QOVersion" value of the given QueuedObject, or "1.0" when the key is
        /// missing.
        /// </summary>
        public static string GetVersionNumber(QueuedObject _queuedObject)
        {
            string queuedObjectVersion = AbstractObject.UNVERSIONED_OBJECT;
            if (_queuedObject.ContainsKey("QOVersion"))
            {
                queuedObjectVersion = _queuedObject.GetString("QOVersion");
            }
            return queuedObjectVersion;
        }
        

        /// <summary>
        /// Walks the data up to "2.0": for "1.0" it calls MigrateOneVersion("1.0", ref ...) once,
        /// then the version becomes "2.0" and the loop ends. A hook that sets the reference to null
        /// also ends the loop.
        /// </summary>
        private void Migrate(ref QueuedObject _queuedObject)
        {
            string queuedObjectVersion = AbstractObject.UNVERSIONED_OBJECT;
            if (_queuedObject.ContainsKey("QOVersion"))
            {
                queuedObjectVersion = _queuedObject.GetString("QOVersion");
            }

            while (_queuedObject != null && queuedObjectVersion != CURRENT_OBJECT_VERSION)
            {
                MigrateOneVersion(queuedObjectVersion, ref _queuedObject);
                // Parsing and formatting with the invariant culture keeps the decimal point as
                // '.', so "1.0" + 1.0 gives "2.0" on any machine locale and matches the constant.
                queuedObjectVersion = (double.Parse(queuedObjectVersion, CultureInfo.InvariantCulture) + 1.0).ToString("0.0", CultureInfo.InvariantCulture);
            }
        }


        /// <summary>
        /// Same stepping as the private overload, but on this object's own QOVersion property, with
        /// the parameterless hook; it leaves QOVersion at "2.0".
        /// </summary>
        internal void Migrate()
        {
            while (this.QOVersion != CURRENT_OBJECT_VERSION)
            {
                MigrateOneVersion(this.QOVersion);
                this.QOVersion = (double.Parse(this.QOVersion, CultureInfo.InvariantCulture) + 1.0).ToString("0.0", CultureInfo.InvariantCulture);
            }            
        }

        /// <summary>
        /// Called once per step with the version being left. The base does nothing. Overrides may
        /// edit or replace the QueuedObject, or set it to null to make LoadFromQueuedObject throw.
        /// </summary>
        protected virtual void MigrateOneVersion(string _version, ref QueuedObject _prevQueuedObject)
        {
        }

        protected virtual void MigrateOneVersion(string _version)
        {
        }

        #endregion

        #region IIntegratable Members
        /// <summary>
        /// This is the string used by the integrator. Do not touch.
        /// </summary>
        public string IntegrationInfo
        {
            get;
            set;
        }
        #endregion

        #region IActive Members        

        /// <summary>
        /// The Modify state of this particular object.
        /// </summary>
        public Enums.ObjectState ModifyState
        {
            get;
            set;
        }

        public bool IncrementalPerist
        {
            get;
            set;
        }

        public int QueuePriority { get; set; }

        #endregion

        #region ISystemObject Members

        public bool FromLibrary
        {
            get;
            set;
        }

        #endregion//ISystemObject Members
    }
}
