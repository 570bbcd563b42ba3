/*
 * Encrypts and decrypts media streams with a Rijndael provider built by EncryptionHelper. By
 * default the key is the database password from the current validation credentials and the IV is
 * CryptoByte.StaticIV. Encrypting wrappers are write-mode CryptoStreams over the destination;
 * decrypting wrappers are read-mode over the source. The default overloads pass an existing
 * CryptoStream through unchanged. Re-encryption chains a decrypting reader, keyed with a library
 * password, into an encrypting writer.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

using NorreRex.Controllers;
using NorreRex.Security;

namespace NorreRex.Helpers
{
	public static class MediaEncryptionHelper
	{
		public static string Key
		{
			get
			{
				return MobileCoreController.GetInstance().ValidationInfo.Credentials.DBPassword;
			}
		}

		public static CryptoByte GenerateStaticCryptoByte()
		{
			CryptoByte cryptoByte = new CryptoByte();
			cryptoByte.SetStaticEncryption(Key);

			return cryptoByte;
		}

		/// <summary>
		/// Rewinds the output at the end, so the output stream must be seekable.
		/// </summary>
		public static void Encrypt(Stream _inputStream, Stream _outputStream, string _key, string _iv, int _bufferSize)
		{
			CryptoByte cb = new CryptoByte() { Key = _key, IV = _iv };

			byte[] bytes = new byte[_bufferSize];
			int read = _inputStream.Read(bytes, 0, bytes.Length);

			while (read > 0)
			{
				bytes = cb.encrypt(bytes);
				_outputStream.Write(bytes, 0, read);

				read = _inputStream.Read(bytes, 0, bytes.Length);
			}

			_outputStream.Seek(0, SeekOrigin.Begin);
		}

		/// <summary>
		/// Write mode: bytes written to the returned stream are encrypted and then passed on to the
		/// stream given here.
		/// </summary>
		public static CryptoStream Encrypt(Stream _inputStream, string _key, byte[] _iv)
		{
			RijndaelManaged provider = EncryptionHelper.GetProvider(_key, _iv);
			return new CryptoStream(_inputStream, provider.CreateEncryptor(), CryptoStreamMode.Write);
		}

		/// <summary>
		/// Read mode: reading from the returned stream yields the encrypted form of the wrapped
		/// stream's bytes.
		/// </summary>
		public static CryptoStream EncryptReader(Stream _inputStream, string _key, byte[] _iv)
		{
			RijndaelManaged provider = EncryptionHelper.GetProvider(_key, _iv);
			return new CryptoStream(_inputStream, provider.CreateEncryptor(), CryptoStreamMode.Read);
		}

		public static CryptoStream EncryptReader(Stream _inputStream)
		{
			return EncryptReader(_inputStream, Key, CryptoByte.StaticIV);
		}

		/// <summary>
		/// An argument that is already a CryptoStream is returned as it is, without applying this
		/// key or IV.
		/// </summary>
		public static CryptoStream Encrypt(Stream _inputStream)
		{
			if (_inputStream is CryptoStream)
			{
				return _inputStream as CryptoStream;
			}
			else
			{
				return Encrypt(_inputStream, Key, CryptoByte.StaticIV);
			}
		}

		public static void EncryptAndSave(Stream _inputStream, string _filePath, string _key)
		{
			EncryptAndSave(_inputStream, _filePath, _key, CryptoByte.StaticIV);
		}

		public static void EncryptAndSave(Stream _inputStream, string _filePath)
		{
			EncryptAndSave(_inputStream, _filePath, Key, CryptoByte.StaticIV);
		}

		/// <summary>
		/// FileMode.Create truncates any existing file. The input is rewound when it can seek, then
		/// copied in 51200-byte (50 KB) chunks. FlushFinalBlock writes the final padded block
		/// before the file closes.
		/// </summary>
		public static void EncryptAndSave(Stream _inputStream, string _filePath, string _key, byte[] _iv)
		{
			FileSystem.BuildFolderIfMissing(_filePath);
			using (FileStream fsWrite = new FileStream(_filePath, FileMode.Create))
			{
				using (CryptoStream cStrm = MediaEncryptionHelper.Encrypt(fsWrite, _key, _iv))
				{
					byte[] buff = new byte[51200];

					if (_inputStream.CanSeek)
						_inputStream.Seek(0, SeekOrigin.Begin);

					int bytesRead = _inputStream.Read(buff, 0, buff.Length);

					while (bytesRead > 0)
					{
						cStrm.Write(buff, 0, bytesRead);
						bytesRead = _inputStream.Read(buff, 0, buff.Length);
					}

					cStrm.FlushFinalBlock();
					cStrm.Close();
					fsWrite.Close();
				}
			}
		}

		private static Stream Decrypt(Stream _inputStream)
		{
			if (_inputStream is CryptoStream)
			{
				return _inputStream;
			}
			else
			{
				return Decrypt(_inputStream, Key, CryptoByte.StaticIV);
			}
		}

		public static Stream Decrypt(Stream _inputStream, string _key, byte[] _iv)
		{
			RijndaelManaged provider = EncryptionHelper.GetProvider(_key, _iv);

			return new CryptoStream(_inputStream, provider.CreateDecryptor(), CryptoStreamMode.Read);
		}

		/// <summary>
		/// The returned CryptoStream wraps the FileStream, and disposing it also closes the file.
		/// </summary>
		public static Stream Decrypt(string _fileLocation)
		{
			return Decrypt(new FileStream(_fileLocation, FileMode.Open));
		}

		/// <summary>
		/// Stream from must have its position set to zero
		/// </summary>
		public static void DecryptFromLibraryAndReencrypt(Stream _strmFrom, Stream _strmTo, Guid _keysetGuid)
		{
			// Input decrypted with the keyset's library password is re-encrypted with the default
			// key. A CryptoStream cannot seek, so the final rewind in InternalDecryptToStream is
			// skipped here.
			using (Stream decryptedStream = MediaEncryptionHelper.Decrypt(_strmFrom, MobileCoreController.GetInstance().GetLibraryPassword(_keysetGuid), CryptoByte.StaticIV))
			{
				using (Stream _encryptedStream = MediaEncryptionHelper.Encrypt(_strmTo))
				{
					InternalDecryptToStream(_encryptedStream, decryptedStream);
				}
			}
		}

		/// <summary>
		/// Goes through the default Decrypt, so a CryptoStream input is read as it is.
		/// </summary>
		public static void DecryptToStream(Stream _strmFrom, Stream _strmTo)
		{
			using (Stream decryptedStream = MediaEncryptionHelper.Decrypt(_strmFrom))
			{
				InternalDecryptToStream(_strmTo, decryptedStream);
			}

		}

		/// <summary>
		/// Flushes, then rewinds the target when it can seek, so the caller reads the plaintext
		/// from the start.
		/// </summary>
		private static void InternalDecryptToStream(Stream _strmTo, Stream decryptedStream)
		{
			StreamHelper.CopyTo(decryptedStream, _strmTo);
			_strmTo.Flush();

			if (_strmTo.CanSeek)
				_strmTo.Seek(0, SeekOrigin.Begin);
		}

		public static void DecryptToFile(Stream _strmFrom, string _strPath)
		{
			using (FileStream strm = new FileStream(_strPath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
			{
				DecryptToStream(_strmFrom, strm);
			}
		}
	}
}
