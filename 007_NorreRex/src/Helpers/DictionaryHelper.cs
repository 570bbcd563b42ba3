/*
 * Extension and conversion helpers over Dictionary and BiomeDictionary: lookups with a fallback,
 * finding the first active item, merging or filtering collections by type or parent Guid, and a
 * small binary format for string-to-int maps. The writer stores a count followed by the entries.
 * The reader expects that block at an offset held in an Int64 at the start of the data, and
 * returns the map inverted as int to string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
    public static class DictionaryHelper
    {
        /// <summary>
        /// Returns default(U), such as null or 0, for a missing key instead of throwing.
        /// </summary>
        public static U GetValue<T, U>(this Dictionary<T, U> _dictionary, T _key)
        {
            return GetValue(_dictionary, _key, default);
        }

        public static U GetValue<T, U>(this Dictionary<T, U> _dictionary, T _key, U _default)
        {
            if (_dictionary.ContainsKey(_key))
            {
                return _dictionary[_key];
            }

            return _default;
        }

        /// <summary>
        /// Returns the first item, in the dictionary's enumeration order, whose Active flag is set.
        /// A null dictionary, or one with no active item, gives null.
        /// </summary>
        public static U GetFirstActiveValue<T, U>(this Dictionary<T, U> _dictionary) where U : AbstractObject
        {
            if (_dictionary != null)
            {
                foreach (U item in _dictionary.Values)
                {
                    if (item.Active)
                    {
                        return item;
                    }
                }
            }
            return default(U);
        }

        /// <summary>
        /// Copies only the values of type T from both inputs. A key present in both, with T-typed
        /// values, makes Add throw ArgumentException.
        /// </summary>
        public static Dictionary<TKey, T> MergeDictionaries<TKey, T, U, V>(Dictionary<TKey, U> _firstDictionary, Dictionary<TKey, V> _secondDictionary) where T : class
        {
            var resultDictionary = new Dictionary<TKey, T>();

            foreach (KeyValuePair<TKey, U> item in _firstDictionary)
            {
                if (item.Value is T)
                    resultDictionary.Add(item.Key, item.Value as T);
            }

            foreach (KeyValuePair<TKey, V> item in _secondDictionary)
            {
                if (item.Value is T)
                    resultDictionary.Add(item.Key, item.Value as T);
            }

            return resultDictionary;
        }

        /// <summary>
        /// Keeps only items of type T, adding the first collection's items before the second's;
        /// items of other types are dropped.
        /// </summary>
        public static BiomeDictionary<T> MergeBiomeDictionaries<T, U, V>(BiomeDictionary<U> _firstDictionary, BiomeDictionary<V> _secondDictionary)
            where T : class, IBiomeObject
            where U : IBiomeObject
            where V : IBiomeObject

        {
            var resultDictionary = new BiomeDictionary<T>();

            foreach (U item in _firstDictionary.Values)
            {
                if (item is T)
                    resultDictionary.Add(item as T);
            }

            foreach (V item in _secondDictionary.Values)
            {
                if (item is T)
                    resultDictionary.Add(item as T);
            }

            return resultDictionary;
        }

        /// <summary>
        /// Adds to the existing collection in place, skipping items that are not of type T.
        /// </summary>
        public static void AddToBiomeDictionary<T, U>(this BiomeDictionary<T> _primaryDictionary, BiomeDictionary<U> _secondaryDictionary)
             where T : class, IBiomeObject
            where U : IBiomeObject
        {
            foreach (U item in _secondaryDictionary.Values)
            {
                if (item is T)
                    _primaryDictionary.Add(item as T);
            }
        }
        
        /// <summary>
        /// Returns a new collection holding the items whose ParentObjectGuid equals _parentGuid;
        /// the input is left unchanged.
        /// </summary>
        public static BiomeDictionary<T> GetAllObjectsWithParentGuid<T>(Guid _parentGuid, BiomeDictionary<T> _dictionary)
            where T : IHasParent, IBiomeObject
        {
            var results = new BiomeDictionary<T>();

            foreach (T item in _dictionary.Values)
            {
                if (item.ParentObjectGuid == _parentGuid)
                {
                    results.Add(item);
                }
            }

            return results;
        }

        /// <summary>
        /// Unlike the merge methods, this does not filter: an item that is not a T reaches Add as
        /// null.
        /// </summary>
        public static BiomeDictionary<T> ConvertDictionaryToType<T, U>(BiomeDictionary<U> _inputDictionary)
            where T : class, IBiomeObject
            where U : IBiomeObject
        {
            var resultDictionary = new BiomeDictionary<T>();

            foreach (U item in _inputDictionary.Values)
            {
                resultDictionary.Add(item as T);
            }
            
            return resultDictionary;
        }

        public static BiomeDictionary<T> ConvertToBiomeDictionary<T>(List<T> _inputList)
            where T : IBiomeObject
        {
            var resultDictionary = new BiomeDictionary<T>();

            foreach (T item in _inputList)
            {
                resultDictionary.Add(item);
            }

            return resultDictionary;
        }

        /// <summary>
        /// Write a Quick Observation Dictionary out to a binary-format Stream.
        /// </summary>
        public static void WriteQODictionaryToStream(Dictionary<string, int> _dictionary, Stream _stream)
        {
            // The layout is an Int32 count, then for each entry an Int32 value, an Int32 byte
            // length and the UTF-8 key bytes, all in BitConverter's machine byte order. Example:
            // {"ab": 5} writes 01 00 00 00, 05 00 00 00, 02 00 00 00, 61 62 on a little-endian
            // machine.
            byte[] buffer = BitConverter.GetBytes(_dictionary.Count);

            _stream.Write(buffer, 0, buffer.Length);

            foreach (KeyValuePair<string, int> item in _dictionary)
            {
                buffer = BitConverter.GetBytes(item.Value);

                _stream.Write(buffer, 0, buffer.Length);

                byte[] strBytes = System.Text.Encoding.UTF8.GetBytes(item.Key);

                buffer = BitConverter.GetBytes(strBytes.Length);

                _stream.Write(buffer, 0, buffer.Length);

                _stream.Write(strBytes, 0, strBytes.Length);
            }
        }
        /// <summary>
        /// Read a Quick Observation dictionary Stream that was written out by method: WriteQODictionaryToStream(...)
        /// </summary>
        public static Dictionary<int, string> ReadQODictionaryFromStream(byte[] _data)
        {
            using (MemoryStream memoryStream = new MemoryStream(_data))
            {
                Dictionary<int, string> dictionary = new Dictionary<int, string>();
                // The first 8 bytes hold an Int64 offset to the block written by
                // WriteQODictionaryToStream, which lets that block sit after other data.
                byte[] buffer = new byte[8];

                // Read the dictionary offset into buffer.
                memoryStream.Read(buffer, 0, buffer.Length);

                // Find the offset to the Dictionary location in the Stream.
                long dictionaryOffset = BitConverter.ToInt64(buffer, 0);

                buffer = new byte[4];

                // Jumps past whatever lies between the header and the block.
                memoryStream.Seek(dictionaryOffset, SeekOrigin.Begin);

                // Read the Dictionary count.
                memoryStream.Read(buffer, 0, buffer.Length);

                int dictionaryCount = BitConverter.ToInt32(buffer, 0);

                // The BinaryReader continues from the position just after the count; disposing it
                // also closes memoryStream.
                using (BinaryReader reader = new BinaryReader(memoryStream))
                {
                    for (int i = 0; i < dictionaryCount; i++)
                    {
                        // Each entry is read in the order written: value, key length, key bytes.
                        int keyValue = reader.ReadInt32();
                        int optionLength = reader.ReadInt32();
                        byte[] stringBytes = reader.ReadBytes(optionLength);
                        string option = System.Text.Encoding.UTF8.GetString(stringBytes, 0, stringBytes.Length);

                        // The int becomes the key and the string the value; a repeated int keeps
                        // the last string instead of throwing.
                        dictionary[keyValue] = option;
                    }
                }

                return dictionary;
            }
        }
    }
}
