/*
 * Wraps one AbstractInputMethod and exposes its DataType, adding XML and QueuedObject
 * serialization on top of AbstractObject. The queued form writes the base fields first and then
 * the input method as a nested object, and loading follows the same order. An instance built with
 * the parameterless constructor has a null InputMethod, so DataType throws until one is assigned
 * or loaded.
 */
using System;
using System.Xml.Serialization;
using NorreRex.Objects.InputMethods;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    [Serializable]
    [XmlRootAttribute(Namespace = "http://melvedex.com/")]
    public class BiomeDataType : AbstractObject, IBiomeCopy<BiomeDataType>
    {
        public BiomeDataType()
        {

        }

        /// <summary>
        /// Copies the source's input method through its own Copy and clears the inherited Guid so
        /// the copy does not share the source's identity. A null source, or a source with a null
        /// InputMethod, throws NullReferenceException.
        /// </summary>
        public BiomeDataType(BiomeDataType source)
        {
            Guid = System.Guid.Empty;
            InputMethod = source.InputMethod.Copy();
        }

        public BiomeDataType(AbstractInputMethod inputMethod)
        {
            InputMethod = inputMethod;
        }

        /// <summary>
        /// XmlSerializer handles only the concrete input method types listed here for this
        /// polymorphic property. An instance of any other subclass fails to serialize, so a new
        /// input method type needs its own XmlElement entry.
        /// </summary>
        [XmlElement(Type = typeof(AutomaticPositionWithOverrideInputMethod))]
        [XmlElement(Type = typeof(AutomaticPositionWithoutOverrideInputMethod))]
        [XmlElement(Type = typeof(DateInputMethod))]
        [XmlElement(Type = typeof(DateTimeInputMethod))]
        [XmlElement(Type = typeof(DecimalInputMethod))]
        [XmlElement(Type = typeof(ElapsedTimeInputMethod))]
        [XmlElement(Type = typeof(FreeDrawInputMethod))]
        [XmlElement(Type = typeof(FreeDrawOnGraphicInputMethod))]
        [XmlElement(Type = typeof(GPSInputMethod))]
        [XmlElement(Type = typeof(GPSWithRefinementInputMethod))]
        [XmlElement(Type = typeof(GuidInputMethod))]
        [XmlElement(Type = typeof(InfiniteDialInputMethod))]
        [XmlElement(Type = typeof(InfiniteSliderInputMethod))]
        [XmlElement(Type = typeof(IntegerInputMethod))]
        [XmlElement(Type = typeof(LongInputMethod))]
        [XmlElement(Type = typeof(ManualPositionInputMethod))]
        [XmlElement(Type = typeof(HeirarchicalMultiPickListInputMethod))]
        [XmlElement(Type = typeof(MultiAudioInputMethod))]
        [XmlElement(Type = typeof(MultiPickListInputMethod))]
        [XmlElement(Type = typeof(MultiPhotoInputMethod))]
        [XmlElement(Type = typeof(MultiSignatureInputMethod))]
        [XmlElement(Type = typeof(MultiRelatedDocumentInputMethod))]
        [XmlElement(Type = typeof(MultiSignatureOnGraphicInputMethod))]
        [XmlElement(Type = typeof(MultiVideoInputMethod))]
        [XmlElement(Type = typeof(NotchedDialInputMethod))]
        [XmlElement(Type = typeof(NotchedSliderInputMethod))]
        [XmlElement(Type = typeof(HeirarchicalSinglePickListInputMethod))]
        [XmlElement(Type = typeof(SingleAudioInputMethod))]
        [XmlElement(Type = typeof(ViewedInformationalInputMethod))]
        [XmlElement(Type = typeof(SerializedQueuedObjectInputMethod))]
        [XmlElement(Type = typeof(SingleRelatedDocumentInputMethod))]
        [XmlElement(Type = typeof(SinglePhotoInputMethod))]
        [XmlElement(Type = typeof(SinglePickListInputMethod))]
        [XmlElement(Type = typeof(SingleSignatureInputMethod))]
        [XmlElement(Type = typeof(SingleSignatureOnGraphicInputMethod))]
        [XmlElement(Type = typeof(SingleVideoInputMethod))]
        [XmlElement(Type = typeof(TextInputMethod))]
        [XmlElement(Type = typeof(TimeInputMethod))]
        [XmlElement(Type = typeof(TrueFalseInputMethod))]
        [XmlElement(Type = typeof(TrueFalseNAInputMethod))]
        [XmlElement(Type = typeof(YesNoInputMethod))]
        [XmlElement(Type = typeof(YesNoNAInputMethod))]
        [XmlElement(Type = typeof(SingleUserInputMethod))]
        [XmlElement(Type = typeof(MultiUserInputMethod))]
        [XmlElement(Type = typeof (FileBucketInputMethod))]
        public AbstractInputMethod InputMethod { get; set; }

        public BiomeType DataType
        {
            get { return InputMethod.DataType; }
        }

        public BiomeDataType Copy()
        {
            return QueuedObjectHelper.CopyObject<BiomeDataType>(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            // The base call comes first so inherited fields are in the result; SetTypeName follows
            // so the recorded name is this object's runtime type.
            QueuedObject result = base.GetQueuedObject();
            result.SetTypeName(this.GetType());

            // The cast selects the Add overload for nested serializable objects.
            result.Add("InputMethod", (IQueueSerializable)InputMethod);

            return result;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // The as cast leaves InputMethod null instead of throwing when the stored object is
            // not an AbstractInputMethod, after which DataType throws.
            InputMethod = queuedObject.GetObject("InputMethod") as AbstractInputMethod;
        }


    }
}
