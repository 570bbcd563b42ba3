/*
 * Wraps a System.Type so it can be persisted as a portable type name instead of as the Type object
 * itself. WriteXml and GetQueuedObject write the name produced by XmlSerializationHelper, and
 * ReadXml and LoadFromQueuedObject turn a name back into a Type through their helpers.
 * Implementing IBiomeCopy lets BiomeDictionary's copying constructor duplicate these objects.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using NorreRex.Interfaces;
using NorreRex.Factories;
using NorreRex.Helpers;

namespace NorreRex.Objects
{
    [Serializable]
    [XmlRoot(Namespace="http://vendor.example/")]
    public class BiomeType : AbstractObject, IXmlSerializable, IBiomeCopy<BiomeType>
    {
        /// <summary>
        /// Excluded from binary serialization, so only the type name carries the type across.
        /// </summary>
        [NonSerialized()]
        private Type m_Type;


        public BiomeType()
        {
        }

        /// <summary>
        /// Returns null when no Type is set.
        /// </summary>
        public string GetDataTypeName()
        {
            string typeName = null;
            if (this.Type != null)
            {
                typeName = XmlSerializationHelper.GetPortableTypeName(this.Type);
            }
            return typeName;
        }

        public BiomeType(BiomeType _source)
        {
            this.Type = _source.Type;
        }


        public BiomeType(Type _type)
        {
            this.Type = _type;
        }

        /// <summary>
        /// Resolves the name through TypeFactory, the same lookup LoadFromQueuedObject uses.
        /// </summary>
        public BiomeType(string _typeName)
        {
            this.Type = TypeFactory.GetType(_typeName);
        }

        [XmlIgnore]
        public Type Type
        {
            get
            {
                return m_Type;
            }

            set
            {
                m_Type = value;
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader _reader)
        {
            // ReadOuterXml consumes the whole element and leaves the reader after it, so the
            // containing serializer continues with the next node.
            string keyElements = _reader.ReadOuterXml();
            if (!string.IsNullOrEmpty(keyElements))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver keeps the parser from fetching external DTDs or entities.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(keyElements);
                XmlElement xmlElement = xmlDoc.DocumentElement;

                // Reads the TypeName child element that WriteXml writes.
                this.Type = XmlSerializationHelper.GetNodeValueAsType(xmlElement, "TypeName");
            }
            _reader.MoveToElement();
        }

        public void WriteXml(XmlWriter _writer)
        {
            string dataTypeName = this.GetDataTypeName();

            _writer.WriteElementString("TypeName", dataTypeName);
        }

        #endregion

        #region Core methods

        public object GetInstance()
        {
            return TypeFactory.GetInstance(this.Type);
        }

        public BiomeType Copy()
        {
            return QueuedObjectHelper.CopyObject<BiomeType>(this);
        }
        #endregion

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = base.GetQueuedObject();
            queuedObject.SetTypeName(this.GetType());
            string dataTypeName = this.GetDataTypeName();
            if (dataTypeName != null)
            {
                // The name key is left out when Type is null. LoadFromQueuedObject then finds no
                // name and keeps the current Type.
                queuedObject.Add("BiomeTypeName", dataTypeName);
            }
            return queuedObject;
        }

        /// <summary>
        /// Takes the given dictionary of name/value pairs and sets all the objects properties
        /// </summary> 
        /// <param name="_queuedObject"></param>
        public override void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            base.LoadFromQueuedObject(_queuedObject);

            string dataTypeName = _queuedObject.GetString("BiomeTypeName");
            if (dataTypeName != null)
            {
                Type = TypeFactory.GetType(dataTypeName);
            }
        }

    }
}
