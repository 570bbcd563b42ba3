/*
 * Keeps a list of items in order of last addition, capped at MaxQueueSize, with the newest item at
 * the end. Add moves an equal item to the end instead of duplicating it, and PruneToMaxSize drops
 * the oldest items from the front whenever the cap is set or exceeded. The items round-trip
 * through XML as elements named after their runtime types, and through QueuedObject together with
 * the cap.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using NorreRex.Interfaces;
using NorreRex.Helpers;
using NorreRex.Factories;

namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeQueue<T> : IXmlSerializable, IQueueSerializable
    {
        private List<T> m_InternalItems = new List<T>();

        /// <summary>
        /// Zero or a negative value means there is no limit.
        /// </summary>
        private int m_MaxQueueSize;
        public int MaxQueueSize
        {
            get
            {
                return m_MaxQueueSize;
            }

            set
            {
                m_MaxQueueSize = value;
                PruneToMaxSize();
            }
        }


        public void Add(T item)
        {
            // Remove item from Queue if present. (Put it on the top of the queue)
            foreach (T queuedItem in m_InternalItems)
            {
                if (queuedItem.Equals(item))
                {
                    m_InternalItems.Remove(queuedItem);
                    break;
                }
            }

            m_InternalItems.Add(item);

            if (m_MaxQueueSize > 0)
            {
                PruneToMaxSize();
            }

        }

        /// <summary>
        /// Removes only the first equal item and reports whether one was found.
        /// </summary>
        public bool Remove(T item)
        {
            return m_InternalItems.Remove(item);
        }


        private void PruneToMaxSize()
        {
            if (MaxQueueSize > 0)
            {
                // Example: 7 items with a cap of 5 remove index 0 twice, keeping the 5 most
                // recent.
                int iTotalToRemove = m_InternalItems.Count - MaxQueueSize;
                if (iTotalToRemove > 0)
                {
                    for (int i = 0; i < iTotalToRemove; i++)
                    {
                        m_InternalItems.RemoveAt(0);
                    }
                }
            }
        }

        #region FrameworkDictionary overrides

        public void Clear()
        {
            m_InternalItems.Clear();
        }

        #endregion FrameworkDictionary overrides

        #region Custom methods

        public List<T> GetList()
        {
            // Returns a shallow copy, so callers can change the list without affecting the queue.
            return m_InternalItems.GetRange(0, m_InternalItems.Count);
        }

        #endregion Custom methods  

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader _reader)
        {
            if (!_reader.IsEmptyElement)
            {
                _reader.Read();
                while (_reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    string name = _reader.LocalName;

                    // Unlike BiomeDictionary, these lookups are not wrapped in try, so an
                    // exception from TypeFactory propagates out of ReadXml.
                    Type typeToCreate = TypeFactory.GetType(name);
                    if (typeToCreate == null)
                    {
                        typeToCreate = TypeFactory.GetType("NorreRex.Objects." + name);
                    }
                    if (typeToCreate == null)
                    {
                        typeToCreate = TypeFactory.GetType("System." + name);
                    }

                    if (typeToCreate != null)
                    {
                        XmlSerializer ser
                            = new XmlSerializer(typeToCreate, "http://vendor.example/");
                        T item = (T)ser.Deserialize(_reader);
                        _reader.MoveToContent();
                        // Going through Add collapses equal items and applies the cap that is
                        // already set. The XML itself does not carry MaxQueueSize.
                        this.Add(item);
                    }
                    else
                    {
                        TraceFileHelper.Exception(
                            string.Format("Unable to locate type ({0})", name));
                        continue;
                    }
                }

                _reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter _writer)
        {
            foreach (T item in this.m_InternalItems)
            {
                XmlSerializer ser
                    = new XmlSerializer(item.GetType(), "http://vendor.example/");
                ser.Serialize(_writer, item);
            }
        }
        #endregion
      
        #region IUtilitySerializable Members

        /// <summary>
        /// The number of items in the queue
        /// </summary>
        public int Count
        {
            get { return m_InternalItems.Count; }
        }

        /// <summary>
        /// Returns the current object's values as a dictionary of name/value pairs
        /// </summary>
        /// <returns>the object in the form of name/value pairs</returns>			
        public QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(this.GetType());
            queuedObject.Add("MaxQueueSize", this.MaxQueueSize);
            queuedObject.AddList<T>("InternalItems", this.m_InternalItems);
            return queuedObject;
        }

        /// <summary>
        /// Takes the given dictionary of name/value pairs and sets all the objects properties
        /// </summary>
        /// <param name="_queuedObject"></param>
        public void LoadFromQueuedObject(QueuedObject _queuedObject)
        {
            // Items are loaded before the cap because the MaxQueueSize setter prunes immediately;
            // in the reverse order, a fresh unpruned list would be assigned after pruning.
            // Example: 8 stored items with a cap of 5 leave the last 5.
            this.m_InternalItems = _queuedObject.GetList<T>("InternalItems");
            this.MaxQueueSize = _queuedObject.GetInt("MaxQueueSize");
        }

        #endregion

    }
}
