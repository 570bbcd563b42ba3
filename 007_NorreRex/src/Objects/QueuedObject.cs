/*
 * Serves as the common record every queueable object saves into and loads from, and converts
 * records to and from a byte form and an XML form. On writing, Add, AddList and AddDictionary pass
 * each value through Normalize, which reduces it to a plain value, a nested record, a list of
 * records or an array of plain values. On reading, the typed getters run values through
 * ConvertValue, and GetObject rebuilds objects from the stored type name through TypeFactory and
 * LoadFromQueuedObject. The byte form tags each value with a ValueCode. The XML form names the
 * same codes and reuses the byte encoding for plain values, so both forms depend on ValueCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// The typed key/value record every object saves itself to and loads itself from. Values are
    /// plain values (primitives, enums as their underlying number, Guid, DateTime, byte[]), nested
    /// records (QueuedObject), lists of records (QueuedObjects) or lists of plain values (object[]).
    /// The type of the object a record stands for is kept under the key QueuedObjectTypeName.
    /// The byte form (optionally compressed) is used for the local store, archives and the wire;
    /// the XML form for the REST agents.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://vendor.example/")]
    public class QueuedObject : Dictionary<string, object>, IXmlSerializable
    {
        /// <summary>
        /// Stored alongside the object's own keys, so an object writing a value under this same key
        /// would overwrite its type name.
        /// </summary>
        public const string TYPENAME = "QueuedObjectTypeName";
        /// <summary>
        /// Holds the items of a list that cannot queue itself; GetObject reads it back only when
        /// the rebuilt instance is an IList.
        /// </summary>
        private const string LIST = "LIST";
        /// <summary>
        /// Used by the pair form of AddDictionary and GetDictionary, with one record holding a Key
        /// and a Value for each entry.
        /// </summary>
        private const string KEY = "Key";
        private const string VALUE = "Value";

        public QueuedObject()
        {
        }

        /// <summary>
        /// Dictionary implements ISerializable, so a [Serializable] subclass needs this constructor
        /// to be deserialized by the runtime formatter.
        /// </summary>
        protected QueuedObject(SerializationInfo _info, StreamingContext _context)
            : base(_info, _context)
        {
        }

        #region Type name
        public string QueuedObjectTypeName
        {
            // Returns null both when the key is missing and when the stored value is not a string.
            get { return ContainsKey(TYPENAME) ? this[TYPENAME] as string : null; }
            set { this[TYPENAME] = value; }
        }

        public void SetTypeName(Type _type)
        {
            // The name written here is what GetObject later passes to TypeFactory.GetType, so the
            // two must agree on the format.
            QueuedObjectTypeName = TypeHelper.GetPortableTypeName(_type);
        }
        #endregion

        #region Writing
        /// <summary>
        /// Adds or replaces a value. Objects that can queue themselves are stored as their record,
        /// enums as their underlying number and other lists as records holding a LIST of values.
        /// </summary>
        public new void Add(string _key, object _value)
        {
            // Hides Dictionary.Add: it replaces an existing key instead of throwing on a
            // duplicate. A call made through a Dictionary<string, object> reference reaches the
            // base Add and skips normalization.
            this[_key] = Normalize(_value, false);
        }

        public void AddList<T>(string _key, IEnumerable<T> _list)
        {
            // A null list is stored as null; GetList returns an empty list for it, so null and
            // empty load the same way.
            this[_key] = _list == null ? null : NormalizeList(_list, false);
        }

        public void AddDictionary<U>(string _key, BiomeDictionary<U> _dictionary, bool _deep = false) where U : IBiomeObject
        {
            // Only the values are written, and the keys are dropped. _deep lets items that
            // implement IDeepQueueSerializable write their deep record instead of the normal one.
            this[_key] = _dictionary == null ? null : NormalizeList(_dictionary.Values, _deep);
        }

        public void AddDictionary<K, V>(string _key, IDictionary<K, V> _dictionary)
        {
            if (_dictionary == null)
            {
                this[_key] = null;
                return;
            }
            // Example: {"a": "1"} becomes a record list holding one record {Key: "a", Value: "1"};
            // keys and values go through Add, so they are normalized like any other value.
            QueuedObjects entries = new QueuedObjects();
            foreach (KeyValuePair<K, V> kvp in _dictionary)
            {
                QueuedObject entry = new QueuedObject();
                entry.Add(KEY, kvp.Key);
                entry.Add(VALUE, kvp.Value);
                entries.Add(entry);
            }
            this[_key] = entries;
        }

        private static object NormalizeList(IEnumerable _list, bool _deep)
        {
            List<object> values = new List<object>();
            // Nulls leave the flag unchanged, so a list of records with gaps still counts as
            // records.
            bool records = true;
            foreach (object item in _list)
            {
                object value = Normalize(item, _deep);
                if (value != null && !(value is QueuedObject))
                    records = false;
                values.Add(value);
            }
            // The && binds before the ||. Example: a List<Setting> holding one setting gives
            // QueuedObjects; an empty List<Setting> also gives an empty QueuedObjects through
            // IsRecordType; List<int> {1, 2} gives object[] {1, 2}; a List<object> mixing a record
            // with a string gives object[].
            if (records && values.Count > 0 || IsRecordType(_list.GetType()))
            {
                QueuedObjects qos = new QueuedObjects();
                foreach (object value in values)
                    qos.Add((QueuedObject) value);
                return qos;
            }
            return values.ToArray();
        }

        /// <summary>
        /// A list whose element type is not a plain value is kept as records even when empty.
        /// </summary>
        private static bool IsRecordType(Type _listType)
        {
            // A type that is neither an array nor generic, such as ArrayList, has no known element
            // type and is never forced into records.
            Type element = null;
            if (_listType.IsArray)
                element = _listType.GetElementType();
            else if (_listType.IsGenericType)
                element = _listType.GetGenericArguments()[_listType.GetGenericArguments().Length - 1];
            // Nullable element types are unwrapped first, and object is excluded because it can
            // hold plain values as well as records.
            return element != null && !IsPlainType(Nullable.GetUnderlyingType(element) ?? element) && element != typeof(object);
        }

        private static bool IsPlainType(Type _type)
        {
            // Also used by IsRecordType, which is why byte[] is listed here even though Normalize
            // returns byte[] before calling this.
            return _type.IsPrimitive || _type.IsEnum || _type == typeof(string) || _type == typeof(Guid) ||
                _type == typeof(DateTime) || _type == typeof(TimeSpan) || _type == typeof(decimal) || _type == typeof(byte[]);
        }

        private static object Normalize(object _value, bool _deep)
        {
            // Strings and byte[] are caught here because both are enumerable and would otherwise
            // be wrapped as list records further down.
            if (_value == null || _value is QueuedObject || _value is QueuedObjects || _value is string || _value is byte[])
                return _value;
            Type type = _value.GetType();
            if (type.IsEnum)
                return Convert.ChangeType(_value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture);
            if (IsPlainType(type))
                return _value;
            if (_deep && _value is IDeepQueueSerializable)
                return ((IDeepQueueSerializable) _value).GetDeepQueuedObject();
            // This comes before the IEnumerable check, so a collection that queues itself, such as
            // PropertyUsage, keeps its own record format.
            if (_value is IQueueSerializable)
                return ((IQueueSerializable) _value).GetQueuedObject();
            if (_value is IEnumerable)
            {
                // Lists that cannot queue themselves (Line, plain lists) become a typed record
                // holding their items, so GetObject can rebuild them.
                QueuedObject qo = new QueuedObject();
                qo.SetTypeName(type);
                qo[LIST] = NormalizeList((IEnumerable) _value, _deep);
                return qo;
            }
            // Other values stay as they are; the byte form sends them through the Serialized code.
            return _value;
        }
        #endregion

        #region Reading
        public object Get(string _key)
        {
            object value;
            // A missing key and a stored null both give null, so the typed getters cannot tell
            // them apart; GetString with a default uses ContainsKey for that.
            return TryGetValue(_key, out value) ? value : null;
        }

        /// <summary>
        /// A nested record comes back as the object it was written from.
        /// </summary>
        public object GetObject(string _key)
        {
            object value = Get(_key);
            // Non-record values come back raw, for example an enum as its stored number.
            return value is QueuedObject ? GetObject((QueuedObject) value) : value;
        }

        public T GetObject<T>(string _key)
        {
            return ConvertValue<T>(Get(_key));
        }

        /// <summary>
        /// The value as the given type (an enum stored as its number comes back as the enum).
        /// </summary>
        public object GetObject(string _key, Type _type)
        {
            return ConvertValue(Get(_key), _type);
        }

        public string GetString(string _key)
        {
            object value = Get(_key);
            // Any stored value is turned into text with the invariant culture; for example the
            // double 1.5 gives "1.5" whatever the device's culture is.
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public string GetString(string _key, string _default)
        {
            // The default applies only when the key is absent; a key that holds null still returns
            // null.
            return ContainsKey(_key) ? GetString(_key) : _default;
        }

        /// <summary>
        /// Each typed getter returns its default when the key is missing or null, and otherwise
        /// converts the value: GetInt on a missing key gives 0, and a stored Int64 read with GetInt
        /// is narrowed, throwing OverflowException when it does not fit.
        /// </summary>
        public Guid GetGuid(string _key) { return GetValue<Guid>(_key, Guid.Empty); }
        public Guid GetGuid(string _key, Guid _default) { return GetValue<Guid>(_key, _default); }
        public int GetInt(string _key) { return GetValue<int>(_key, 0); }
        public int GetInt(string _key, int _default) { return GetValue<int>(_key, _default); }
        public bool GetBool(string _key) { return GetValue<bool>(_key, false); }
        public bool GetBool(string _key, bool _default) { return GetValue<bool>(_key, _default); }
        public ulong GetULong(string _key) { return GetValue<ulong>(_key, 0); }
        public ulong GetULong(string _key, ulong _default) { return GetValue<ulong>(_key, _default); }
        public long GetLong(string _key) { return GetValue<long>(_key, 0); }
        public long GetLong(string _key, long _default) { return GetValue<long>(_key, _default); }
        public double GetDouble(string _key) { return GetValue<double>(_key, 0); }
        public double GetDouble(string _key, double _default) { return GetValue<double>(_key, _default); }
        public float GetFloat(string _key) { return GetValue<float>(_key, 0); }
        public float GetFloat(string _key, float _default) { return GetValue<float>(_key, _default); }
        public DateTime GetDate(string _key) { return GetValue<DateTime>(_key, DateTime.MinValue); }
        public DateTime GetDate(string _key, DateTime _default) { return GetValue<DateTime>(_key, _default); }
        public byte[] GetByteArray(string _key) { return Get(_key) as byte[]; }

        /// <summary>
        /// Enums are read through ConvertValue, so both the stored number and a member name given
        /// as text are accepted.
        /// </summary>
        public T GetEnum<T>(string _key) where T : struct { return GetValue<T>(_key, default(T)); }
        public T GetEnum<T>(string _key, T _default) where T : struct { return GetValue<T>(_key, _default); }

        /// <summary>
        /// These return null for a missing or null value instead of a default, so the caller can
        /// tell "not stored" from zero.
        /// </summary>
        public Guid? GetNullableGuid(string _key) { return GetNullable<Guid>(_key); }
        public int? GetNullableInt(string _key) { return GetNullable<int>(_key); }
        public long? GetNullableLong(string _key) { return GetNullable<long>(_key); }
        public double? GetNullableDouble(string _key) { return GetNullable<double>(_key); }
        public DateTime? GetNullableDate(string _key) { return GetNullable<DateTime>(_key); }
        public bool? GetNullableBool(string _key) { return GetNullable<bool>(_key); }
        public T? GetNullableEnum<T>(string _key) where T : struct { return GetNullable<T>(_key); }

        private T GetValue<T>(string _key, T _default)
        {
            object value = Get(_key);
            return value == null ? _default : ConvertValue<T>(value);
        }

        private T? GetNullable<T>(string _key) where T : struct
        {
            object value = Get(_key);
            return value == null ? (T?) null : ConvertValue<T>(value);
        }

        public List<T> GetList<T>(string _key)
        {
            object value = Get(_key);
            // A missing or null value gives an empty list, never null.
            if (value == null)
                return new List<T>();
            List<T> list = new List<T>();
            // Each item is converted separately: records are rebuilt into objects and numbers
            // become the asked type, for example the stored int 3 becomes DataLayerTypes member 3.
            foreach (object item in (IEnumerable) value)
                list.Add(ConvertValue<T>(item));
            return list;
        }

        public BiomeDictionary<U> GetDictionary<U>(string _key) where U : IBiomeObject
        {
            BiomeDictionary<U> dictionary = new BiomeDictionary<U>();
            foreach (U item in GetList<U>(_key))
            {
                // Items stored as null are skipped instead of being added to the dictionary.
                if (item != null)
                    dictionary.Add(item);
            }
            return dictionary;
        }

        public Dictionary<K, V> GetDictionary<K, V>(string _key)
        {
            Dictionary<K, V> dictionary = new Dictionary<K, V>();
            // Anything other than a record list, including null or a missing key, gives an empty
            // dictionary.
            QueuedObjects entries = Get(_key) as QueuedObjects;
            if (entries != null)
            {
                foreach (QueuedObject entry in entries)
                    dictionary[entry.GetObject<K>(KEY)] = entry.GetObject<V>(VALUE);
            }
            return dictionary;
        }

        public BlobPointerDictionary GetBlobPointerDictionary(string _key)
        {
            BlobPointerDictionary dictionary = new BlobPointerDictionary();
            dictionary.AddRange(GetList<BlobPointer>(_key));
            return dictionary;
        }

        public ISpatialObject GetSpatialObject(string _key)
        {
            // Only a stored record is rebuilt into a spatial object; a plain value or a missing
            // key gives null.
            return GetObject(_key) is QueuedObject ? GetObject<ISpatialObject>(_key) : null;
        }

        /// <summary>
        /// Turns a stored value into the asked type: records are rebuilt through their type name,
        /// numbers and enums are converted, Guids and dates may also come as text.
        /// </summary>
        private static T ConvertValue<T>(object _value)
        {
            return (T) ConvertValue(_value, typeof(T));
        }

        private static object ConvertValue(object _value, Type _type)
        {
            // Null becomes the default of a non-nullable value type (0, false, Guid.Empty) and
            // stays null for reference and nullable types.
            if (_value == null)
                return _type.IsValueType && Nullable.GetUnderlyingType(_type) == null ? Activator.CreateInstance(_type) : null;
            // A record is rebuilt unless the caller asks for QueuedObject itself or a base type of
            // it; asking for object therefore returns the raw record, while the one-argument
            // GetObject rebuilds it.
            if (_value is QueuedObject && !_type.IsAssignableFrom(typeof(QueuedObject)))
                return GetObject((QueuedObject) _value);
            if (_type.IsInstanceOfType(_value))
                return _value;
            // Nullable targets are unwrapped, so int? converts like int.
            Type target = Nullable.GetUnderlyingType(_type) ?? _type;
            if (target.IsEnum)
            {
                // Text is parsed case-insensitively; a number is first brought to the enum's
                // underlying type, so a stored Int64 2 read as an int-based enum becomes the
                // member with value 2.
                if (_value is string)
                    return Enum.Parse(target, (string) _value, true);
                return Enum.ToObject(target, Convert.ChangeType(_value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }
            if (target == typeof(Guid))
                return _value is byte[] ? new Guid((byte[]) _value) : new Guid(_value.ToString());
            if (target == typeof(DateTime) && _value is string)
                return DateTime.Parse((string) _value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            if (target == typeof(TimeSpan) && _value is string)
                return TimeSpan.Parse((string) _value, CultureInfo.InvariantCulture);
            if (target == typeof(string))
                return Convert.ToString(_value, CultureInfo.InvariantCulture);
            // Everything else goes through Convert.ChangeType; for example the stored Int32 5 read
            // as double gives 5.0, and the string "1.5" read as double gives 1.5.
            return Convert.ChangeType(_value, target, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Objects
        /// <summary>
        /// Builds the object a record stands for, from the type named in the record.
        /// </summary>
        public static object GetObject(QueuedObject _queuedObject)
        {
            if (_queuedObject == null)
                return null;
            string typeName = _queuedObject.QueuedObjectTypeName;
            // A missing name and a name that TypeFactory cannot resolve both end in
            // TypeLoadException.
            Type type = String.IsNullOrEmpty(typeName) ? null : TypeFactory.GetType(typeName);
            if (type == null)
                throw new TypeLoadException(string.Format("Unable to locate type ({0}) of a QueuedObject.", typeName));

            // nonPublic is true, so types whose parameterless constructor is protected or private
            // can still be rebuilt.
            object instance = Activator.CreateInstance(type, true);
            if (instance is IQueueSerializable)
            {
                ((IQueueSerializable) instance).LoadFromQueuedObject(_queuedObject);
            }
            else if (instance is IList && _queuedObject.ContainsKey(LIST))
            {
                // Starts from the type's first generic argument, then lets any List<T> among the
                // base types override it, so a non-generic class deriving from List<T> still
                // converts its items to T.
                Type element = type.IsGenericType ? type.GetGenericArguments()[0] : null;
                foreach (Type baseType in EnumerateBases(type))
                {
                    if (baseType.IsGenericType && baseType.GetGenericTypeDefinition() == typeof(List<>))
                        element = baseType.GetGenericArguments()[0];
                }
                foreach (object item in (IEnumerable) _queuedObject[LIST])
                    ((IList) instance).Add(element == null ? item : ConvertValue(item, element));
            }
            // An instance that is neither IQueueSerializable nor a list with stored items comes
            // back freshly constructed, with no values loaded.
            return instance;
        }

        private static IEnumerable<Type> EnumerateBases(Type _type)
        {
            // Starts with the type itself, so a type that is List<T> directly is also matched.
            for (Type t = _type; t != null; t = t.BaseType)
                yield return t;
        }

        public static T GetObject<T>(QueuedObject _queuedObject)
        {
            return (T) GetObject(_queuedObject);
        }

        public static T DeserializeAndGetObject<T>(byte[] _data, bool _compressed)
        {
            // The compressed flag must match the one used when writing, or the bytes will not
            // decode.
            return GetObject<T>(DeserializeFromBytes(_data, _compressed));
        }
        #endregion

        #region Byte form
        /// <summary>
        /// These numbers are the tag bytes of the byte form: Null is 0 and each following name
        /// takes the next number, so inserting or reordering names changes stored data. The XML
        /// form stores the names, so renaming one changes that form instead.
        /// </summary>
        private enum ValueCode : byte
        {
            Null = 0, String, Bool, Byte, SByte, Int16, UInt16, Int32, UInt32, Int64, UInt64, Single, Double,
            Decimal, Char, Guid, DateTime, TimeSpan, Bytes, Record, Records, Values, Serialized
        }

        public byte[] SerializeToBytes(bool _compress = false)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    // The writer is disposed before ToArray so its output is flushed;
                    // MemoryStream.ToArray still works after the stream is closed.
                    Write(writer, this);
                }
                byte[] data = stream.ToArray();
                return _compress ? CompressionHelper.Compress(data) : data;
            }
        }

        public static QueuedObject DeserializeFromBytes(byte[] _data, bool _compressed = false)
        {
            // A null input gives a null record instead of an exception.
            if (_data == null)
                return null;
            if (_compressed)
                _data = CompressionHelper.Decompress(_data);
            using (BinaryReader reader = new BinaryReader(new MemoryStream(_data)))
            {
                return ReadRecord(reader);
            }
        }

        private static void Write(BinaryWriter _writer, QueuedObject _qo)
        {
            // Layout: the entry count as Int32, then for each entry its key as a length-prefixed
            // string followed by its tagged value.
            _writer.Write(_qo.Count);
            foreach (KeyValuePair<string, object> kvp in _qo)
            {
                _writer.Write(kvp.Key);
                WriteValue(_writer, kvp.Value);
            }
        }

        private static void WriteValue(BinaryWriter _writer, object _value)
        {
            if (_value == null) { _writer.Write((byte) ValueCode.Null); return; }
            // An enum placed directly through the indexer bypasses Add, so it is normalized here
            // and tagged by its underlying number type.
            if (_value.GetType().IsEnum) _value = Normalize(_value, false);
            // TypeCode covers the primitives, string, decimal and DateTime; Guid, TimeSpan and
            // arrays report Object and are handled after the switch.
            switch (Type.GetTypeCode(_value.GetType()))
            {
                case TypeCode.String: _writer.Write((byte) ValueCode.String); _writer.Write((string) _value); return;
                case TypeCode.Boolean: _writer.Write((byte) ValueCode.Bool); _writer.Write((bool) _value); return;
                case TypeCode.Byte: _writer.Write((byte) ValueCode.Byte); _writer.Write((byte) _value); return;
                case TypeCode.SByte: _writer.Write((byte) ValueCode.SByte); _writer.Write((sbyte) _value); return;
                case TypeCode.Int16: _writer.Write((byte) ValueCode.Int16); _writer.Write((short) _value); return;
                case TypeCode.UInt16: _writer.Write((byte) ValueCode.UInt16); _writer.Write((ushort) _value); return;
                case TypeCode.Int32: _writer.Write((byte) ValueCode.Int32); _writer.Write((int) _value); return;
                case TypeCode.UInt32: _writer.Write((byte) ValueCode.UInt32); _writer.Write((uint) _value); return;
                case TypeCode.Int64: _writer.Write((byte) ValueCode.Int64); _writer.Write((long) _value); return;
                case TypeCode.UInt64: _writer.Write((byte) ValueCode.UInt64); _writer.Write((ulong) _value); return;
                case TypeCode.Single: _writer.Write((byte) ValueCode.Single); _writer.Write((float) _value); return;
                case TypeCode.Double: _writer.Write((byte) ValueCode.Double); _writer.Write((double) _value); return;
                case TypeCode.Decimal: _writer.Write((byte) ValueCode.Decimal); _writer.Write((decimal) _value); return;
                case TypeCode.Char: _writer.Write((byte) ValueCode.Char); _writer.Write((char) _value); return;
                // ToBinary keeps the DateTime Kind, and ReadValue restores it with FromBinary.
                case TypeCode.DateTime: _writer.Write((byte) ValueCode.DateTime); _writer.Write(((DateTime) _value).ToBinary()); return;
            }
            if (_value is Guid) { _writer.Write((byte) ValueCode.Guid); _writer.Write(((Guid) _value).ToByteArray()); return; }
            if (_value is TimeSpan) { _writer.Write((byte) ValueCode.TimeSpan); _writer.Write(((TimeSpan) _value).Ticks); return; }
            if (_value is byte[])
            {
                _writer.Write((byte) ValueCode.Bytes);
                // The length comes first so the reader knows how many bytes to take.
                _writer.Write(((byte[]) _value).Length);
                _writer.Write((byte[]) _value);
                return;
            }
            if (_value is QueuedObject) { _writer.Write((byte) ValueCode.Record); Write(_writer, (QueuedObject) _value); return; }
            if (_value is QueuedObjects)
            {
                _writer.Write((byte) ValueCode.Records);
                _writer.Write(((QueuedObjects) _value).Count);
                // Each record goes through WriteValue and so carries its own Record tag, which
                // ReadValue expects before the cast.
                foreach (QueuedObject qo in (QueuedObjects) _value)
                    WriteValue(_writer, qo);
                return;
            }
            if (_value is object[])
            {
                _writer.Write((byte) ValueCode.Values);
                _writer.Write(((object[]) _value).Length);
                foreach (object item in (object[]) _value)
                    WriteValue(_writer, item);
                return;
            }
            // Anything else a caller put in directly travels in the framework's binary form.
            byte[] serialized;
            using (MemoryStream stream = new MemoryStream())
            {
                // The value's type must be serializable by BinaryFormatter or this throws, and the
                // same type must be loadable when the bytes are read back.
                new BinaryFormatter().Serialize(stream, _value);
                serialized = stream.ToArray();
            }
            _writer.Write((byte) ValueCode.Serialized);
            _writer.Write(serialized.Length);
            _writer.Write(serialized);
        }

        private static QueuedObject ReadRecord(BinaryReader _reader)
        {
            QueuedObject qo = new QueuedObject();
            int count = _reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string key = _reader.ReadString();
                // If the data repeats a key, the later value replaces the earlier one.
                qo[key] = ReadValue(_reader);
            }
            return qo;
        }

        private static object ReadValue(BinaryReader _reader)
        {
            // The tag is read first and picks how many following bytes belong to the value.
            ValueCode code = (ValueCode) _reader.ReadByte();
            switch (code)
            {
                case ValueCode.Null: return null;
                case ValueCode.String: return _reader.ReadString();
                case ValueCode.Bool: return _reader.ReadBoolean();
                case ValueCode.Byte: return _reader.ReadByte();
                case ValueCode.SByte: return _reader.ReadSByte();
                case ValueCode.Int16: return _reader.ReadInt16();
                case ValueCode.UInt16: return _reader.ReadUInt16();
                case ValueCode.Int32: return _reader.ReadInt32();
                case ValueCode.UInt32: return _reader.ReadUInt32();
                case ValueCode.Int64: return _reader.ReadInt64();
                case ValueCode.UInt64: return _reader.ReadUInt64();
                case ValueCode.Single: return _reader.ReadSingle();
                case ValueCode.Double: return _reader.ReadDouble();
                case ValueCode.Decimal: return _reader.ReadDecimal();
                case ValueCode.Char: return _reader.ReadChar();
                case ValueCode.Guid: return new Guid(_reader.ReadBytes(16));
                case ValueCode.DateTime: return DateTime.FromBinary(_reader.ReadInt64());
                case ValueCode.TimeSpan: return new TimeSpan(_reader.ReadInt64());
                case ValueCode.Bytes: return _reader.ReadBytes(_reader.ReadInt32());
                case ValueCode.Record: return ReadRecord(_reader);
                case ValueCode.Records:
                {
                    QueuedObjects qos = new QueuedObjects();
                    int count = _reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                        qos.Add((QueuedObject) ReadValue(_reader));
                    return qos;
                }
                case ValueCode.Values:
                {
                    object[] values = new object[_reader.ReadInt32()];
                    for (int i = 0; i < values.Length; i++)
                        values[i] = ReadValue(_reader);
                    return values;
                }
                case ValueCode.Serialized:
                    using (MemoryStream stream = new MemoryStream(_reader.ReadBytes(_reader.ReadInt32())))
                    {
                        return new BinaryFormatter().Deserialize(stream);
                    }
            }
            // Reached for any tag byte past Serialized, for example data that was written
            // compressed but read without the compressed flag.
            throw new InvalidDataException(string.Format("Unknown QueuedObject value code {0}.", code));
        }
        #endregion

        #region XML form
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Each value is an element named V with its key in the attribute k and its kind (the
        /// byte form's value code) in t. Records nest their values, lists nest V elements.
        /// </summary>
        public void WriteXml(XmlWriter _writer)
        {
            // No wrapper attributes are written; the type name travels as the ordinary TYPENAME
            // entry.
            foreach (KeyValuePair<string, object> kvp in this)
            {
                WriteXmlValue(_writer, kvp.Key, kvp.Value);
            }
        }

        private static void WriteXmlValue(XmlWriter _writer, string _key, object _value)
        {
            _writer.WriteStartElement("V");
            // Items inside a list have no key, so they are written without k.
            if (_key != null)
                _writer.WriteAttributeString("k", _key);
            if (_value is QueuedObject)
            {
                _writer.WriteAttributeString("t", ValueCode.Record.ToString());
                ((QueuedObject) _value).WriteXml(_writer);
            }
            else if (_value is QueuedObjects || _value is object[])
            {
                // t holds the code's name, for example "Records" or "Values", and the items follow
                // as nested V elements.
                _writer.WriteAttributeString("t", (_value is QueuedObjects ? ValueCode.Records : ValueCode.Values).ToString());
                foreach (object item in (IEnumerable) _value)
                    WriteXmlValue(_writer, null, item);
            }
            else
            {
                // Plain values share the byte form: its value code names the kind, the text holds
                // the value in base64, so every kind (and every character) comes back unchanged.
                using (MemoryStream stream = new MemoryStream())
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        WriteValue(writer, _value);
                    }
                    byte[] data = stream.ToArray();
                    // The first byte of the encoding is the tag, which goes into t by name, and
                    // the rest goes into b. Example: the int 5 encodes as the Int32 tag and 05 00
                    // 00 00, giving t="Int32" and b="BQAAAA==". A null has only the tag, so its b
                    // is empty.
                    _writer.WriteAttributeString("t", ((ValueCode) data[0]).ToString());
                    // Only strings can take this path; a string such as "abc" is written as
                    // element text, while " abc" or one containing a carriage return goes into b
                    // as the length-prefixed byte form.
                    if (IsPlainText(_value as string))
                        _writer.WriteString((string) _value);
                    else
                        _writer.WriteAttributeString("b", Convert.ToBase64String(data, 1, data.Length - 1));
                }
            }
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Text that XML carries unchanged: valid characters, no carriage return and no white space
        /// at either end (readers may drop it).
        /// </summary>
        private static bool IsPlainText(string _text)
        {
            // The text must survive Trim unchanged, contain no carriage return, and lose nothing
            // when invalid XML characters are stripped.
            return _text != null && _text.Trim() == _text && _text.IndexOf('\r') < 0 &&
                XmlSerializationHelper.StripNonValidXMLCharacters(_text) == _text;
        }

        public void ReadXml(XmlReader _reader)
        {
            // Clearing first means reading into a used record does not keep stale keys.
            Clear();
            bool empty = _reader.IsEmptyElement;
            // Consumes the wrapper element; an empty wrapper means a record with no values.
            _reader.ReadStartElement();
            if (empty)
                return;
            _reader.MoveToContent();
            while (_reader.NodeType == XmlNodeType.Element)
            {
                // The key is read while the reader is still on the V element, before ReadXmlValue
                // moves past it.
                string key = _reader.GetAttribute("k");
                this[key] = ReadXmlValue(_reader);
                _reader.MoveToContent();
            }
            _reader.ReadEndElement();
        }

        private static object ReadXmlValue(XmlReader _reader)
        {
            // The t attribute must hold an exact ValueCode name; a missing or unknown name makes
            // this throw.
            ValueCode code = (ValueCode) Enum.Parse(typeof(ValueCode), _reader.GetAttribute("t"));
            string base64 = _reader.GetAttribute("b");
            object value = null;
            if (code == ValueCode.Record)
            {
                QueuedObject qo = new QueuedObject();
                // The nested ReadXml consumes this V element's start and end tags itself.
                qo.ReadXml(_reader);
                return qo;
            }
            if (code == ValueCode.Records || code == ValueCode.Values)
            {
                List<object> items = new List<object>();
                bool empty = _reader.IsEmptyElement;
                _reader.ReadStartElement();
                if (!empty)
                {
                    _reader.MoveToContent();
                    while (_reader.NodeType == XmlNodeType.Element)
                    {
                        items.Add(ReadXmlValue(_reader));
                        _reader.MoveToContent();
                    }
                    _reader.ReadEndElement();
                }
                // Both kinds are read the same way and differ only in the collection returned; a
                // Records list expects every item to be a record.
                if (code == ValueCode.Values)
                    return items.ToArray();
                QueuedObjects qos = new QueuedObjects();
                foreach (object item in items)
                    qos.Add((QueuedObject) item);
                return qos;
            }
            if (code == ValueCode.String && base64 == null)
            {
                // A string without b is the element text itself, and reading it consumes the
                // element.
                value = _reader.ReadElementContentAsString();
                return value;
            }
            // The tag is put back in front of the decoded bytes so ReadValue decodes each plain
            // value exactly as in the byte form. A missing or empty b gives only the tag, which
            // for Null yields null.
            byte[] data = Convert.FromBase64String(base64 ?? String.Empty);
            byte[] coded = new byte[data.Length + 1];
            coded[0] = (byte) code;
            Buffer.BlockCopy(data, 0, coded, 1, data.Length);
            using (BinaryReader reader = new BinaryReader(new MemoryStream(coded)))
            {
                value = ReadValue(reader);
            }
            // Moves past this V element so the caller's loop continues with the next sibling.
            _reader.Skip();
            return value;
        }
        #endregion
    }
}
