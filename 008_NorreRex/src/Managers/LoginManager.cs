/*
 * Keeps a local login database of clients and their users, recorded on successful logins, so that
 * later login attempts can be checked while off-line. The constructor reads paths and the data
 * layer type from configuration. It deletes the existing login database file when the stored
 * version marker reads "Teal" or is missing, then writes the marker as "Seafoam" and builds two
 * DAOs over one shared connection manager. Most public methods hold a static lock shared by every
 * instance. Adding a user also flags that client and user as the latest login, which GetLastLogin
 * reads back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Local.Objects;
using NorreRex.Objects;

namespace NorreRex.Managers
{
    /// <summary>
    /// The LoginManager logs all the user and client information as successful logins onto .NET. 
    /// This allows for attempted logins when off-line.
    /// </summary>
    public class LoginManager : IDisposable
    {
        /// <summary>
        /// Static, so the lock serializes work across all LoginManager instances; Monitor is
        /// reentrant, so AddToLoginDB can call AddMostRecentLogin while it already holds the lock.
        /// </summary>
        private static readonly Object m_LockObject = new Object();

        /// <summary>
        /// Local database cache for the login database
        /// </summary>
        private AbstractLocalDatabaseCache m_LocalDatabaseCache = null;
        /// <summary>
        /// Built from the local database cache and shared by both DAOs; Dispose releases it and
        /// sets the field to null.
        /// </summary>
        private AbstractConnectionManager m_ConnectionManager = null;
        private NorreRex.DAOs.LoginClientDAO m_LoginClientDAO = null;
        private NorreRex.DAOs.LoginSystemUserDAO m_LoginSystemUserDAO = null;

        /// <summary>
        /// Login Manager Constructor
        /// </summary>
        public LoginManager()
        {
            String _loginPath = Config.GetSettingValue("LoginDBPath", "Databases");
            String _localDBPath = Config.GetSettingValue("LocalDBPath", "Databases");
            // The configured integer is cast to DataLayerTypes, and that one value picks both the
            // cache implementation and the database file extension used below.
            DataLayerTypes _dataLayerType = (DataLayerTypes)Config.GetIntegerValue("DBType");
            m_LocalDatabaseCache = NorreRex.Database.DBFactory.GetLocalDatabaseCacheInstance(_dataLayerType, _loginPath, _localDBPath, true);
            m_ConnectionManager = NorreRex.Database.DBFactory.GetConnectionManager(m_LocalDatabaseCache);

            string extension = DBFactory.GetDataLayerExtension(_dataLayerType);
            String fileName = "login";
            // The version marker file sits in the same storage folder as the login database file.
            var loginDBVersionPath = Path.Combine(FileSystem.GetStoragePath(), _loginPath, "LoginDBVersion.txt");
            // With no marker file the previous version counts as "Teal", so a missing marker leads
            // UpgradeToVersion to delete the database file.
            var previousVersion = "Teal";
            if (File.Exists(loginDBVersionPath))
            {
                using (var reader = new StreamReader(loginDBVersionPath))
                {
                    // The whole file content is compared by exact string equality, so only content
                    // that is exactly "Teal" triggers the delete.
                    previousVersion = reader.ReadToEnd();
                }
            }
            // The database file name is "login" followed by the extension of the configured data
            // layer.
            String _fileName = fileName + extension;
            // Runs before the new marker is written and before the DAOs are created.
            UpgradeToVersion(previousVersion, Path.Combine(FileSystem.GetStoragePath(), _loginPath, _fileName));

            // Makes sure the marker's folder exists before writing; once the new marker is stored,
            // later constructions skip the delete.
            FileSystem.BuildFolderIfMissing(loginDBVersionPath);
            using (  var writer = new StreamWriter(loginDBVersionPath))
            {
                // StreamWriter replaces any earlier content, so the file holds only the new
                // marker.
                writer.Write("Seafoam");
            }

            //Get Database Configuration
            DatabaseConfig _databaseConfig = m_LocalDatabaseCache.GetDBConfig("", _fileName, null);

            // Create the DAOs
            m_LoginClientDAO = new DAOs.LoginClientDAO(m_ConnectionManager, _databaseConfig);
            // Both DAOs share the same connection manager and database configuration.
            m_LoginSystemUserDAO = new DAOs.LoginSystemUserDAO(m_ConnectionManager, _databaseConfig);

        }

        /// <summary>
        /// Only the value "Teal" causes any action; here _loginPath receives the full path of the
        /// database file, not a folder.
        /// </summary>
        private void UpgradeToVersion(string previousVersion, string _loginPath)
        {
            if (previousVersion == "Teal")
            {
                if (System.IO.File.Exists(_loginPath))
                {
                    System.IO.File.Delete(_loginPath);
                }
            }
        }

        /// <summary>
        /// Get All Client information contained in Database
        /// </summary>
        /// <returns></returns>
        public List<LoginClient> GetLoginClients()
        {
            try
            {
                System.Threading.Monitor.Enter(m_LockObject);
                List<LoginClient> _clientList = m_LoginClientDAO.GetLoginClients();
                foreach (LoginClient _client in _clientList)
                {
                    // Runs one query per client while the lock is held, so each returned client
                    // arrives with LoginSystemUsers filled in, which GetLoginSystemUser searches.
                    _client.LoginSystemUsers = m_LoginSystemUserDAO.GetSystemUsersByClientId(_client.ID);
                }

                return _clientList;
            }
            finally
            {
                System.Threading.Monitor.Exit(m_LockObject);
            }
        }


        /// <summary>
        /// Get All Client instances in Database matching the given client name.
        /// </summary>
        /// <returns></returns>
        public List<LoginClient> GetLoginClients(string _clientName)
        {
            try
            {
                System.Threading.Monitor.Enter(m_LockObject);
                List<LoginClient> _clientList = m_LoginClientDAO.GetLoginClients(_clientName);
                // A null result from the DAO is passed back to the caller as null.
                if (_clientList != null)
                {
                    foreach (LoginClient _client in _clientList)
                    {
                        _client.LoginSystemUsers = m_LoginSystemUserDAO.GetSystemUsersByClientId(_client.ID);
                    }
                }

                return _clientList;
            }
            finally
            {
                System.Threading.Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Any exception is logged and swallowed, so the caller gets no signal when the update
        /// fails; an unknown GUID also changes nothing, without any error.
        /// </summary>
        public void ChangeUsersPassword(Guid _systemUserGuid, string _newPassword, string _plainTextKey)
        {
            try
            {
                TraceFileHelper.Verbose("Getting LoginSystem User");
                LoginSystemUser _systemUser = m_LoginSystemUserDAO.Get(_systemUserGuid);
                if (_systemUser != null)
                {
                    // The user object is updated from the new password and the plain-text key, and
                    // UpdatePassword then writes that changed state.
                    _systemUser.setDecryptedDatabaseKey(_newPassword, _plainTextKey);

                    m_LoginSystemUserDAO.UpdatePassword(_systemUser);
                    TraceFileHelper.Verbose("Password Cached");
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }
        }



        #region Persistance Logic

        /// <summary>
        /// Adds a Login Client to Login DB
        /// </summary>
        /// <param name="_client"></param> 
        /// <param name="_clientGuid"></param> 
        /// <param name="_clientName"></param> 
        /// <param name="_url"></param>
        /// <param name="_isDemo"></param>
        /// <param name="_chandelierId"></param>
        public void AddToLoginDB(ref LoginClient _client, Guid _clientGuid, string _clientName, string _url, bool _isDemo = false, string _chandelierId = null)
        {
            try
            {
                System.Threading.Monitor.Enter(m_LockObject);
                // When the caller passes null, a new client is built, and the ref parameter hands
                // it back so the caller can read its ID after Persist.
                if (_client == null)
                {
                    _client = new LoginClient
                                  {
                                      Guid = _clientGuid,
                                      Name = _clientName,
                                      ServerURL = _url,
                                      IsDemo = _isDemo,
                                      ChandelierIdentifier = _chandelierId
                                  };
                }

                // An ID of 0 is treated as not yet stored; a client that already has an ID is left
                // unchanged.
                if (_client.ID == 0) m_LoginClientDAO.Persist(_client);
            }
            finally
            {
                System.Threading.Monitor.Exit(m_LockObject);
            }
        }


        /// <summary>
        /// Adds a Login System User to Login DB
        /// </summary>
        /// <param name="_user"></param> 
        /// <param name="_client"></param> 
        /// <param name="_systemUser"></param>
        /// <param name="_departmentName"></param> 
        /// <param name="_password"></param> 
        public void AddToLoginDB(ref LoginSystemUser _user, LoginClient _client, SystemUser _systemUser, string _departmentName, string _password, string _plainTextKey, bool _isDemo)
        {
            try
            {
                System.Threading.Monitor.Enter(m_LockObject);
                // Both branches set the key and persist, and differ only in building the object;
                // _client must be non-null with a stored ID, because its ID is used here and for
                // the latest flags below.
                if (_user == null)
                {
                    _user = new LoginSystemUser
                                {
                                    Guid = _systemUser.Guid,
                                    UserName = _systemUser.Username,
                                    LoginClientID = _client.ID,
                                    DepartmentGuid = _systemUser.PartyGuid,
                                    Department = _departmentName
                                };

                    _user.setDecryptedDatabaseKey(_password, _plainTextKey);
                    m_LoginSystemUserDAO.Persist(_user);
                }
                else
                {
                    _user.setDecryptedDatabaseKey(_password, _plainTextKey);

                    m_LoginSystemUserDAO.Persist(_user);
                }
                // Runs after Persist so that _user.ID is available when this user is flagged as
                // the latest login.
                AddMostRecentLogin(_client.ID, _user.ID, _isDemo);

            }
            finally
            {
                System.Threading.Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Makes sure it is the most Recent: clientId and Login to be flagged Latest and opposites to be flaged not Latest..
        /// </summary>
        /// <param name="_clientId">The clientId of the most recent login client.</param>
        /// <param name="_userId">The userId of the most recent login user.</param>
        /// <param name="_isDemo">Whether it was a Demo instance or not.</param>
        internal void AddMostRecentLogin(int _clientId, int _userId, bool _isDemo)
        {
            try
            {
                System.Threading.Monitor.Enter(m_LockObject);
                // The client is flagged first, then the user within that client; both calls get
                // the same demo flag.
                m_LoginClientDAO.SetLatest(_clientId, _isDemo);
                m_LoginSystemUserDAO.SetLatest(_clientId, _userId, _isDemo);
            }
            finally
            {
                System.Threading.Monitor.Exit(m_LockObject);
            }
        }



        /// <summary>
        /// Get the Last Login data, which is the data used to log back in when off-line.
        /// </summary>
        /// <param name="_companyName"></param>
        /// <param name="_userName"></param>
        public void GetLastLogin(out string _companyName, out string _userName)
        {
            try
            {
                System.Threading.Monitor.Enter(m_LockObject);
                LoginClient _client = m_LoginClientDAO.GetLatest();
                if (_client != null)
                {
                    _companyName = _client.Name;

                    // Only the latest user of the latest client is read, so the company name can
                    // be set while the user name is null.
                    LoginSystemUser _la = m_LoginSystemUserDAO.GetLatestByClientId(_client.ID);

                    if (_la != null)
                        _userName = _la.UserName;
                    else
                        _userName = null;
                }
                else
                {
                    _companyName = null;
                    _userName = null;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(m_LockObject);
            }
        }

        /// <summary>
        /// Get login system user from the given client
        /// </summary>
        /// <param name="_client"></param>
        /// <param name="_strUsername"></param>
        /// <returns></returns>
        public LoginSystemUser GetLoginSystemUser(LoginClient _client, String _strUsername)
        {
            try
            {
                System.Threading.Monitor.Enter(m_LockObject);
                // Searches only the client's already loaded user list, with no database query; the
                // name comparison ignores case.
                foreach (LoginSystemUser _user in _client.LoginSystemUsers)
                {
                    if (String.Compare(_strUsername, _user.UserName, true) == 0)
                    {
                        return _user;
                    }
                }

                return null;
            }
            finally
            {
                System.Threading.Monitor.Exit(m_LockObject);
            }

        }


        /// <summary>
        /// Removes the matching user from every client with the given name; each call inside takes
        /// and releases the lock separately, and the delete runs outside it.
        /// </summary>
        public void RemoveLoginSystemUser(string _client, string _strUsername)
        {

            List<LoginClient> _clientList = GetLoginClients(_client);

            if (_clientList != null)
            {
                foreach (LoginClient _cLient in _clientList)
                {
                    LoginSystemUser _systemUser = GetLoginSystemUser(_cLient, _strUsername);
                    if (_systemUser != null)
                    {
                        m_LoginSystemUserDAO.DeleteSystemUser(_systemUser.ID);
                    }
                }
            }

        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Each member is disposed and then set to null, so a second call to Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_ConnectionManager != null)
            {
                m_ConnectionManager.Dispose();
                m_ConnectionManager = null;
            }
            if (m_LocalDatabaseCache != null)
            {
                m_LocalDatabaseCache.Dispose();
                m_LocalDatabaseCache = null;
            }
            if (m_LoginClientDAO != null)
            {
                m_LoginClientDAO.Dispose();
                m_LoginClientDAO = null;
            }
            if (m_LoginSystemUserDAO != null)
            {
                m_LoginSystemUserDAO.Dispose();
                m_LoginSystemUserDAO = null;
            }
        }

        #endregion


        /// <summary>
        /// Allows the running of a raw SQL stmt.  Normally reserved for support staff and used in a limited fasion in the wild.
        /// </summary>
        public DataSet RunUnsafeSQL(string _sql)
        {
            // The statement text goes unchanged to the client DAO and its result comes back as a
            // DataSet; no lock is taken here.
            return m_LoginClientDAO.RunUnsafeSQL(_sql);
        }
    }
}
