/*
 * Keeps two dictionaries in step, m_forward from key to value and m_reverse from value to key, and
 * presents the forward one as an IDictionary. Writes through the indexer, Add, Remove and Clear
 * update both maps, while reads, counts, copying and enumeration use only the forward map. Values
 * must be usable as dictionary keys; when two keys hold the same value, the reverse map keeps only
 * the key written last.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NorreRex.Objects
{
    /// <summary>
    /// A map that can be read both ways: as a dictionary from key to value, and through Reverse
    /// from value to key. Setting a key again replaces its value and its reverse entry.
    /// </summary>
    [Serializable]
    public class BiDictionary<K, V> : IDictionary<K, V>
    {
        private readonly Dictionary<K, V> m_forward = new Dictionary<K, V>();
        private readonly Dictionary<V, K> m_reverse = new Dictionary<V, K>();

        public V this[K _key]
        {
            get { return m_forward[_key]; }
            set
            {
                // Removing first drops the old value's reverse entry: setting key 1 from "a" to
                // "b" leaves Reverse with "b" → 1 and no "a".
                Remove(_key);
                m_forward[_key] = value;
                m_reverse[value] = _key;
            }
        }

        /// <summary>
        /// From value back to key.
        /// </summary>
        public Dictionary<V, K> Reverse
        {
            // This is the live inner map, so changes made through it are not mirrored in the
            // forward map.
            get { return m_reverse; }
        }

        public ICollection<K> Keys { get { return m_forward.Keys; } }
        public ICollection<V> Values { get { return m_forward.Values; } }
        public int Count { get { return m_forward.Count; } }
        public bool IsReadOnly { get { return false; } }

        public void Add(K _key, V _value)
        {
            m_forward.Add(_key, _value);
            // A duplicate key throws in m_forward.Add before m_reverse is touched; a duplicate
            // value instead takes over the earlier key's reverse entry.
            m_reverse[_value] = _key;
        }

        public void Add(KeyValuePair<K, V> _item)
        {
            Add(_item.Key, _item.Value);
        }

        public bool ContainsKey(K _key)
        {
            return m_forward.ContainsKey(_key);
        }

        public bool Contains(KeyValuePair<K, V> _item)
        {
            return ((ICollection<KeyValuePair<K, V>>) m_forward).Contains(_item);
        }

        public bool TryGetValue(K _key, out V _value)
        {
            return m_forward.TryGetValue(_key, out _value);
        }

        public bool Remove(K _key)
        {
            V value;
            if (!m_forward.TryGetValue(_key, out value))
                return false;
            m_forward.Remove(_key);
            K reverseKey;
            // The reverse entry goes only while it still points at this key; if another key later
            // took the same value, that key's entry stays.
            if (m_reverse.TryGetValue(value, out reverseKey) && EqualityComparer<K>.Default.Equals(reverseKey, _key))
                m_reverse.Remove(value);
            return true;
        }

        public bool Remove(KeyValuePair<K, V> _item)
        {
            return Contains(_item) && Remove(_item.Key);
        }

        public void Clear()
        {
            m_forward.Clear();
            m_reverse.Clear();
        }

        public void CopyTo(KeyValuePair<K, V>[] _array, int _index)
        {
            ((ICollection<KeyValuePair<K, V>>) m_forward).CopyTo(_array, _index);
        }

        public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
        {
            return m_forward.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
