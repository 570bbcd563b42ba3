/*
 * Abstract base for GPS location answers stored as a Position, with roaming defaults supported. It
 * carries a latitude and longitude range as four doubles, which are queued after the base fields
 * and restored by the same keys.
 */
using System;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractGPSInputMethod : AbstractInputMethod
    {
        public override string AnswerType { get { return "GPS Location"; } }
        public override BiomeType DataType { get { return new BiomeType(typeof(Position)); } }
        public override bool DesignerSupportRoamingDefault { get { return true; } }

        /// <summary>
        /// The four bounds are plain doubles that start at 0.0 until they are set or loaded.
        /// </summary>
        public double MinLatitude { get; set; }
        public double MaxLatitude { get; set; }
        public double MinLongitude { get; set; }
        public double MaxLongitude { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("MinLatitude", MinLatitude);
            qo.Add("MaxLatitude", MaxLatitude);
            qo.Add("MinLongitude", MinLongitude);
            qo.Add("MaxLongitude", MaxLongitude);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // GetDouble is called without a default argument, unlike the optional keys read by the
            // file and photo loaders.
            MinLatitude = queuedObject.GetDouble("MinLatitude");
            MaxLatitude = queuedObject.GetDouble("MaxLatitude");
            MinLongitude = queuedObject.GetDouble("MinLongitude");
            MaxLongitude = queuedObject.GetDouble("MaxLongitude");
        }

    }
}
