using NorreRex.Objects.Constants;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace NorreRex.Helpers
{
    public static class BinarySerializationHelper
    {
        #region 'SerializeObjectToArray Methods'
        public static byte[] SerializeObjectToArray<T>(T _obj)
        {
            MemoryStream memSerialized = null;

            try
            {
                // Setup memory stream and formatter
                memSerialized = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter();

                // Serialize the data to be stored and return the raw data
                formatter.Serialize(memSerialized, _obj);
                return memSerialized.ToArray();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return null;
            }
            finally
            {
                if (memSerialized != null)
                {
                    // Close the stream and get rid of the associated memory
                    memSerialized.Close();
                    memSerialized.Dispose();
                }
            }
        }

        public static byte[] SerializeAndCompressObject<T>(T _obj)
        {
            MemoryStream memSerialized = null;

            try
            {
                // Setup memory stream and formatter
                memSerialized = new MemoryStream();
                BinaryFormatter formatter = new BinaryFormatter();

                // Serialize the data to be stored and return the raw data
                formatter.Serialize(memSerialized, _obj);

                return CompressionHelper.Compress(memSerialized.ToArray());
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return null;
            }
            finally
            {
                if (memSerialized != null)
                {
                    // Close the stream and get rid of the associated memory
                    memSerialized.Close();
                    memSerialized.Dispose();
                }
            }
        } 
        #endregion
        #region 'SerializeObject Methods'
        public static byte[] SerializeObject<T>(T _obj)
        {
            // Create a binary formatter 
            BinaryFormatter formatter = new BinaryFormatter();

            // Serialize the object and get byte array
            return SerializeObject<T>(_obj, formatter);

        }

        public static byte[] SerializeObject<T>(T _obj, BinaryFormatter _formatter)
        {
            MemoryStream memSerialized = null;

            try
            {
                // Create a memory stream to store the serialized data into
                memSerialized = new MemoryStream();

                // Serialize the object passed in using the formatter that was passed in
                _formatter.Serialize(memSerialized, _obj);

                // Return the array
                return memSerialized.ToArray();
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                // No binary version, return null
                return null;
            }
            finally
            {
                if (memSerialized != null)
                {
                    // Clean up mem resources.
                    memSerialized.Close();
                    memSerialized.Dispose();
                }
            }
        } 
        #endregion
        #region 'DeSerializeObject Methods'
        public static T DeSerializeObject<T>(byte[] _byteArray)
        {
            if (_byteArray != null)
            {
                // create a new binary formatter
                BinaryFormatter formatter = new BinaryFormatter();

                return DeSerializeObject<T>(_byteArray, formatter);
            }
            else
                return default(T);
        }

        public static T DecompressAndDeserializeObject<T>(byte[] _byteArray)
        {
            if (_byteArray != null)
            {
                byte[] data = CompressionHelper.Decompress(_byteArray);

                BinaryFormatter formatter = new BinaryFormatter();

                return DeSerializeObject<T>(data, formatter);
            }

            return default;
        }

        public static T DeSerializeObject<T>(byte[] _byteArray, BinaryFormatter _formatter)
        {
            MemoryStream memSerialized = null;

            if (_byteArray != null)
            {
                try
                {
                    // get a stream of the serialized object that is passed in. 
                    memSerialized = new MemoryStream(_byteArray);

                    // deserialize the object from the stream and return it as the generic type
                    return (T)_formatter.Deserialize(memSerialized);
                }
                catch (FileNotFoundException)
                {
                    return default(T);
                }
                catch (IOException)
                {
                    return default(T);
                }
                finally
                {
                    if (memSerialized != null)
                    {
                        // Close the stream and get rid of the associated memory
                        memSerialized.Close();
                        memSerialized.Dispose();
                    }
                }
            }
            else
                return default(T);
        }
        #endregion
        #region 'DeserializeObject Methods'
        public static object DeserializeObject(Stream _data)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            try
            {
                return formatter.Deserialize(_data);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        } 
        #endregion
        #region 'Deserialize Stream Methods'
        public static T DeSerializeObject<T>(Stream _data)
        {
            BinaryFormatter formatter = new BinaryFormatter();

            object obj;
            try
            {
                obj = formatter.Deserialize(_data);

                return (T)obj;
            }
            catch (FileNotFoundException)
            {
                return default(T);
            }
            catch (IOException)
            {
                return default(T);
            }
        } 
        #endregion
        #region 'CopyObject Methods'
        public static T CopyObject<T>(T _objectToCopy)
        {
            // Serialize the object that needs to be copied and get byte array
            byte[] copyBitArray = SerializeObjectToArray<T>(_objectToCopy);

            // Desearlize the array back into memory and return it.
            return DeSerializeObject<T>(copyBitArray); 
        } 
        #endregion
    }
}
