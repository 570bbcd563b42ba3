/*
 * Username and password credentials whose password is held only in encrypted form, using the m_cb
 * cipher from the base class. The password is decrypted as UTF-8 on each read and serves as the
 * DatabaseUnlockKey. It is written to a QueuedObject as the encrypted bytes under EncryptedPass.
 */
using System;
using System.Text;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Credentials associated with ClientDB login.
    /// </summary>
    public class MEValidationCredentials : AbstractValidationCredentials
    {
        /// <summary>
        /// Null means no password; the setter stores null for both null and empty input, so an
        /// empty password reads back as null.
        /// </summary>
        private Byte[] m_encryptedPwd;

        /// <summary>
        /// UserName used to access the service.
        /// </summary>
        public String UserName { get; set; }

        /// <summary>
        /// Specifies the password associated with the UserName.
        /// </summary>
        public String UserPassword 
        { 
            get 
            {
                if (this.m_encryptedPwd == null)
                {
                    return null;
                }
                else
                {
                    // Decrypts on every access, and no plaintext copy is kept in a field.
                    return Encoding.UTF8.GetString(this.m_cb.decrypt(m_encryptedPwd));
                }
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    m_encryptedPwd = null;
                }
                else
                {
                    this.m_encryptedPwd = this.m_cb.encrypt(Encoding.UTF8.GetBytes(value));
                }
            }
        }

        public override string DisplayName
        {
            get { return this.UserName; }
        }

        public override string DatabaseUnlockKey
        {
            get { return this.UserPassword; }
        }


        public override string LoginProvider
        {
            get { return String.Empty; }
        }

        public override void UpdatePassword(string _password)
        {
            this.UserPassword = _password;
        }

        public override QueuedObject GetQueuedObject()
        {
            QueuedObject returnObj = base.GetQueuedObject();

            returnObj.SetTypeName(this.GetType());

            returnObj.Add("UserName", this.UserName);
            // Stores the encrypted bytes rather than the plaintext, and LoadFromQueuedObject
            // restores them into the field without decrypting.
            returnObj.Add("EncryptedPass", this.m_encryptedPwd);

            return returnObj;
        }

        public override void LoadFromQueuedObject(QueuedObject _qo)
        {
            base.LoadFromQueuedObject(_qo);
            this.UserName = _qo.GetString("UserName");
            this.m_encryptedPwd = _qo.GetByteArray("EncryptedPass");
        }

        public override AbstractValidationCredentials Copy()
        {
            // The password goes through the getter and setter, so it is decrypted from this object
            // and re-encrypted with the copy's own m_cb.
            return new MEValidationCredentials() { 
                DBPassword = this.DBPassword, 
                ClientName = this.ClientName, 
                ConnectedLoginSystemUser = this.ConnectedLoginSystemUser, 
                UserName = this.UserName, 
                UserPassword = this.UserPassword
            };
        }
    }
}
