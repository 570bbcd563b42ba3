/*
 * Converts objects to and from XML with XmlSerializer, mostly bound to DEFAULT_NAMESPACE, as byte
 * arrays, UTF-8 strings or streams, and reads typed child-element values from XmlElement nodes.
 * Blob pointer dictionaries travel as Base64-encoded serialized XML inside a BlobPointers element;
 * WriteBlobPointers writes it and GetBlobPointers reads it back. Failure handling differs between
 * overloads: some log and return null, empty or default, some catch only IO exceptions, and
 * SerializeObject(Type, object) logs and rethrows. StripNonValidXMLCharacters and MakeReadableXML
 * clean and indent raw XML text.
 */
using NorreRex.Factories;
using NorreRex.Objects;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace NorreRex.Helpers
{


	public class XmlSerializationHelper
	{
		/// <summary>
		/// Default namespace given to every XmlSerializer this class creates, except when a caller
		/// passes _includeNamespace as false.
		/// </summary>
		public const string DEFAULT_NAMESPACE = "http://vendor.example/";

		#region Serialization and Deserialization

		/// <summary>
		/// Returns the UTF-8 XML as bytes, or null after logging if serialization fails.
		/// </summary>
		public static byte[] SerializeObjectToArray<T>( T obj )
		{
			MemoryStream memoryStream = null;

			try
			{
				memoryStream = new MemoryStream();

				XmlSerializer xs = new XmlSerializer( typeof( T ) , DEFAULT_NAMESPACE );

				using ( XmlTextWriter xmlTextWriter = new XmlTextWriter( memoryStream , Encoding.UTF8 ) )
				{
					xs.Serialize( xmlTextWriter , obj );
					memoryStream = (MemoryStream)xmlTextWriter.BaseStream;

					return memoryStream.ToArray();
				}
			}
			catch ( Exception e )
			{
				TraceFileHelper.Exception( e );
				return default( byte[] );
			}
			finally
			{
				if ( memoryStream != null )
				{
					memoryStream.Close();
					memoryStream.Dispose();
				}
			}
		}
        /// <summary>
        /// With _includeNamespace false the serializer has no default namespace, and _indent turns
        /// on indented output. Failures are logged and return string.Empty.
        /// </summary>
        public static string SerializeObject<T>( T _obj , bool _includeNamespace = true , bool _indent = false )
        {
            try
            {
                var memoryStream = new MemoryStream();

                var xs = _includeNamespace ? new XmlSerializer( typeof( T ) , DEFAULT_NAMESPACE ) : new XmlSerializer( typeof( T ) );

                string result;
                using ( XmlTextWriter xmlTextWriter = new XmlTextWriter( memoryStream , Encoding.UTF8 ) )
                {
                    if ( _indent )
                    {
                        xmlTextWriter.Formatting = Formatting.Indented;
                    }

                    xs.Serialize( xmlTextWriter , _obj );
                    result = UTF8ByteArrayToString( ( (MemoryStream)xmlTextWriter.BaseStream ).ToArray() );
                }

                return result;
            }
            catch ( Exception ex )
            {
                TraceFileHelper.Exception( ex );
                return string.Empty;
            }
        }
		/// <summary>
		/// Uses the caller's serializer, so its namespace and type settings apply. Failures are
		/// logged and return string.Empty.
		/// </summary>
		public static string SerializeObject<T>( T obj , XmlSerializer xs )
		{
			MemoryStream memoryStream = null;

			try
			{
				memoryStream = new MemoryStream();
				string result;
				using ( XmlTextWriter xmlTextWriter = new XmlTextWriter( memoryStream , Encoding.UTF8 ) )
				{
					xs.Serialize( xmlTextWriter , obj );
					memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
					result = UTF8ByteArrayToString( memoryStream.ToArray() );
				}
				return result;
			}
			catch ( Exception ex )
			{
				TraceFileHelper.Exception( ex );
				return string.Empty;
			}
			finally
			{
				if ( memoryStream != null )
				{
					memoryStream.Close();
					memoryStream.Dispose();
				}
			}
		}
		/// <summary>
		/// Builds a serializer with or without DEFAULT_NAMESPACE and delegates to the XmlSerializer
		/// overload.
		/// </summary>
		public static T DeSerializeObject<T>( string xml , bool _includeNamespace = true )
		{
			var xmlSerializer = _includeNamespace ? new XmlSerializer( typeof( T ) , DEFAULT_NAMESPACE ) : new XmlSerializer( typeof( T ) );
			return DeSerializeObject<T>( xml , xmlSerializer );
		}
		public static T DeSerializeObject<T>( byte[] xmlArray )
		{
			XmlSerializer xmlSerializer = new XmlSerializer( typeof( T ) , DEFAULT_NAMESPACE );
			return DeSerializeObject<T>( xmlArray , xmlSerializer );
		}
		/// <summary>
		/// A null string gives default(T). Only FileNotFoundException and IOException become
		/// default(T); other exceptions, such as the InvalidOperationException XmlSerializer throws
		/// for malformed XML, reach the caller.
		/// </summary>
		public static T DeSerializeObject<T>( string xml , XmlSerializer xmlSerializer )
		{
			MemoryStream memoryStream = null;

			try
			{
				byte[] xmlArray = StringToUTF8ByteArray( xml );
				if ( xmlArray != null )
				{
					memoryStream = new MemoryStream( xmlArray );
					var result = (T)xmlSerializer.Deserialize( memoryStream );
					return result;
				}
				return default( T );
			}
			catch ( FileNotFoundException )
			{
				return default( T );
			}
			catch ( IOException )
			{
				return default( T );
			}
			finally
			{
				if ( memoryStream != null )
				{
					memoryStream.Close();
					memoryStream.Dispose();
				}
			}
		}
		/// <summary>
		/// Same exception rule as the string overload. A null array makes the MemoryStream
		/// constructor throw ArgumentNullException to the caller.
		/// </summary>
		public static T DeSerializeObject<T>( byte[] xmlArray , XmlSerializer xmlSerializer )
		{
			MemoryStream memoryStream = null;

			try
			{
				memoryStream = new MemoryStream( xmlArray );
				var result = (T)xmlSerializer.Deserialize( memoryStream );
				return result;
			}
			catch ( FileNotFoundException )
			{
				return default( T );
			}
			catch ( IOException )
			{
				return default( T );
			}
			finally
			{
				if ( memoryStream != null )
				{
					memoryStream.Close();
					memoryStream.Dispose();
				}
			}
		}

		/// <summary>
		/// Decodes the whole array as UTF-8; a null array throws NullReferenceException.
		/// </summary>
		public static string UTF8ByteArrayToString( byte[] _characters )
		{

			UTF8Encoding encoding = new UTF8Encoding();
			return encoding.GetString( _characters , 0 , _characters.Length );
		}
		/// <summary>
		/// Null maps to null rather than an empty array, which the string DeSerializeObject
		/// overload turns into default(T).
		/// </summary>
		public static byte[] StringToUTF8ByteArray( string _pXmlString )
		{
			if (_pXmlString != null)
			{
				UTF8Encoding encoding = new UTF8Encoding();
				return encoding.GetBytes( _pXmlString );
			}
			else
			{
				return null;
			}

		}

		#endregion

		/// <summary>
		/// Serializes straight to the stream (XmlSerializer writes UTF-8 by default), copies the
		/// bytes back from position 0 and decodes them. Unlike the generic overloads, a failure is
		/// logged and then rethrown.
		/// </summary>
		public static string SerializeObject( Type _inputType , object _input )
		{
			MemoryStream ms = null;

			try
			{
				XmlSerializer xs = new XmlSerializer( _inputType , DEFAULT_NAMESPACE );
				ms = new MemoryStream();
				xs.Serialize( ms , _input );

				long byteCount = ms.Length;
				byte[] bytes = new byte[byteCount];
				ms.Position = 0;
				ms.Read( bytes , 0 , Convert.ToInt32( byteCount ) );

				return UTF8ByteArrayToString( bytes );
			}
			catch ( Exception e )
			{
				TraceFileHelper.Exception( e );
				throw;
			}
			finally
			{
				if ( ms != null )
				{
					ms.Dispose();
				}
			}
		}
		/// <summary>
		/// Any failure is logged and returns null, including malformed _xml and null _xml, where
		/// the MemoryStream constructor throws.
		/// </summary>
		public static object DeserializeObject( Type _outputType , string _xml )
		{
			XmlSerializer xs = new XmlSerializer( _outputType , DEFAULT_NAMESPACE );

			MemoryStream memoryStream = null;
			object result = null;

			try
			{
				memoryStream = new MemoryStream( StringToUTF8ByteArray( _xml ) , false );
				result = xs.Deserialize( memoryStream );
			}
			catch ( Exception e )
			{
				TraceFileHelper.Exception( e );
			}
			finally
			{
				if ( memoryStream != null )
				{
					memoryStream.Close();
				}
			}
			return result;
		}
		/// <summary>
		/// Reads from the stream's current position and does not close it, so the caller still owns
		/// it. Failures are logged and return null.
		/// </summary>
		public static object DeserializeObject( Type _outputType , Stream _data )
		{
			XmlSerializer xs = new XmlSerializer( _outputType , DEFAULT_NAMESPACE );

			object result = null;
			try
			{
				result = xs.Deserialize( _data );
			}
			catch ( Exception e )
			{
				TraceFileHelper.Exception( e );
			}

			return result;
		}

		#region Element Readers

		/// <summary>
		/// The indexer returns the first child element with that name, or null. A missing child
		/// therefore gives null, while an empty one gives "".
		/// </summary>
		public static string GetNodeValue( XmlElement _parentNode , string _childNodeName )
		{
			XmlElement xmlElement = _parentNode[_childNodeName];
			return xmlElement?.InnerText;
		}
		public static Type GetNodeValueAsType( XmlElement _parentNode , string _childNodeName )
		{
			XmlElement xmlElement = _parentNode[_childNodeName];

			if ( xmlElement != null )
			{
				return TypeFactory.GetType( xmlElement.InnerText );
			}
			return null;
		}
		/// <summary>
		/// A missing or empty value gives false. Otherwise Convert.ToBoolean accepts only "True" or
		/// "False" in any case and throws FormatException for values such as "1".
		/// </summary>
		public static bool GetNodeValueAsBool( XmlElement _parentNode,string _childNodeName )
		{
			string theValue = GetNodeValue( _parentNode , _childNodeName );
			return !String.IsNullOrEmpty( theValue ) && Convert.ToBoolean( theValue );
		}
        public static Guid GetNodeValueAsGuid( XmlElement _parentNode , string _childNodeName )
        {
            string nodeValue = GetNodeValue( _parentNode , _childNodeName );

            return !string.IsNullOrEmpty( nodeValue ) ? new Guid( nodeValue ) :Guid.Empty;
        }
		/// <summary>
		/// Double.Parse uses the current culture's number format. A missing or empty value gives 0,
		/// which looks the same as a stored 0; the nullable variant returns null instead.
		/// </summary>
		public static double GetNodeValueAsDouble( XmlElement _parentNode, string _childNodeName )
		{
			string nodeValue = GetNodeValue( _parentNode , _childNodeName );

			return !string.IsNullOrEmpty( nodeValue ) ? Double.Parse( nodeValue ) : 0;
		}
		public static double? GetNodeValueAsNullableDouble( XmlElement _parentNode , string _childNodeName )
		{
			string nodeValue = GetNodeValue( _parentNode , _childNodeName );

			return !string.IsNullOrEmpty( nodeValue ) ? Double.Parse( nodeValue ) : (double?)null;
		}
		/// <summary>
		/// A missing or empty value gives 0, and Int32.Parse throws on non-integers such as "1.5".
		/// </summary>
		public static int GetNodeValueAsInt( XmlElement _parentNode , string _childNodeName )
		{
			string nodeValue = GetNodeValue( _parentNode , _childNodeName );

			return !string.IsNullOrEmpty( nodeValue ) ? Int32.Parse( nodeValue ) : 0;
		}
		/// <summary>
		/// A missing value gives DateTime's default value rather than null; parsing goes through
		/// DateTimeHelper.Parse.
		/// </summary>
		public static DateTime GetNodeValueAsDate( XmlElement _parentNode , string _childNodeName )
		{
			string nodeValue = GetNodeValue( _parentNode , _childNodeName );

			return !string.IsNullOrEmpty( nodeValue ) ? DateTimeHelper.Parse( nodeValue ) : new DateTime();
		}
		public static DateTime? GetNodeValueAsNullableDate( XmlElement _parentNode , string _childNodeName )
		{
			string nodeValue = GetNodeValue( _parentNode , _childNodeName );

			return !string.IsNullOrEmpty( nodeValue ) ? DateTimeHelper.Parse( nodeValue ) : (DateTime?)null;
		}
		public static int? GetNodeValueAsNullableInt( XmlElement _parentNode , string _childNodeName )
		{
			string nodeValue = GetNodeValue( _parentNode , _childNodeName );

			return !string.IsNullOrEmpty( nodeValue ) ? Int32.Parse( nodeValue ) : (int?)null;
		}
		/// <summary>
		/// Only a missing child gives null here. An empty child passes "" to DeserializeObject,
		/// which logs the failure and returns null.
		/// </summary>
		public static object GetNodeAsObject( XmlElement _parentNode , string _childNodeName , Type _childType )
		{
			string nodeValue = GetNodeValue( _parentNode , _childNodeName );

			return nodeValue != null ? DeserializeObject( _childType , nodeValue ) : null;
		}
		/// <summary>
		/// Encodes the text's UTF-8 bytes as Base64, and GetStringFromBase64String reverses it; for
		/// example "ab" and "YWI=" map to each other.
		/// </summary>
		public static string GetBase64StringFromString( string _clearText )
		{
			byte[] plainTextBytes = Encoding.UTF8.GetBytes( _clearText );

			return Convert.ToBase64String( plainTextBytes );
		}
		public static string GetStringFromBase64String( string _base64Text )
		{
			byte[] data = Convert.FromBase64String( _base64Text );
			return Encoding.UTF8.GetString( data , 0 , data.Length );
		}

		/// <summary>
		/// GetElementsByTagName searches all descendants, not just direct children, so the first
		/// BlobPointers element in document order wins. With none, or with a null parent, an empty
		/// dictionary is returned. Otherwise the element's Base64 text is decoded to XML and
		/// deserialized with DEFAULT_NAMESPACE, as WriteBlobPointers produced it.
		/// </summary>
		public static BlobPointerDictionary GetBlobPointers(XmlElement _parentNode)
		{
			var blobPointers = new BlobPointerDictionary();

			if (_parentNode != null)
			{
				XmlNodeList bPtrs = _parentNode.GetElementsByTagName("BlobPointers");

				if (bPtrs.Count > 0)
				{
					XmlElement bPtrsElement = (XmlElement)bPtrs[0];

					byte[] data = Convert.FromBase64String(bPtrsElement.InnerText);
					string str = Encoding.UTF8.GetString(data, 0, data.Length);

					blobPointers = XmlSerializationHelper
						.DeSerializeObject<BlobPointerDictionary>(str);
				}
			}

			return blobPointers;
		}

		#endregion

		#region Writing

		/// <summary>
		/// Base64 turns the nested XML into characters that need no escaping, so WriteRaw can put
		/// it inside the element unchanged. GetBlobPointers reverses both steps.
		/// </summary>
		public static void WriteBlobPointers( XmlWriter _writer , BlobPointerDictionary _dictionary )
		{
			_writer.WriteStartElement( "BlobPointers" );
			string theXml = SerializeObject( _dictionary );
			string encodedXml = Convert.ToBase64String( Encoding.UTF8.GetBytes( theXml ) );
			_writer.WriteRaw( encodedXml );
			_writer.WriteEndElement();
		}
		#endregion

		/// <summary>
		/// For these three closed generic types, FullName would include the assembly-qualified
		/// names of the type arguments; the fixed strings give only each argument's full name. Any
		/// other type returns FullName.
		/// </summary>
		public static string GetPortableTypeName( Type _objectType )
		{
			if ( _objectType == typeof( System.Collections.Generic.List<Answer> ) )
			{
				return @"System.Collections.Generic.List`1[[NorreRex.Objects.Answer]]";
			}
			else if ( _objectType == typeof( System.Collections.Generic.List<BlobPointer> ) )
			{
				return @"System.Collections.Generic.List`1[[NorreRex.Objects.BlobPointer]]";
			}
			else if ( _objectType == typeof( BiomeQueue<RecentlyViewedObject> ) )
			{
				return @"NorreRex.Objects.BiomeQueue`1[[NorreRex.Objects.RecentlyViewedObject]]";
			}
			return _objectType.FullName;
		}

		public static string StripNonValidXMLCharacters( string _data )
		{
			if ( string.IsNullOrEmpty( _data ) )
			{
				// if string is null or empty, return
				return string.Empty;
			}

			var validXmlCharacters = new StringBuilder( _data.Length , _data.Length );

			char[] chars = _data.ToCharArray();

			for ( int i = 0; i < chars.Length; i++ )
			{
				char charValue = chars[i];
				if ( ( charValue == 0x9 ) ||
					 ( charValue == 0xA ) ||
					 ( charValue == 0xD ) ||
					 ( ( charValue >= 0x20 ) && ( charValue <= 0xD7FF ) ) ||
					 ( ( charValue >= 0xE000 ) && ( charValue <= 0xFFFD ) ) ||
					 ( ( charValue >= 0x10000 ) && ( charValue <= 0x10FFFF ) ) )
				{
					validXmlCharacters.Append( charValue );
				}
			}

			return validXmlCharacters.ToString();
		}

		/// <summary>
		/// Reparses the text and writes it back indented through a UTF-16 writer, then rewinds the
		/// stream and reads it back as a string. Malformed XML gives "" instead of an exception.
		/// </summary>
		public static string MakeReadableXML(string XML)
        {
            string outStr = "";

			using(MemoryStream mStream = new MemoryStream())
            {
				using (XmlTextWriter writer = new XmlTextWriter(mStream, Encoding.Unicode))
				{
					XmlDocument document = new XmlDocument();
					// With no resolver, LoadXml does not fetch external DTDs or entities while
					// parsing.
					document.XmlResolver = null;

					try
					{
						document.LoadXml(XML);

						writer.Formatting = System.Xml.Formatting.Indented;

						document.WriteContentTo(writer);
						writer.Flush();
						mStream.Flush();

						mStream.Position = 0;

						StreamReader sReader = new StreamReader(mStream);

						outStr = sReader.ReadToEnd();
					}
					catch(XmlException)
					{

					}

					mStream.Close();
					writer.Close();
				}
            }

			return outStr;
        }
    }
}
