/*
 * Describes a user who can log in locally, storing the database key encrypted with a key hashed
 * from the user's password.
 */
using System;
using System.Security.Cryptography;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Local.Objects;
using NorreRex.Objects;
using NorreRex.Security;


namespace NorreRex.Local.Objects
{
    public class LoginSystemUser : AbstractObject
    {
        public string UserName { get; set; }
        public int LoginClientID { get; set; }
        public Boolean Latest { get; set; }


        public string IV { get; set; }
        public string DatabaseKey { get; set; }

        public Guid DepartmentGuid { get; set; }
        public string Department { get; set; }

        /// <summary>
        /// Decrypts DatabaseKey with the password hash and the stored IV, then trims NUL characters
        /// from both ends.
        /// </summary>
        public String getDecryptedDatabaseKey(string password)
        {
            //Hash the PW
            string key = CryptoByte.Get64KeyHash(password);

            //Setup the decript
            CryptoString aescs = new CryptoString
            {
                Key = key,
                IV = this.IV
            };

            //return the decrypt
            return aescs.decrypt(this.DatabaseKey).Trim('\0');
        }

        /// <summary>
        /// Encrypts plainTextKey under a key hashed from the password; the same password must later
        /// be given to getDecryptedDatabaseKey. Failures are only logged.
        /// </summary>
        public void setDecryptedDatabaseKey(string password, string plainTextKey)
        {
            try
            {
                //Hash the PW
                string key = CryptoByte.Get64KeyHash(password);

                CryptoString aescs = new CryptoString
                {
                    Key = key
                };

                this.DatabaseKey = aescs.encrypt(plainTextKey);
                // Stores the IV the CryptoString holds after encrypting; decryption needs it
                // alongside DatabaseKey.
                this.IV = aescs.IV;

            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }
        }
    }
}
