using System;
using System.Xml.Serialization;

namespace NorreRex.Objects.InputMethods
{
    /** 
	 * Description: This class is used to represent an arbitrary serialized queued object
	 * inside a normelor framework.  It is a very simple answer format.
	 */
    [Serializable()]
	[XmlInclude(typeof(QueuedObject))]
    public class SerializedQueuedObjectInputMethod : AbstractInputMethod
	{
        #region Constructors

	    /// <summary>
	    /// Answer whose value is itself a whole queued object. The XmlInclude lets XML
	    /// serialization handle the QueuedObject type.
	    /// </summary>
	    public SerializedQueuedObjectInputMethod()
        {
        }
        
        /// <summary>
        /// This type has no settings of its own, so the copy constructor has nothing to copy.
        /// </summary>
        public SerializedQueuedObjectInputMethod(SerializedQueuedObjectInputMethod _input)
	    {
	        
	    }
        #endregion


        public override bool DesignerSupportRoamingDefault => false;

        public override string AnswerType
		{
			get { return "Text Entry"; }
		}

		public override string AnswerSubType
		{
			get { return "Binary"; }
		}

		public override string ShortAnswerType
		{
			get { return "SQO"; }
		}

		public override BiomeType DataType
		{
			// The data type is QueuedObject, which matches the XmlInclude on the class.
			get { return new BiomeType(typeof(QueuedObject)); }
		}

		#region Utility Functions

		public override AbstractInputMethod  Copy()
        {
            return new SerializedQueuedObjectInputMethod(this);
        }
		
		public override QueuedObject GetQueuedObject()
		{
            // Only the base settings and the type name are queued.
            var queuedObject = base.GetQueuedObject();

            // Set the type
            queuedObject.SetTypeName(GetType());

            return queuedObject;
		}

		public override void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			// Call the base implementation
			base.LoadFromQueuedObject(queuedObject);
		}

		#endregion
	}
}
