/*
 * Stores one unsigned 64-bit cache version number, queued under the key "CacheVersion" after the
 * base object's fields and read back with GetULong.
 */
using System;

namespace NorreRex.Objects
{
    [Serializable]
    public class LastCacheVer : AbstractObject
    {
        public LastCacheVer()
            : base()
        {

        }

        /// <summary>
        /// The parameterless constructor leaves CacheVersion at its default of 0.
        /// </summary>
        public LastCacheVer(ulong _cahceVer)
            : base()
        {
            CacheVersion = _cahceVer;
        }

        public ulong CacheVersion { get; set; }

        #region IQueueSerializable Members

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject _qo = base.GetQueuedObject();
            _qo.SetTypeName(this.GetType());
            _qo.Add("CacheVersion", CacheVersion);
            return _qo;
        }

        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);
            CacheVersion = _queuedObject.GetULong("CacheVersion");
        }

        #endregion
    }
}
