/*
 * Pins trust for connections that use ServicePointManager to a fixed set of public-key hashes.
 * InjectValidation fills the whitelist on its first call and installs
 * ServerCertificateValidationCallback as the static, process-wide validation callback. On each
 * handshake, that callback rejects any policy error, takes the last chain element, or the
 * presented certificate if the chain is empty, and passes it to ValidateCert. ValidateCert hashes
 * that certificate's public key with SHA-1, hex-encodes the digest with ByteArrayToString and
 * looks it up in the whitelist. Every failure is logged through TraceFileHelper and reported as
 * false.
 */
using NorreRex.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace NorreRex.Managers
{
    public static class SSLCertificateValidationManager
    {
        /// <summary>
        /// Lowercase hex SHA-1 digests of accepted public keys; null until InjectValidation runs,
        /// and ValidateCert throws on it while it is null.
        /// </summary>
        private static HashSet<string> m_publicKeyHashWhiteList;

        /// <summary>
        /// Converts a string to an array of bytes
        /// </summary>
        /// <param name="hex">String, hex formatted.</param>
        /// <returns>Returns an array of bytes representing a string.</returns>
        private static byte[] StringToByteArray(String hex)
        {
            // Parses two characters as one base-16 byte at each even index, so "0aff" gives {0x0a,
            // 0xff}; on an odd-length string the last Substring call throws.
            return Enumerable.Range(0, hex.Length)
                        .Where(x => x % 2 == 0)
                        .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                        .ToArray();
        }

        /// <summary>
        /// Converts a byte array representation of a string to a string.
        /// </summary>
        /// <param name="ba">Byte array.</param>
        /// <returns>Returns the stringified version of the bytes.</returns>
        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
            {
                // "x2" writes two zero-padded lowercase digits per byte, so {0x0a, 0xff} becomes
                // "0aff"; the whitelist holds lowercase strings, and a default HashSet<string>
                // compares them case-sensitively.
                hex.AppendFormat("{0:x2}", b);
            }

            return hex.ToString();
        }

        /// <summary>
        /// Registers SSL validation for our enterprise.
        /// </summary>
        public static void InjectValidation()
        {
            // Later calls see a non-null set and do nothing, so the set is filled and the callback
            // installed only on the first call.
            if (SSLCertificateValidationManager.m_publicKeyHashWhiteList == null)
            {
                SSLCertificateValidationManager.m_publicKeyHashWhiteList = new HashSet<string>();

                // Each entry must be a lowercase 40-character hex string, the form
                // ByteArrayToString gives a 20-byte SHA-1 digest, or it can never match.
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("3a9a8507106728b6eff6bd05416e20c194da0fde");
                
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("7fd365a7c2ddecbbf03009f34339fa02af333133");
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("b677fa6948479f5312d5c2ea07327607d1970719");
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("0b58e58bc64c1537a440a930a921be47365a56ff");

                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("9be20757671c1ec06a06de59b49a2ddfdc19862e");
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("607b661a450d97ca89502f7d04cd34a8fffcfd4b");
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("b13ec36903f8bf4701d498261a0802ef63642bc3");
              
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("00f92ac34191b6c9c2b83e55f2c0971113a00720");

                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("03de503556d14cbb66f0a3e21b1bc397b23dd155");

                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("6890e467a4a65380c78666a4f1f74b43fb84bd6d");
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("6a72267ad01eef7de73b6951d46c8d9f901266ab");
                SSLCertificateValidationManager.m_publicKeyHashWhiteList.Add("e59d5930824758ccacfa085436867b3ab5044df0");
               
                
                // Assigning replaces any callback set earlier rather than adding to it.
                if(ServicePointManager.ServerCertificateValidationCallback != ServerCertificateValidationCallback)
                {
                    ServicePointManager.ServerCertificateValidationCallback = ServerCertificateValidationCallback;
                }
            }
        }

        /// <summary>
        /// SSL Validation callback.
        /// </summary>
        /// <param name="sender">Sender of the SSL validation.</param>
        /// <param name="certificate">X509 Certificate.</param>
        /// <param name="chain">X509 chain.</param>
        /// <param name="sslPolicyErrors">SSL Policy errors.</param>
        /// <returns>Returns whether it's valid.</returns>
        public static bool ServerCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            try
            {
                // A certificate with any policy error is refused before its key is checked, so a
                // whitelisted key alone is not enough.
                if (sslPolicyErrors != SslPolicyErrors.None)
                {
                    throw new Exception(String.Format("SSL policy errors detected, {0}", sslPolicyErrors));
                }
                 
                // Null when sender is not an HttpWebRequest; ValidateCert takes it but never reads
                // it.
                HttpWebRequest request = sender as HttpWebRequest;
                
                X509Certificate2 rootCertificate = null;
                // The hash is taken from the last chain element, not from the server's own
                // certificate; for a leaf, intermediate, root chain, Count - 1 selects the root.
                if (chain.ChainElements.Count > 0)
                {
                    rootCertificate = chain.ChainElements[chain.ChainElements.Count - 1].Certificate;
                }
                else
                {
                    // Throws if certificate is not an X509Certificate2, and that exception is
                    // caught below and treated as a failure.
                    rootCertificate = (X509Certificate2)certificate;
                }

                if (ValidateCert(rootCertificate, request))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Logs every exception, including the policy-error one thrown above, then falls
                // through to the rejection rather than letting it reach the handshake.
                TraceFileHelper.Exception(e);
            }

            TraceFileHelper.Exception("Possible security violation. Failed to validate connection trust.");
            return false;
        }

        /// <summary>
        /// Validates the certificate given the request.
        /// </summary>
        /// <param name="_cert">Certificate to validate.</param>
        /// <param name="_request">HTTP Web Request.</param>
        /// <returns>Returns whether it's valid.</returns>
        public static bool ValidateCert(X509Certificate2 _cert, HttpWebRequest _request)
        {
            if (_cert != null)
            {
                using (SHA1 hashAlgorithmInstance = SHA1.Create())
                {
                    // Only the public key bytes are hashed, so a reissued certificate with the
                    // same key still gives the same hash.
                    string hashString = ByteArrayToString(hashAlgorithmInstance.ComputeHash(_cert.GetPublicKey()));
                    
                    if (m_publicKeyHashWhiteList.Contains(hashString) == true)
                    {
                        return true;
                    }

                    // Logs the unmatched hash, which is the string that would need to go into the
                    // whitelist.
                    TraceFileHelper.Debug("Failed to validate {0}\r\nHash: {1}", _cert.FriendlyName, hashString);
                }
            }

            // A null certificate, or a hash that is not in the set, ends here.
            return false;
        }
    }
}
