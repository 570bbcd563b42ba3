/*
 * Input method for custom binary answers stored as Byte[]. The custom handler is identified by an
 * assembly name and a provider class name. Copy goes through the copy constructor, which carries
 * both names over. The queued object stores the names under keys equal to the property names, and
 * LoadFromQueuedObject reads them back with GetString after the base load.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class CustomBinaryInputMethod : AbstractInputMethod
    {
        public CustomBinaryInputMethod()
        {
            
        }

        public override Boolean DesignerSupportRoamingDefault
        {
            get { return false; }
         }

        /// <summary>
        /// Copies only the two names. Any inherited state is left as the parameterless
        /// AbstractInputMethod constructor sets it.
        /// </summary>
        public CustomBinaryInputMethod(CustomBinaryInputMethod source)
        {
            this.ProviderClassName = source.ProviderClassName;
            this.AssemblyName = source.AssemblyName;
        }

        public override BiomeType DataType
        {
            get
            {
                return new BiomeType(typeof(Byte[]));
            }
        }

        public String AssemblyName { get; set; }

        public String ProviderClassName { get; set; }

        public override String AnswerType
        {
            get { return "Custom"; }
        }

        public override String AnswerSubType
        {
            get { return "Binary"; }
        }

        public override string ShortAnswerType
        {
            get { return "CBin"; }
        }

        public override AbstractInputMethod Copy()
        {
            return new CustomBinaryInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            // The type name is set before the two names are added. Either name is null if it was
            // never assigned.
            qo.SetTypeName(this.GetType());
            qo.Add("AssemblyName", this.AssemblyName);
            qo.Add("ProviderClassName", this.ProviderClassName);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            this.AssemblyName = queuedObject.GetString("AssemblyName");
            this.ProviderClassName = queuedObject.GetString("ProviderClassName");
        }
    }
}
