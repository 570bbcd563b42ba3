/*
 * File-bucket input method: optional minimum and maximum file counts, a supported-types string and
 * a flag for allowing file deletion. Only the deletion flag is exposed as a specific property,
 * under "Allow File Deletion". All four settings go into the queued object under their property
 * names. On load, GetBool for the flag is given true as its second argument.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public class FileBucketInputMethod : AbstractFileInputMethod
    {
        /// <summary>
        /// Backing field for AllowFileDeletion, kept explicit so SetSpecificProperties can pass it
        /// by ref.
        /// </summary>
        private bool m_allowFileDeletion;

        public override SerializableDictionary<string,string> GetSpecificProperties()
        {
 	        SerializableDictionary<string, string> specificproperties = base.GetSpecificProperties();
            // bool.ToString() gives "True" or "False", which is the text this entry carries.
            specificproperties.Add("Allow File Deletion", this.AllowFileDeletion.ToString());
            return specificproperties;
        }

        public override void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            base.SetSpecificProperties(_specificPropeties);
            this.SetSpecificProperty(ref this.m_allowFileDeletion, "Allow File Deletion", _specificPropeties);
        }

        public FileBucketInputMethod()
        {
        }

        /// <summary>
        /// Sets the new instance's Guid to Guid.Empty; no other member is assigned here.
        /// </summary>
        public FileBucketInputMethod(FileBucketInputMethod source)
        {
            this.Guid = Guid.Empty;
        }

        #region Properties

        public int? MinFiles { get; set; }

        public int? MaxFiles { get; set; }

        public string SupportedTypes { get; set; }

        public bool AllowFileDeletion
        {
            get { return this.m_allowFileDeletion; }
            set { this.m_allowFileDeletion = value; }
        }

        public override String AnswerType
        {
            get { return "File"; }
        }

        public override String AnswerSubType
        {
            get { return "Bucket"; }
        }

        public override String ShortAnswerType
        {
            get { return "File"; }
        }

        #endregion Properties

        #region Methods

        public override AbstractInputMethod Copy()
        {
            return new FileBucketInputMethod(this);
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject qo = base.GetQueuedObject();
            qo.SetTypeName(this.GetType());
            qo.Add("MinFiles", this.MinFiles);
            qo.Add("MaxFiles", this.MaxFiles);
            qo.Add("SupportedTypes", this.SupportedTypes);
            qo.Add("AllowFileDeletion", this.AllowFileDeletion);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            // MinFiles and MaxFiles are read as nullable ints, so a null count stays null after
            // the round trip.
            this.MinFiles = queuedObject.GetNullableInt("MinFiles");
            this.MaxFiles = queuedObject.GetNullableInt("MaxFiles");
            this.SupportedTypes = queuedObject.GetString("SupportedTypes");
            this.AllowFileDeletion = queuedObject.GetBool("AllowFileDeletion", true);
        }
        #endregion Methods
    }
}
