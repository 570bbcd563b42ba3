/*
 * Abstract base for audio answers: it reports the "Audio" answer type and a BlobPointer data type,
 * and adds a minimum and maximum length that are queued after the base fields and read back by the
 * same keys.
 */
using System;
using NorreRex.Interfaces;


namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractAudioInputMethod : AbstractInputMethod, IQueueSerializable
    {
        public override string AnswerType { get { return "Audio"; } }
        /// <summary>
        /// False makes the base RoamingDefault setter ignore every write, so audio answers never
        /// hold a roaming default.
        /// </summary>
        public override bool DesignerSupportRoamingDefault { get { return false; } }
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(BlobPointer)); }
        }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("MinimumLength", MinimumLength);
            qo.Add("MaximumLength", MaximumLength);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            MinimumLength = queuedObject.GetInt("MinimumLength");
            MaximumLength = queuedObject.GetInt("MaximumLength");
        }
    }
}
