/*
 * Abstract base for signature answers: the answer is typed as BlobPointer and designer roaming is
 * off by default. Each signature input method also carries a base graphic and an allowed count.
 * GetQueuedObject and LoadFromQueuedObject each run the base version first, so inherited entries
 * are written or restored before these two are added under keys that match the property names.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractSignatureInputMethod : AbstractInputMethod
    {
        #region Properties

        public override String AnswerType
        {
            get { return "Signature"; }
        }

        public BlobPointer BaseGraphic { get; set; }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(BlobPointer)); }
        }

        public override Boolean DesignerSupportRoamingDefault
        {
            get { return false; }
        }

        public Int32 NumberAllowed { get; set; }

        #endregion Properties

        #region Methods

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.Add("BaseGraphic", this.BaseGraphic);
            qo.Add("NumberAllowed", this.NumberAllowed);
            return qo;
        }

        /// <summary>
        /// Reads back the same two keys that GetQueuedObject writes, so renaming a key on one side
        /// only breaks the round trip for every derived signature type.
        /// </summary>
        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.BaseGraphic = queuedObject.GetObject<BlobPointer>("BaseGraphic");
            this.NumberAllowed = queuedObject.GetInt("NumberAllowed");
        }

        #endregion Methods
    }
}
