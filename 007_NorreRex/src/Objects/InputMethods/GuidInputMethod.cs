/*
 * Input method whose answer is a Guid, with answer type and short tag "Guid" and designer roaming
 * off by default. It has no settings of its own. Copy goes through the copy constructor, and the
 * queued object holds only the base entries and the type name.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class GuidInputMethod : AbstractInputMethod
    {
        public GuidInputMethod()
        {
        }

        /// <summary>
        /// Nothing from the source is copied; the new instance's Guid is set to Guid.Empty.
        /// </summary>
        public GuidInputMethod(GuidInputMethod source)
        {
            this.Guid = System.Guid.Empty;
        }
        
        public override bool DesignerSupportRoamingDefault
        {
            get { return false; }
        }

        public override BiomeType DataType
        {
            get
            {
                return new BiomeType(typeof(Guid));
            }
        }

        public override String AnswerType
        {
            get { return "Guid"; }
        }

        public override String AnswerSubType
        {
            get { return "Simple"; }
        }

        public override String ShortAnswerType
        {
            get { return "Guid"; }
        }

        public override AbstractInputMethod Copy()
        {
            return new GuidInputMethod(this); 
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // this.GetType() records the runtime type, so a derived type is stored under its own
            // name.
            qo.SetTypeName(this.GetType());
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
        }
    }
}
