/*
 * Makes a Dictionary round-trip through XmlSerializer by implementing IXmlSerializable by hand.
 * WriteXml emits one item per entry in enumeration order and adds no wrapper of its own. ReadXml
 * consumes the same shape between the wrapper's start and end tags, so a dictionary read back
 * holds whatever WriteXml wrote.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace NorreRex.Objects
{
    /// <summary>
    /// A Dictionary that XmlSerializer can write and read: each entry is an item element holding
    /// a key and a value element, each written by XmlSerializer for its type.
    /// </summary>
    [Serializable]
    [XmlRoot("dictionary")]
    public class SerializableDictionary<K, V> : Dictionary<K, V>, IXmlSerializable
    {
        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IDictionary<K, V> _dictionary)
            : base(_dictionary)
        {
        }

        /// <summary>
        /// Hands runtime serialization data to the base Dictionary, so the type can also be
        /// restored by formatter-based deserialization.
        /// </summary>
        protected SerializableDictionary(System.Runtime.Serialization.SerializationInfo _info, System.Runtime.Serialization.StreamingContext _context)
            : base(_info, _context)
        {
        }

        public XmlSchema GetSchema()
        {
            // Returning null from IXmlSerializable.GetSchema means no schema is provided.
            return null;
        }

        public void ReadXml(XmlReader _reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(K));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(V));
            // This has to be read before Read() moves past the start tag. An empty <dictionary/>
            // has no end tag, so the method returns here instead of reaching ReadEndElement.
            bool empty = _reader.IsEmptyElement;
            _reader.Read();
            if (empty)
                return;
            _reader.MoveToContent();
            // MoveToContent skips whitespace, so the loop runs once per item element. It stops at
            // the wrapper's end tag.
            while (_reader.NodeType == XmlNodeType.Element)
            {
                _reader.ReadStartElement("item");
                _reader.ReadStartElement("key");
                K key = (K) keySerializer.Deserialize(_reader);
                _reader.ReadEndElement();
                _reader.ReadStartElement("value");
                V value = (V) valueSerializer.Deserialize(_reader);
                _reader.ReadEndElement();
                // Uses the indexer rather than Add, so a key repeated in the XML keeps its last
                // value and does not throw.
                this[key] = value;
                _reader.ReadEndElement();
                _reader.MoveToContent();
            }
            // Consumes the wrapper's end tag, which leaves the reader just after the element.
            _reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter _writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(K));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(V));
            // Only the items are written; the surrounding element comes from the serializer that
            // calls WriteXml.
            foreach (KeyValuePair<K, V> kvp in this)
            {
                _writer.WriteStartElement("item");
                _writer.WriteStartElement("key");
                keySerializer.Serialize(_writer, kvp.Key);
                _writer.WriteEndElement();
                _writer.WriteStartElement("value");
                valueSerializer.Serialize(_writer, kvp.Value);
                _writer.WriteEndElement();
                _writer.WriteEndElement();
            }
        }
    }
}
