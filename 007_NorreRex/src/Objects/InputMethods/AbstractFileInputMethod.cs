/*
 * Abstract base for file answers stored as a BlobPointer, with a downscale size, a compression
 * quality and an image stamp expression. The constructor starts these at -1, -1 and "DEFAULT".
 * They are exposed as "Downscale", "Quality" and "Image Stamping" string pairs for the
 * specific-properties path and queued under their property names. When loading, the numbers are
 * read with -1 passed as the default, and the stamp is replaced only when its key is present.
 */
using System;
using System.Text;
using System.Collections.Generic;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractFileInputMethod : AbstractInputMethod, IScaledMediaInputMethod
    {
        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            SerializableDictionary<string, string> props = base.GetSpecificProperties();
            // int.ToString gives text such as "-1", and SetSpecificProperties passes that text to
            // the type conversion under the same key.
            props.Add("Downscale", DownscaleSize.ToString());
            props.Add("Quality", CompressedQuality.ToString());
            props.Add("Image Stamping", StampExpression);
            return props;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            // Fields are passed by ref, so keys missing from the dictionary keep the values set by
            // the constructor or a load.
            SetSpecificProperty<int>(ref m_downscaleSize, "Downscale", _specificPropeties);
            SetSpecificProperty<int>(ref m_compressedQuality, "Quality", _specificPropeties);
            SetSpecificProperty<string>(ref m_stampExpression, "Image Stamping", _specificPropeties);
        }

        protected AbstractFileInputMethod()
        {
            DownscaleSize = -1;
            StampExpression = "DEFAULT";
            CompressedQuality = -1;
        }

        public override bool DesignerSupportRoamingDefault { get { return false; } }


        private int m_downscaleSize;
        public int DownscaleSize
        {
            get { return m_downscaleSize; }

            set { m_downscaleSize = value; }
        }

        private int m_compressedQuality;
        public int CompressedQuality
        {
            get { return m_compressedQuality; }
            set { m_compressedQuality = value; }
        }

        private string m_stampExpression;
        public string StampExpression
        {
            get { return m_stampExpression; }
            set { m_stampExpression = value; }
        }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("DownscaleSize", DownscaleSize);
            qo.Add("CompressedQuality", CompressedQuality);
            qo.Add("StampExpression", StampExpression);
            return qo;
        }

        public override BiomeType DataType
        {
            get { return new BiomeType(typeof(BlobPointer)); }
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            DownscaleSize = queuedObject.GetInt("DownscaleSize", -1);
            CompressedQuality = queuedObject.GetInt("CompressedQuality", -1);
            // Without the key the stamp keeps its value, which for a new object is "DEFAULT" from
            // the constructor.
            if (queuedObject.ContainsKey("StampExpression"))
                StampExpression = queuedObject.GetString("StampExpression");
        }

    }
}
