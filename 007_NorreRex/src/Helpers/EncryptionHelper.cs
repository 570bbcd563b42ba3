/*
 * Encrypts and decrypts with Rijndael. String keys are derived by hashing the password with SHA-1
 * and stretching the hash to 32 bytes. String work goes through `CryptoString`. Stream work uses a
 * `RijndaelManaged` instance with its default settings and PKCS7 padding. Stream methods take the
 * key already Base64-encoded and do not hash it. The IV from encryption must be kept and passed
 * back to decryption.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using NorreRex.Security;

namespace NorreRex.Helpers
{
	public static class EncryptionHelper
	{
		private const int DEFAULT_BLOCK_SIZE = 51200;

		/// <summary>
		/// `Encoding.ASCII` turns non-ASCII characters into '?', so such passwords can share a key.
		/// SHA-1 gives 20 bytes, so bytes 20 to 31 repeat hash bytes 0 to 11. The 32 bytes are
		/// returned as a 44-character Base64 string.
		/// </summary>
		public static string Get64KeyHash(string password)
		{
			// Ensure all Sha1 hashes are 32 bytes.
			byte[] oneKeyHash = new SHA1Managed().ComputeHash(Encoding.ASCII.GetBytes(password));
			byte[] sixtyFourKeyHash = new byte[32];

			for (int i = 0; i < 32; i++)
			{
				sixtyFourKeyHash[i] = oneKeyHash[i % oneKeyHash.Length];
			}

			return Convert.ToBase64String(sixtyFourKeyHash);
		}

		/// <summary>
		/// Sets 128-bit blocks with CBC and PKCS7. The IV must be 16 bytes to match the block size.
		/// The key is the 32 bytes from `SetupKey`.
		/// </summary>
		public static RijndaelManaged GetProvider( string _key, byte[] _iv )
		{
			var provider = new RijndaelManaged();
				provider.FeedbackSize = 128;
				provider.KeySize = 128;
				provider.BlockSize = 128;
				provider.Mode = CipherMode.CBC;
				provider.Padding = PaddingMode.PKCS7;

			provider.Key = SetupKey( _key );
			provider.IV = _iv;

			return provider;
		}

		/// <summary>
		/// Decodes `Get64KeyHash` back to its 32 raw bytes.
		/// </summary>
		private static byte[] SetupKey( string _key ) 
		{
			string key = Get64KeyHash( _key );
			return Convert.FromBase64String( key );
		}

		public static string DecryptString( string password, string _iv, string _encryptedString ) 
		{
			var key = Get64KeyHash( password );

			// Remove the extra padding used to ensure a standard 64 character web url regardless of what characters were encrypted.
			return new CryptoString { Key = key, IV = _iv }.decrypt( _encryptedString ).Trim( '\0' );
		}

		/// <summary>
		/// The IV is read from the `CryptoString` after `encrypt`. The caller must store it with
		/// the ciphertext for `DecryptString`.
		/// </summary>
		public static string EncryptString( string _password, out string _iv, string _unencryptedString )
		{
			var key = Get64KeyHash( _password );

			var cs = new CryptoString { Key = key };

			string encryptedString = cs.encrypt( _unencryptedString );
			_iv = cs.IV;

			return encryptedString;
		}

		/// <summary>
		/// Each call generates a new IV and returns it as Base64. `_password` must decode to a
		/// valid AES key length of 16, 24 or 32 bytes. Input is read in `_blockSize` chunks until
		/// `Read` returns 0. Neither stream is closed or rewound, so they remain the caller's to
		/// manage.
		/// </summary>
		public static void EncryptStream( string _password, out string _iv, ref Stream _unencryptedStream, ref Stream _encryptedStream, int _blockSize) 
		{
			var provider = new RijndaelManaged();
			provider.Padding = PaddingMode.PKCS7;

            provider.GenerateIV();
            _iv = Convert.ToBase64String(provider.IV);
			
			provider.Key = Convert.FromBase64String(_password);

			ICryptoTransform encryptTransform = provider.CreateEncryptor( provider.Key, provider.IV);

			CryptoStream streamCrypto = new CryptoStream( _encryptedStream, encryptTransform, CryptoStreamMode.Write );
			byte[] bytes = new byte[_blockSize];

			while ( true ) 
			{
				int bytesRead = _unencryptedStream.Read( bytes, 0, bytes.Length );

				if ( bytesRead <= 0 ) 
				{
					// `FlushFinalBlock` writes the last partial block and its PKCS7 padding.
					// Without it, the output would be cut short.
					streamCrypto.FlushFinalBlock();
					encryptTransform.Dispose();

					provider.Clear();

					break;
				}
				else 
				{
					streamCrypto.Write( bytes, 0, bytesRead );
				}
			}
		}

		public static void EncryptStream( string _password, out string _iv, ref Stream _unencryptedStream, ref Stream _encryptedStream ) 
		{
			EncryptStream( _password, out _iv, ref _unencryptedStream, ref _encryptedStream, DEFAULT_BLOCK_SIZE );
		}



		/// <summary>
		/// Reads plaintext through a `CryptoStream` layered over the encrypted input. The output
		/// gets every chunk until the decrypting stream returns 0, after padding has been removed.
		/// The key and IV must be the Base64 values used by `EncryptStream`.
		/// </summary>
		public static void DecryptStream( string _password, string _iv, ref Stream _encryptedStream, ref Stream _unencryptedStream, int _blockSize ) 
		{
			var provider = new RijndaelManaged();
			provider.Padding = PaddingMode.PKCS7;

			byte[] key = Convert.FromBase64String( _password );
			byte[] iv = Convert.FromBase64String( _iv );

			ICryptoTransform decryptor = provider.CreateDecryptor( (byte[])key.Clone(), (byte[])iv.Clone() );
			CryptoStream streamCrypto = new CryptoStream( _encryptedStream, decryptor, CryptoStreamMode.Read );

			byte[] bytes = new byte[_blockSize];

			while ( true ) 
			{
				int bytesRead = streamCrypto.Read( bytes, 0, bytes.Length );

				if ( bytesRead <= 0 ) 
				{
					decryptor.Dispose();

					provider.Clear();

					break;
				}
				else 
				{
					_unencryptedStream.Write( bytes, 0, bytesRead );
				}
			}
		}

		public static void DecryptStream( string _password, string _iv, ref Stream _encryptedStream, ref Stream _unencryptedStream ) 
		{
			DecryptStream( _password, _iv, ref _encryptedStream, ref _unencryptedStream, DEFAULT_BLOCK_SIZE );
		}
	}
}
