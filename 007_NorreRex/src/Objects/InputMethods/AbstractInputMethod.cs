/*
 * Root of the input-method hierarchy. Subclasses supply the answer type names, data type, copy and
 * roaming-default capability, while this class holds the comment, dual-entry and roaming-default
 * flags. Settings move two ways: as string pairs through GetSpecificProperties and
 * SetSpecificProperties, and as a queued object through GetQueuedObject and LoadFromQueuedObject.
 * Subclass overrides in this hierarchy call the base method first and then add or read their own
 * keys.
 */
using System;
using System.Collections.Generic;
using NorreRex.Interfaces;
using NorreRex.Helpers;

namespace NorreRex.Objects.InputMethods
{
    [Serializable]
    public abstract class AbstractInputMethod: AbstractObject, IBiomeCopy<AbstractInputMethod>,IQueueSerializable
    {

        private bool m_bRoamingDefault;
        private bool m_requireDualEntry;
        private bool m_commentAllowed;

        public abstract string AnswerType { get; }
        public abstract string AnswerSubType { get; }
        public abstract string ShortAnswerType { get; }
        public abstract AbstractInputMethod Copy();
        public abstract BiomeType DataType { get; }
        public abstract bool DesignerSupportRoamingDefault { get; }

        /// <summary>
        /// Writes are ignored when DesignerSupportRoamingDefault is false, so the value stays at
        /// its last accepted state, which is false for a new object.
        /// </summary>
        public bool RoamingDefault
        {
            get { return m_bRoamingDefault; }
            set
            {
                if (DesignerSupportRoamingDefault)
                {
                    m_bRoamingDefault = value;
                }
            }
        }

        protected AbstractInputMethod()
        {
            // Comments start out allowed until a caller or a queued object sets the flag
            // otherwise.
            CommentAllowed = true;
        }

        public bool CommentAllowed
        {
            get { return m_commentAllowed; }
            set { m_commentAllowed = value; }
        }

        public bool RequireDualEntry
        {
            get { return m_requireDualEntry; }
            set { m_requireDualEntry = value; }
        }

        public virtual SerializableDictionary<string, string> GetSpecificProperties()
        {
            // Returns a new empty dictionary, to which each subclass override adds its own pairs.
            return new SerializableDictionary<string, string>();
        }

        public virtual void SetSpecificProperties(IDictionary<string, string> _specificPropeties)
        {
            SetSpecificProperty<bool>(ref m_requireDualEntry, "Dual Entry", _specificPropeties);
        }

        /// <summary>
        /// Checks the exact key first, then its lower-case form. When both are present the
        /// lower-case value wins because it is assigned last: for example, "Deplete List"="true"
        /// with "deplete list"="false" ends as false. A missing key leaves the field unchanged. The
        /// value is converted with TypeHelper.ConvertToType and then cast to T.
        /// </summary>
        protected void SetSpecificProperty<T>(ref T _val, string _key, IDictionary<string, string> _dic)
        {
            if (_dic.ContainsKey(_key))
                _val = (T) TypeHelper.ConvertToType(_dic[_key], typeof (T), null);
            if (_dic.ContainsKey(_key.ToLower()))
                _val = (T)TypeHelper.ConvertToType(_dic[_key.ToLower()], typeof(T), null);
        }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.Add("CommentAllowed", CommentAllowed);
            qo.Add("RequireDualEntry", RequireDualEntry);
            // AnswerType, AnswerSubType and DataType are written but not read back in
            // LoadFromQueuedObject, because they are read-only values supplied by the subclass.
            qo.Add("AnswerType", AnswerType);
            qo.Add("AnswerSubType", AnswerSubType);
            qo.Add("DataType", DataType);
            qo.Add("RoamingDefault", RoamingDefault);
            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);
            CommentAllowed = queuedObject.GetBool("CommentAllowed");
            RequireDualEntry = queuedObject.GetBool("RequireDualEntry");
            // The key check leaves RoamingDefault unchanged for queued data that lacks it, and
            // even when the key is present the setter may still drop the value.
            if(queuedObject.ContainsKey("RoamingDefault"))
                RoamingDefault = queuedObject.GetBool("RoamingDefault");
        }

  
    }
}
