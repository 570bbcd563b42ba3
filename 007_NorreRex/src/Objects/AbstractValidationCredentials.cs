using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorreRex.Security;
using NorreRex.Interfaces;

namespace NorreRex.Objects
{
    /// <summary>
    /// Provides the skeleton for all validation credentials required by the Library
    /// to authenticate users both on a remote server or locally.
    /// </summary>
    public abstract class AbstractValidationCredentials : IBiomeCopy<AbstractValidationCredentials>, IQueueSerializable
    {
        /// <summary>
        /// Cryptography system
        /// </summary>
        protected CryptoByte m_cb = new CryptoByte();

        /// <summary>
        /// The password is held only in encrypted form; the plain text exists only while DBPassword
        /// is being read or written.
        /// </summary>
        private byte[] m_encryptedDBPwd = null;
        private SystemUser m_connectedSystemUser = null;

        /// <summary>
        /// Constructor
        /// </summary>
        protected AbstractValidationCredentials()
        {
        }

        /// <summary>
        /// Name of the current user
        /// </summary>
        public abstract string DisplayName { get; }

        /// <summary>
        /// The password used to open the decryption database.
        /// </summary>
        public abstract string DatabaseUnlockKey { get; }

        /// <summary>
        /// A string representing the login provider.  May, or may not, be the
        /// same as the class name.
        /// </summary>
        public abstract string LoginProvider { get; }

        /// <summary>
        /// The base encrypted password for the class.  May be;  the encryption
        /// key for the database, the password used to access the main website, etc, etc.
        /// </summary>
        public String DBPassword
        {
            get
            {
                // A password that was never set, or was cleared, reads back as null rather than as
                // an empty string.
                if (m_encryptedDBPwd == null)
                {
                    return null;
                }
                return System.Text.Encoding.UTF8.GetString(m_cb.decrypt(m_encryptedDBPwd));
            }
            set
            {
                // Setting an empty string clears the password, so reading it back gives null, not
                // "".
                if (String.IsNullOrEmpty(value))
                {
                    m_encryptedDBPwd = null;
                }
                else
                {
                    // Text is UTF-8 encoded before encryption and decoded the same way in the
                    // getter, so both sides must keep the same encoding.
                    m_encryptedDBPwd = m_cb.encrypt(System.Text.Encoding.UTF8.GetBytes(value));
                }
            }
        }

        /// <summary>
        /// A list of encryption keys for the information library provided.
        /// </summary>
        public Dictionary<Guid, string> LibraryPasswords { get; set; }

        /// <summary>
        /// Gets/sets the current client name.
        /// </summary>
        public String ClientName { get; set; }

        /// <summary>
        /// Gets/sets the current client guid.
        /// </summary>
        public System.Guid ClientGuid { get; set; }

        /// <summary>
        /// Gets/sets the current department guid.
        /// </summary>
        public System.Guid DepartmentGuid { get; set; }

        /// <summary>
        /// Gets/sets the user guid for the logged in user.
        /// </summary>
        public System.Guid CurrentUserGuid { get; set; }

        /// <summary>
        /// Gets/sets the connected/logged in SystemUser instance.
        /// </summary>
        public SystemUser ConnectedLoginSystemUser
        {
            get
            {
                return this.m_connectedSystemUser;
            }
            set
            {
                // The value is dereferenced before it is stored, so assigning null throws and
                // leaves all four fields unchanged.
                CurrentUserGuid = value.Guid;
                // The client is taken from the user's root party and the department from the
                // user's own party.
                this.ClientGuid = value.RootPartyGuid;
                this.DepartmentGuid = value.PartyGuid;

                this.m_connectedSystemUser = value;
            }
        }

        /// <summary>
        /// Returns a QueuedObject representation of this object
        /// </summary>
        /// <returns></returns>
        public virtual QueuedObject GetQueuedObject()
        {
            QueuedObject queuedObject = new QueuedObject();
            queuedObject.SetTypeName(this.GetType());
            // Only the encrypted bytes are queued, so the plain-text password never appears in the
            // queued form.
            queuedObject.Add("EncryptedDBPwd", this.m_encryptedDBPwd);
            // The connected SystemUser is not queued; after a reload only the Guids below are
            // restored and ConnectedLoginSystemUser reads null.
            queuedObject.AddDictionary<Guid, string>("LibraryPasswords", this.LibraryPasswords);
            queuedObject.Add("ClientName", this.ClientName);
            queuedObject.Add("ClientGuid", this.ClientGuid);
            queuedObject.Add("DepartmentGuid", this.DepartmentGuid);
            queuedObject.Add("CurrentUserGuid", this.CurrentUserGuid);
            return queuedObject;
        }

        /// <summary>
        /// Loads this instance with data from a QueuedObject instance.
        /// </summary>
        /// <param name="_qo"></param>
        public virtual void LoadFromQueuedObject(QueuedObject _qo)
        {
            // The stored bytes are restored as they are, so the same CryptoByte setup must be able
            // to decrypt them.
            this.m_encryptedDBPwd = _qo.GetByteArray("EncryptedDBPwd");
            this.LibraryPasswords = _qo.GetDictionary<Guid, string>("LibraryPasswords");
            this.ClientName = _qo.GetString("ClientName");
            this.ClientGuid = _qo.GetGuid("ClientGuid");
            this.DepartmentGuid = _qo.GetGuid("DepartmentGuid");
            this.CurrentUserGuid = _qo.GetGuid("CurrentUserGuid");
        }

        /// <summary>
        /// Updates the password stored for this instances. May be used use if
        /// the user wants to change their password.
        /// </summary>
        /// <param name="_password"></param>
        public abstract void UpdatePassword(String _password);

        /// <summary>
        /// Returns a copy of this instance;
        /// </summary>
        /// <returns></returns>
        public abstract AbstractValidationCredentials Copy();
    }
}
