/*
 * Abstract base for photograph answers stored as a BlobPointer. Like the file base, it holds a
 * downscale size, a compression quality and a stamp expression, exchanged as "Downscale",
 * "Quality" and "Image Stamping" pairs and queued under their property names. It adds two flags:
 * whether file input is allowed and whether taking a photo is prevented. The loader passes
 * defaults that match the constructor, so queued data missing these keys gets the same starting
 * values.
 */
using System;
using System.Text;
using System.Collections.Generic;
using NorreRex.Enums;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractPhotoInputMethod : AbstractInputMethod, IScaledMediaInputMethod
    {
        public override SerializableDictionary<string, string> GetSpecificProperties()
        {
            SerializableDictionary<string, string> props = base.GetSpecificProperties();
            // Only the three media settings go into this dictionary; the two flags travel only
            // through the queued object.
            props.Add("Downscale", DownscaleSize.ToString());
            props.Add("Quality", CompressedQuality.ToString());
            props.Add("Image Stamping", StampExpression);
            return props;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            SetSpecificProperty<int>(ref m_downscaleSize, "Downscale", _specificPropeties);
            SetSpecificProperty<int>(ref m_compressedQuality, "Quality", _specificPropeties);
            SetSpecificProperty<string>(ref m_stampExpression, "Image Stamping", _specificPropeties);
        }

        protected AbstractPhotoInputMethod()
        {
            // File input starts out allowed, while PreventTakePhoto keeps the plain bool default
            // of false.
            IsFileInputAllowed = true;
            DownscaleSize = -1;
            StampExpression = "DEFAULT";
            CompressedQuality = -1;
        }

        public override string AnswerType { get { return "Photograph"; } }
        public override BiomeType DataType { get { return new BiomeType(typeof(BlobPointer)); } }
        public override bool DesignerSupportRoamingDefault { get { return false; } }


        public bool PreventTakePhoto { get; set; }
        public bool IsFileInputAllowed { get; set; }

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
            qo.Add("IsFileInputAllowed", IsFileInputAllowed);
            qo.Add("DownscaleSize", DownscaleSize);
            qo.Add("PreventTakePhoto", PreventTakePhoto);
            qo.Add("CompressedQuality", CompressedQuality);
            qo.Add("StampExpression", StampExpression);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // The defaults of true and false match the constructor value of IsFileInputAllowed and
            // the field default of PreventTakePhoto.
            IsFileInputAllowed = queuedObject.GetBool("IsFileInputAllowed", true);
            DownscaleSize = queuedObject.GetInt("DownscaleSize", -1);
            CompressedQuality = queuedObject.GetInt("CompressedQuality", -1);
            PreventTakePhoto = queuedObject.GetBool("PreventTakePhoto", false);
            // A missing key keeps the stamp as it is, which is "DEFAULT" for a new object.
            if (queuedObject.ContainsKey("StampExpression"))
            {
                StampExpression = queuedObject.GetString("StampExpression");
            }
        }
    }
}
