/*
 * Abstract base for text answers, typed as String. Of the input-method bases in this group, it is
 * the only one that roams in the designer by default. Its queued-object methods add no entries and
 * pass straight through to AbstractInputMethod.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractTextInputMethod : AbstractInputMethod
    {
        #region Properties

        public override Boolean DesignerSupportRoamingDefault
        {
            get { return true; }
        }

        #endregion Properties

        #region Methods

        public override QueuedObject GetQueuedObject()
        {
            return base.GetQueuedObject();
        }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(String)); }
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }

        #endregion Methods
    }
}
