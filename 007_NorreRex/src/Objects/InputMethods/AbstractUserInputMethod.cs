/*
 * Abstract base for answers that name a user: the answer type is "User", the stored value is a
 * Guid, and designer roaming is off by default. It adds no serialized fields of its own, so both
 * queued-object methods simply call AbstractInputMethod.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractUserInputMethod : AbstractInputMethod
    {
        #region Properties

        public override String AnswerType
        {
            get { return "User"; }
        }

        public override Boolean DesignerSupportRoamingDefault
        {
            get { return false; }
        }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(Guid)); }
        }

        #endregion Properties

        #region Methods

        public override QueuedObject GetQueuedObject()
        {
            return base.GetQueuedObject();
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }

        #endregion Methods
    }
}
