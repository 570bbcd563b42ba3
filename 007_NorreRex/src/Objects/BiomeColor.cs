/*
 * Holds a colour as four integer channels and writes them to and reads them from a QueuedObject
 * under the keys A, R, G and B.
 */
using System;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// A colour answer, as alpha, red, green and blue (0 to 255).
    /// </summary>
    [Serializable]
    public class BiomeColor : IQueueSerializable
    {
        public int A { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }

        public override string ToString()
        {
            // Alpha comes first: A=255, R=0, G=128, B=255 gives "#FF0080FF". Values outside 0 to
            // 255 are not clipped and give longer hex groups.
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B);
        }

        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(GetType());
            queuedObject.Add("A", A);
            queuedObject.Add("R", R);
            queuedObject.Add("G", G);
            queuedObject.Add("B", B);
            return queuedObject;
        }

        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            A = _queuedObject.GetInt("A");
            R = _queuedObject.GetInt("R");
            G = _queuedObject.GetInt("G");
            B = _queuedObject.GetInt("B");
        }
    }
}
