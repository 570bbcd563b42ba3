/*
 * Stores biome objects keyed by their Guid in a Dictionary subclass, with an optional second index
 * on another Guid-typed property of the items, chosen by reflection. Adds and removes go through
 * Add(Guid, U) and RemoveInternal, which keep the base dictionary and the alternative index in
 * step and raise ItemAdded or ItemRemoved under the shared lock. ReadXml and WriteXml round-trip
 * the items as child elements named after each item's runtime type. The indexers and ContainsKey
 * first run CheckReindex once per instance, which rebuilds the dictionary if any key no longer
 * equals its item's Guid.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;
using NorreRex.Interfaces;
using NorreRex.Helpers;
using NorreRex.Factories;


namespace NorreRex.Objects
{
    [Serializable]
    public class BiomeDictionary<U> : Dictionary<Guid, U>, IXmlSerializable where U : IBiomeObject
    {
        /// <summary>
        /// Guards the mutations. A C# lock is reentrant on the same thread, so Add(U), AddRange and
        /// Reindex can call Add(Guid, U), which locks again, without deadlocking.
        /// </summary>
        [NonSerialized]
        private readonly object m_Lock = new object();

        public delegate void ItemAddedHandler(
            object _sender, NorreRex.Objects.EventArguments.BiomeDictionaryItemModifiedEventArgs _e);
        public delegate void ItemRemovedHandler(
            object _sender, NorreRex.Objects.EventArguments.BiomeDictionaryItemModifiedEventArgs _e);
        public event ItemAddedHandler ItemAdded;
        public event ItemRemovedHandler ItemRemoved;

        /// <summary>
        /// Maps the alternative Guid of each item to that item. When two items share an alternative
        /// key, the one indexed last wins.
        /// </summary>
        private Dictionary<Guid, U> m_AlternativeIndexDictionary;
        private PropertyInfo m_AlternativeGuidIndexPropertyInfo;

        [XmlIgnore]
        public PropertyInfo AlternativeGuidIndexProperty
        {
            get
            {
                return m_AlternativeGuidIndexPropertyInfo;
            }

            // Only a property whose type is exactly Guid is accepted, so a Guid? or string
            // property is ignored and the old property stays. When a property is accepted, the
            // whole index is rebuilt from the current values.
            set
            {
                if (value.PropertyType == typeof(Guid))
                {
                    m_AlternativeGuidIndexPropertyInfo = value;
                    BuildAlternativeIndex();
                }
            }
        }

        /// <summary>
        /// Set after the first CheckReindex, so the key check runs only once per instance.
        /// </summary>
        [NonSerialized]
        private Boolean m_IsReindexed;

        public BiomeDictionary()
            : base()
        {
            m_AlternativeIndexDictionary = new Dictionary<Guid, U>();
        }




        /// <summary>
        /// Fills the new dictionary with copies made by IBiomeCopy&lt;U&gt;.Copy, each keyed by the
        /// copy's own Guid. Null values are skipped, and if U does not implement
        /// IBiomeCopy&lt;U&gt; the dictionary stays empty.
        /// </summary>
        public BiomeDictionary(Dictionary<Guid, U> _source)
            : this()
        {
            if (ReflectionHelper.ImplementsInterface(
                typeof(U), typeof(IBiomeCopy<U>)))
            {
                foreach (U item in _source.Values)
                {
                    if (item != null)
                    {
                        IBiomeCopy<U> naItem = ((IBiomeCopy<U>)item);
                        this.Add(naItem.Copy());
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            else
            {
                return;
            }
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads XMl into the object
        /// </summary>
        /// <param name="_reader">Current reader.</param>
        public void ReadXml(XmlReader _reader)
        {
            // An empty element has no children and no separate end tag, so there is nothing to
            // read or consume.
            if (!_reader.IsEmptyElement)
            {
                _reader.Read();
                // Each child element is one item. Deserialize consumes the whole element, so the
                // loop reaches the container's end tag once every item has been read.
                while (_reader.NodeType != System.Xml.XmlNodeType.EndElement)
                {
                    // The element name is the runtime type name written by WriteXml. It is tried
                    // bare, then with the NorreRex.Objects prefix, then with the System prefix,
                    // and a lookup that throws counts as not found.
                    string name = _reader.LocalName;

                    Type typeToCreate = null;
                    try
                    {
                        typeToCreate = TypeFactory.GetType(name);
                    }
                    catch (Exception)
                    {

                    }

                    if (typeToCreate == null)
                    {
                        try
                        {
                            typeToCreate = TypeFactory.GetType("NorreRex.Objects." + name);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    if (typeToCreate == null)
                    {
                        try
                        {
                            typeToCreate = TypeFactory.GetType("System." + name);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    if (typeToCreate != null)
                    {
                        XmlSerializer ser
                            = new XmlSerializer(typeToCreate, "http://vendor.example/");
                        // Uses the same fixed namespace as WriteXml. MoveToContent then skips
                        // whitespace to the next element or to the end tag.
                        U item = (U)ser.Deserialize(_reader);
                        _reader.MoveToContent();
                        IBiomeObject biomeItem = item as IBiomeObject;
                        // Items without a Guid are dropped because the Guid is the key. Going
                        // through Add also indexes the item and raises ItemAdded.
                        if (biomeItem != null && biomeItem.Guid != Guid.Empty)
                        {
                            this.Add(biomeItem.Guid, item);
                        }
                        else
                        {
                            continue;
                        }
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

        /// <summary>
        /// Converts the object to XML
        /// </summary>
        /// <param name="_writer">Writer to output to.</param>
        public void WriteXml(XmlWriter _writer)
        {
            // Each item is written with a serializer for its runtime type, so a dictionary of
            // mixed subtypes produces elements that ReadXml can resolve back to the same types.
            foreach (Guid guid in base.Keys)
            {
                U item = base[guid];
                XmlSerializer ser
                    = new XmlSerializer(item.GetType(), "http://vendor.example/");
                ser.Serialize(_writer, item);
            }
        }
        #endregion

        public void Add(U _item)
        {
            lock (m_Lock)
            {
                IBiomeObject naItem = ((IBiomeObject)_item);
                this.Add(naItem.Guid, _item);
            }
        }

        public void Add2(U _item)
        {
            lock (m_Lock)
            {
                IBiomeObject naItem = ((IBiomeObject)_item);
                this.Add(naItem.Guid, _item);
            }
        }

        /// <summary>
        /// Each item is keyed by its own Guid, so a later item with the same Guid replaces the
        /// earlier one.
        /// </summary>
        public void AddRange(IEnumerable<U> _items)
        {
            lock (m_Lock)
            {
                foreach (U item in _items)
                {
                    this.Add(item);
                }
            }
        }

        /// <summary>
        /// Copies the pairs with their existing keys rather than deriving keys from the items, and
        /// raises ItemAdded for each pair.
        /// </summary>
        public void AddRange(BiomeDictionary<U> _items)
        {
            lock (m_Lock)
            {
                foreach (KeyValuePair<Guid, U> item in _items)
                {
                    this.Add(item.Key, item.Value);
                }
            }
        }

        private void IndexAlternativeKey(U _item)
        {
            Guid? key = this.GetAlternativeKey(_item);
            if (key.HasValue)
            {
                if (m_AlternativeIndexDictionary.ContainsKey(key.Value))
                {
                    m_AlternativeIndexDictionary.Remove(key.Value);
                }
                m_AlternativeIndexDictionary.Add(key.Value, _item);
            }
        }

        /// <summary>
        /// Reads the configured property through ReflectionHelper as a string. It returns null when
        /// no property is set or the text is not a valid Guid, so such items are left out of the
        /// alternative index.
        /// </summary>
        private Guid? GetAlternativeKey(U _item)
        {
            if (m_AlternativeGuidIndexPropertyInfo != null)
            {
                string strGuid = ReflectionHelper.GetPropertyValue(_item, m_AlternativeGuidIndexPropertyInfo);
                if (strGuid != null && GuidHelper.IsValidGuidString(strGuid))
                {
                    return new Guid(strGuid);
                }
            }
            return default(Guid?);
        }

        /// <summary>
        /// Hides Dictionary.Add. Removing any existing entry first turns a duplicate key into a
        /// replacement instead of the ArgumentException the base Add throws, and it clears the
        /// replaced item's alternative key before the new one is indexed. ItemAdded is raised
        /// inside the lock, so handlers run while the lock is held.
        /// </summary>
        new public void Add(Guid _key, U _value)
        {
            lock (m_Lock)
            {
                this.RemoveInternal(_key);
                base.Add(_key, _value);
                this.IndexAlternativeKey(_value);
                if (this.ItemAdded != null)
                {
                    ItemAdded(this, new NorreRex.Objects.EventArguments.BiomeDictionaryItemModifiedEventArgs(_value));
                }
            }
        }

        /// <summary>
        /// Returns the removed item, or default(U) when the key is absent. The alternative entry to
        /// drop is found from the item's current property value.
        /// </summary>
        private U RemoveInternal(Guid _key)
        {
            if (base.ContainsKey(_key))
            {
                U item = base[_key];
                base.Remove(_key);
                if (m_AlternativeIndexDictionary != null)
                {
                    Guid? key = this.GetAlternativeKey(item);
                    if (key.HasValue && m_AlternativeIndexDictionary.ContainsKey(key.Value))
                    {
                        m_AlternativeIndexDictionary.Remove(key.Value);
                    }
                }
                return item;
            }
            return default(U);
        }

        /// <summary>
        /// ItemRemoved is raised only when something was removed, that is, when the key existed
        /// with a non-null value.
        /// </summary>
        new public void Remove(Guid _key)
        {
            lock (m_Lock)
            {
                U item = this.RemoveInternal(_key);
                if (item != null && this.ItemRemoved != null)
                {
                    ItemRemoved(this, new NorreRex.Objects.EventArguments.BiomeDictionaryItemModifiedEventArgs(item));
                }
            }
        }

        /// <summary>
        /// Looks up by the item's Guid. The event carries the passed item, which may be a different
        /// instance from the one that was stored.
        /// </summary>
        public void Remove(U _item)
        {
            lock (m_Lock)
            {
                if (base.ContainsKey(_item.Guid))
                {
                    this.RemoveInternal(_item.Guid);
                    if (this.ItemRemoved != null)
                    {
                        ItemRemoved(this, new NorreRex.Objects.EventArguments.BiomeDictionaryItemModifiedEventArgs(_item));
                    }
                }
            }
        }

        /// <summary>
        /// The index counts as stale when its size differs from the dictionary's. Items that have
        /// no valid alternative key, or that share one, keep the sizes apart, so such a dictionary
        /// rebuilds the index on every call. Example: 3 items, one without an alternative key, give
        /// 3 against 2.
        /// </summary>
        public U GetByAlternativeKey(Guid _guid)
        {
            if (this.Count != m_AlternativeIndexDictionary.Count)
            {
                this.BuildAlternativeIndex();
            }
            if (m_AlternativeIndexDictionary.ContainsKey(_guid))
            {
                return m_AlternativeIndexDictionary[_guid];
            }
            return default(U);
        }

        /// <summary>
        /// Replaces the index with a fresh one built from all current values.
        /// </summary>
        private void BuildAlternativeIndex()
        {
            m_AlternativeIndexDictionary = new Dictionary<Guid, U>();
            foreach (U value in this.Values)
            {
                this.IndexAlternativeKey(value);
            }
        }

        /// <summary>
        /// Returns True if the alternative key is in the dictionary, otherwise returns False
        /// </summary>
        /// <param name="_guid">
        /// The alternative key
        /// </param>
        public bool ContainsAlternativeKey(Guid _guid)
        {
            // Returns false when no index exists. Otherwise it uses the same size check as
            // GetByAlternativeKey before looking up the key.
            if (m_AlternativeIndexDictionary != null)
            {
                if (this.Count != m_AlternativeIndexDictionary.Count)
                {
                    this.BuildAlternativeIndex();
                }
                return m_AlternativeIndexDictionary.ContainsKey(_guid);
            }
            return false;
        }


        /// <summary>
        /// Builds a new list in the dictionary's enumeration order, so changing the list does not
        /// change the dictionary.
        /// </summary>
        public List<U> GetList()
        {
            List<U> objList = new List<U>();
            foreach (U item in this.Values)
            {
                objList.Add(item);
            }

            return objList;
        }

        public IList<U> GetIList()
        {
            return GetList();
        }

        /// <summary>
        /// Runs only on the first keyed access of a non-empty dictionary. It compares each key with
        /// its item's Guid, treats an exception during the comparison as a mismatch, and rebuilds
        /// through Reindex when any pair differs.
        /// </summary>
        private void CheckReindex()
        {
            if (!m_IsReindexed && this.Count > 0)
            {
                Boolean isReindexNeeded = false;
                try
                {
                    foreach (Guid key in base.Keys)
                    {
                        if (base[key].Guid != key)
                        {
                            isReindexNeeded = true;
                            break;
                        }
                    }
                }
                catch
                {
                    // Exception may occur if trying to access items from dictionary
                    // and they are not of type IBiomeObject
                    isReindexNeeded = true;
                }

                if (isReindexNeeded)
                {
                    this.Reindex();
                }

                m_IsReindexed = true;
            }
        }

        /// <summary>
        /// Purpose of the method was to recreate underlying dictionary after building
        /// dictionary from XML serialization.
        /// </summary>
        public void Reindex()
        {
            lock (m_Lock)
            {
                // Takes a snapshot first because the values cannot be enumerated while Clear and
                // Add change the dictionary. Re-adding keys each item by its own Guid and raises
                // ItemAdded for each, and a later item with a duplicate Guid replaces an earlier
                // one.
                List<U> objList = this.GetList();
                this.Clear();
                foreach (U obj in objList)
                {
                    this.Add(obj);
                }
            }
        }

        #region FrameworkDictionary overrides

        new public U this[Guid _nKey]
        {
            get
            {
                lock (m_Lock)
                {
                    this.CheckReindex();
                    return base[_nKey];
                }
            }

            // Assigns through the base indexer, which adds or replaces without touching the
            // alternative index or raising ItemAdded.
            set
            {
                lock (m_Lock)
                {
                    this.CheckReindex();
                    base[_nKey] = value;
                }
            }
        }

        /// <summary>
        /// Reading with a null key gives default(U), and setting with a null key is ignored. A
        /// non-null key behaves like the Guid indexer.
        /// </summary>
        public U this[Guid? _nKey]
        {
            get
            {
                lock (m_Lock)
                {
                    if (_nKey.HasValue)
                    {
                        this.CheckReindex();
                        return base[_nKey.Value];
                    }
                    return default(U);
                }
            }

            set
            {
                lock (m_Lock)
                {
                    if (_nKey.HasValue)
                    {
                        this.CheckReindex();
                        base[_nKey.Value] = value;
                    }
                }
            }
        }

        new public bool  ContainsKey(Guid _nKey)
        {
 	        lock (m_Lock)
            {
                this.CheckReindex();
                return base.ContainsKey(_nKey);
            }
        }

        /// <summary>
        /// A null key is never contained.
        /// </summary>
        public bool ContainsKey(Guid? _nKey)
        {
            lock (m_Lock)
            {
                if (_nKey.HasValue)
                {
                    this.CheckReindex();
                    return base.ContainsKey(_nKey.Value);
                }
                return false;
            }
        }
        #endregion

        #region Custom methods

        /// <summary>
        /// Looks up a public property of U by name. Unless forced, an already configured
        /// alternative property is kept.
        /// </summary>
        public void SetAlternativeKeyIndex(string _strPropName, bool _bForce = false)
        {
            if (_bForce || AlternativeGuidIndexProperty == null)
            {
                PropertyInfo pi = typeof(U).GetProperty(_strPropName);
                this.AlternativeGuidIndexProperty = pi;
            }
        }

        #endregion
    }
}
