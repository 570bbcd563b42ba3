/*
 * Abstract base for recorded-media answers stored as a BlobPointer, with designer roaming off by
 * default and a minimum and a maximum length. Both lengths are added to the queued object after
 * the base entries and read back with GetInt under the same keys.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractVideoInputMethod : AbstractInputMethod
    {
        #region Properties

        public override String AnswerType
        {
            get { return "Audio"; }
        }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(BlobPointer)); }
        }

        public override Boolean DesignerSupportRoamingDefault
        {
            get { return false; }
        }

        public Int32 MinimumLength { get; set; }

        public Int32 MaximumLength { get; set; }

        #endregion Properties

        #region Methods

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.Add("MinimumLength", this.MinimumLength);
            qo.Add("MaximumLength", this.MaximumLength);
            return qo;
        }

        /// <summary>
        /// The base load runs first, so inherited fields are restored before the two lengths are
        /// assigned.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.MinimumLength = queuedObject.GetInt("MinimumLength");
            this.MaximumLength = queuedObject.GetInt("MaximumLength");
        }

        #endregion Methods
    }
}
