/*
 * Decides whether a user may log in and where their local cache database lives. ValidateUser runs
 * the internal check and, when a database path comes back, sets FileSystem's party path to it. The
 * internal check runs under an instance lock and resolves the client name and application server
 * URL through discovery. It checks the app version when the server can be reached, then tries to
 * unlock an existing local cache using the key stored in the login database. Otherwise it logs in
 * against the server, records the client and user, and decides whether precaching is needed.
 * Outcomes are reported through ValidationResult rather than through exceptions.
 */
namespace NorreRex.Managers
{
    #region

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Threading;
    using Android.OS;
    using NorreRex.Controllers;
    using NorreRex.Database;
    using NorreRex.Enums;
    using NorreRex.Helpers;
    using NorreRex.Local.Objects;
    using NorreRex.LocalStorage.Managers;
    using NorreRex.Objects;
    using NorreRex.RestAgents;

    using DataLayerTypes = global::DataLayerTypes;

    #endregion

    /// <summary>
    /// Owns a LoginManager for the lifetime of the instance and releases it in Dispose.
    /// </summary>
    public class UserValidationManager : IDisposable
    {
        #region Fields

        /// <summary>
        /// The m_ lock object.
        /// </summary>
        private readonly object m_LockObject = new object();

        /// <summary>
        /// The m_ login manager.
        /// </summary>
        private LoginManager m_LoginManager = new LoginManager();

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The validate user.
        /// </summary>
        /// <param name="_validationInfo">
        /// The validation Info.
        /// </param>
        /// <returns>
        /// The <see cref="ValidationInfoWithStatus"/>.
        /// </returns>
        public ValidationInfoWithStatus ValidateUser(ValidationInfoWithStatus _validationInfo)
        {
            // The result may be the object passed in or a new one (for InvalidClient and
            // ContractExpired), so callers must use the returned value.
            ValidationInfoWithStatus validationResults = this.InternalValidateUser(_validationInfo);
            // Only results that set DBPath, such as the success paths, change the party path.
            if (!string.IsNullOrEmpty(validationResults.DBPath))
            {
                FileSystem.SetPartyPath(validationResults.DBPath);
            }

            return validationResults;
        }

        /// <summary>
        /// The validate user.
        /// </summary>
        /// <param name="_validationInfo">
        /// The validation Info.
        /// </param>
        /// <returns>
        /// The <see cref="ValidationInfoWithStatus"/>.
        /// </returns>
        private ValidationInfoWithStatus InternalValidateUser(ValidationInfoWithStatus _validationInfo)
        {
            // Declared outside the try so the finally block can dispose whichever connection was
            // last assigned.
            ConnectionController connection = null;
            try
            {
                // Entering the monitor inside try, with the exit in finally, serialises
                // validations on this instance and keeps an exception from leaving the lock held.
                Monitor.Enter(this.m_LockObject);
                var dbType = (DataLayerTypes)Config.GetIntegerValue("DBType");

                // Stays false unless no stored login user is found for this client and display
                // name.
                bool firstLogin = false;
                // With no client name given, discovery looks up the clients this display name may
                // use in the configured vertical, and the first one is used.
                if (string.IsNullOrEmpty(_validationInfo.Credentials.ClientName))
                {
                    // Try to lookup Client Name with Display Name
                    DiscoveryManager dm = new DiscoveryManager();

                    // Query Login only to get all the clients user has permission to login to
                    List<string> clientNames = dm.GetClientNames(_validationInfo.Credentials.DisplayName, Config.GetSettingValue("Vertical"));
                    // A null list and an empty list both leave ClientName null, which ends with
                    // UserNotFound.
                    _validationInfo.Credentials.ClientName = clientNames?.FirstOrDefault();

                    if (_validationInfo.Credentials.ClientName == null)
                    {
                        _validationInfo.ValidationResult = ValidationResult.UserNotFound;
                        return _validationInfo;
                    }
                }

                // Demo logins are not written to the trace log.
                if (!_validationInfo.Demo)
                {
                    LogValidationInfo(_validationInfo.Credentials.ClientName, _validationInfo.Credentials.DisplayName);
                }

                // Null when this client has never been recorded locally, which in turn leaves
                // loginSystemUser null.
                var loginClient = this.m_LoginManager.GetLoginClients(_validationInfo.Credentials.ClientName).FirstOrDefault();

                LoginSystemUser loginSystemUser = null;
                if (loginClient != null)
                {
                    loginSystemUser = this.m_LoginManager.GetLoginSystemUser(loginClient, _validationInfo.Credentials.DisplayName);
                }

                // An empty URL returns a fresh object with InvalidClient, so none of the caller's
                // credentials are carried back.
                string appServerUrl = this.GetApplicationServerUrl(_validationInfo.Credentials.ClientName);

                if (string.IsNullOrEmpty(appServerUrl))
                {
                    return new ValidationInfoWithStatus { ValidationResult = ValidationResult.InvalidClient };
                }

                TraceFileHelper.Info("Web Services URL: {0}", appServerUrl);
                connection = new ConnectionController();
                connection.Connect(appServerUrl, true);

                // The version check runs only when online; an offline login skips it and can still
                // succeed from the local cache.
                if (connection.isConnected)
                {
                    // check for valid app version
                    AppCommAgent versionAgent = new AppCommAgent();
                    versionAgent.SetAppCommBaseUrl(appServerUrl);
                    // A failed version check returns a fresh object marked ContractExpired.
                    if (!versionAgent.CheckForValidVersion(_validationInfo.AppGuid, _validationInfo.VersionNumber).ValidVersion)
                    {
                        return new ValidationInfoWithStatus { ValidationResult = ValidationResult.ContractExpired };
                    }
                }

                // A stored login user means these credentials were used before, so the local cache
                // is tried first.
                if (loginSystemUser != null)
                {
                    // we have used these credentials in the past
                    string strDbName = null;
                    // Cognito logins locate the cache by user GUID; other logins use the
                    // department GUID plus the client GUID.
                    if (_validationInfo.IsCognitoLogin)
                    {
                        strDbName = FileSystem.GetDatabaseLocation(loginSystemUser.Guid, loginClient.ChandelierIdentifier);
                    }
                    else
                    {
                        strDbName = FileSystem.GetDatabaseLocation(
                            loginSystemUser.DepartmentGuid, loginClient.ChandelierIdentifier, loginClient.Guid);
                    }

                    // userPath is the per-user folder; the database itself is the "bCache" entry
                    // inside it.
                    string userPath = Path.Combine(FileSystem.GetStoragePath(), strDbName);

                    string databasePath = Path.Combine(userPath, "bCache");

                    // Check local is present and matches expected password.
                    if (DBFactory.IsDatabasePresent(dbType, databasePath))
                    {
                        try
                        {
                            bool isLocalUnlockable = false;
                            string cachePassword = string.Empty;
                            // A CryptographicException here means the stored key cannot be
                            // decrypted with the supplied unlock key. The cache is then treated as
                            // locked and the server login is tried.
                            try
                            {
                                cachePassword = loginSystemUser.getDecryptedDatabaseKey(_validationInfo.Credentials.DatabaseUnlockKey);
                                isLocalUnlockable = DBFactory.IsDatabaseUnlockable(dbType, databasePath, cachePassword);
                            }
                            catch (CryptographicException)
                            {
                                // ignore, we may have password changed and we just need to go down the first time login path
                            }

                            if (isLocalUnlockable)
                            {
                                // The auto-reset check needs the server, so it runs only while
                                // connected.
                                if (connection.isConnected)
                                {
                                    // check if we should reset the users cache
                                    this.CheckForAutoCacheReset(loginClient.Guid, dbType, databasePath, _validationInfo);
                                }

                                // firstLogin is always false on this branch because a stored login
                                // user was found.
                                _validationInfo.IsFirstLogin = firstLogin;
                                _validationInfo.Credentials.DBPassword = cachePassword;
                                _validationInfo.DBPath = userPath;
                                _validationInfo.ValidationResult = ValidationResult.Success;
                                _validationInfo.PrecachingRequired = false;
                                _validationInfo.Credentials.DepartmentGuid = loginSystemUser.DepartmentGuid;
                                _validationInfo.DepartmentName = loginSystemUser.Department;
                                _validationInfo.URL = appServerUrl;
                                _validationInfo.Credentials.ClientGuid = loginClient.Guid;
                                _validationInfo.Credentials.CurrentUserGuid = loginSystemUser.Guid;
                                _validationInfo.DBType = dbType;

                                // The successful local login is recorded as the most recent login
                                // before the version check runs.
                                this.m_LoginManager.AddMostRecentLogin(loginClient.ID, loginSystemUser.ID, _validationInfo.Demo);

                                // Check DB Version
                                bool VersionConflict = false;

                                var DBPath = Config.GetSettingValue("LoginDBPath", "Databases");

                                using (var bcache = DBFactory.GetLocalDatabaseCacheInstance(dbType, DBPath, userPath, true))
                                {
                                    using (var connectionManager = DBFactory.GetConnectionManager(bcache))
                                    {
                                        var ext = DBFactory.GetDataLayerExtension(dbType);
                                        // The database file name is the bCache path plus the data
                                        // layer's extension for this database type.
                                        var dbconfig = bcache.GetDBConfig(databasePath, databasePath + ext, _validationInfo.Credentials.DBPassword);
                                        using (var dm = new DataCacheManager(bcache, dbconfig, connectionManager))
                                        {
                                            // A missing DATABASE_VERSION record counts as a
                                            // conflict, as does a revision that differs from
                                            // DB_VERSION.
                                            var dataObject = dm.GetDataObject(GuidConstants.DATABASE_VERSION, NorreRex.LocalStorage.DAOs.DataObjectGetType.SystemData);

                                            if (dataObject != null)
                                            {
                                                VersionValidation version = dataObject.GetObject<VersionValidation>();

                                                if (version.DatabaseRevision != VersionValidation.DB_VERSION)
                                                {
                                                    VersionConflict = true;
                                                }
                                            }
                                            else
                                            {
                                                VersionConflict = true;
                                            }
                                        }
                                    }
                                }

                                // On a conflict the cache is deleted and precaching is required,
                                // but the result stays Success.
                                if (VersionConflict)
                                {
                                    ResetUserData(_validationInfo);
                                    _validationInfo.PrecachingRequired = true;
                                }

                                return _validationInfo;
                            }

                            // Reached only when an existing cache could not be unlocked; a fresh
                            // connection replaces the earlier one before falling through to the
                            // server login.
                            connection = new ConnectionController();
                            connection.Connect(appServerUrl);

                            // Offline with a locked cache, the credentials cannot be checked
                            // anywhere, so the result is InvalidCredentials.
                            if (!connection.isConnected)
                            {
                                // fall thru
                                _validationInfo.IsFirstLogin = firstLogin;
                                _validationInfo.ValidationResult = ValidationResult.InvalidCredentials;
                                _validationInfo.PrecachingRequired = false;
                                return _validationInfo;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any other failure on the local path is logged and then falls through
                            // to the server login below.
                            TraceFileHelper.Exception(ex);
                        }
                    }
                }
                else
                {
                    // No stored user for this client and name, so a successful server login will
                    // be treated as a first login.
                    firstLogin = true;
                }

                // cant verify locally OR unable to log in locally
                if (connection.isConnected)
                {
                    _validationInfo.IsFirstLogin = firstLogin;
                    _validationInfo.ValidationResult = ValidationResult.AuthenticationCallFailed;
                    _validationInfo.URL = appServerUrl;

                    AppCommAgent agent = new AppCommAgent(_validationInfo);
                    LoginResult result = agent.Login();

                    if (result == LoginResult.ContractExpired)
                    {
                        _validationInfo.ValidationResult = ValidationResult.ContractExpired;
                        _validationInfo.PrecachingRequired = false;
                        return _validationInfo;
                    }

                    if (result == LoginResult.LicenseMeteringEnforced)
                    {
                        _validationInfo.ValidationResult = ValidationResult.LicenseMeteringEnforced;
                        _validationInfo.PrecachingRequired = false;
                        return _validationInfo;
                    }

                    if (result == LoginResult.Success)
                    {
                        // check User has Grant to Access this app.
                        if (!this.UserHasAccessToThisApp(_validationInfo.AppGuid, agent))
                        {
                            _validationInfo.ValidationResult = ValidationResult.PermissionDenied;
                            _validationInfo.PrecachingRequired = false;

                            return _validationInfo;
                        }

                        string chandelierId = agent.GetChandelierIdentifier();
                        SystemUser user = agent.GetCurrentSystemUser();
                        string departmentName = agent.GetParty(user.PartyGuid).Name;

                        // An empty party name falls back to the client name.
                        if (string.IsNullOrEmpty(departmentName))
                        {
                            departmentName = _validationInfo.Credentials.ClientName;
                        }

                        // get user password for decrypt
                        Dictionary<Guid, string> libraryPasswords;
                        // Returns the cache password and fills a per-library password map through
                        // the out parameter.
                        string password = agent.GetCachePassword(out libraryPasswords);

                        // The client entry is written first because the user entry is saved
                        // against loginClient. The ref parameter matters when no client was stored
                        // locally, since loginClient.Guid is read further down.
                        this.m_LoginManager.AddToLoginDB(
                            ref loginClient, user.RootPartyGuid, _validationInfo.Credentials.ClientName, appServerUrl, _validationInfo.Demo, chandelierId);
                        
                        this.m_LoginManager.AddToLoginDB(
                            ref loginSystemUser, loginClient, user, departmentName, _validationInfo.Credentials.DatabaseUnlockKey, password, _validationInfo.Demo);

                        string dbName = null;
                        // Uses the same path scheme as the local branch, but built from the
                        // server's user data.
                        if (_validationInfo.IsCognitoLogin)
                        {
                            dbName = FileSystem.GetDatabaseLocation(user.Guid, chandelierId);
                        }
                        else
                        {
                            dbName = FileSystem.GetDatabaseLocation(user.PartyGuid, chandelierId, user.RootPartyGuid);
                        }

                        string userPath = Path.Combine(FileSystem.GetStoragePath(), dbName);

                        bool precachingRequired = true;

                        var databasePath = Path.Combine(userPath, "bCache");
                        // An existing cache skips precaching and only gets the auto-reset check;
                        // no database version check is done on this path.
                        if (DBFactory.IsDatabasePresent(dbType, databasePath))
                        {
                            precachingRequired = false;

                            this.CheckForAutoCacheReset(loginClient.Guid, dbType, databasePath, _validationInfo);
                        }

                        _validationInfo.DBType = dbType;
                        _validationInfo.PrecachingRequired = precachingRequired;
                        _validationInfo.Credentials.DBPassword = password;
                        _validationInfo.Credentials.LibraryPasswords = libraryPasswords;
                        _validationInfo.DBPath = userPath;
                        _validationInfo.ValidationResult = ValidationResult.Success;
                        _validationInfo.Credentials.ConnectedLoginSystemUser = user;
                        _validationInfo.DepartmentName = departmentName;
                        return _validationInfo;
                    }

                    // Any other login result returns with AuthenticationCallFailed still set.
                    return _validationInfo;
                }

                // Offline and not unlocked locally, so the result is NoConnection, with the URL
                // kept for the caller.
                _validationInfo.ValidationResult = ValidationResult.NoConnection;
                _validationInfo.URL = appServerUrl;
                return _validationInfo;

            }
            catch (Exception ex)
            {
                // An exception is logged and not rethrown; execution continues after the finally
                // block.
                TraceFileHelper.Exception(ex);
            }
            finally
            {
                if (connection != null)
                {
                    connection.Dispose();
                }

                Monitor.Exit(this.m_LockObject);
            }

            // something went wrong if we didnt return before this point.
            _validationInfo.ValidationResult = ValidationResult.AuthenticationCallFailed;
            return _validationInfo;
        }

        /// <summary>
        /// Only sets ResetDataRequested and deletes nothing. Both times are converted to UTC before
        /// comparing, so a reset set later than the cache's creation flags it. If either time is
        /// null, nothing changes, and any failure is logged with the flag left as it was.
        /// </summary>
        private void CheckForAutoCacheReset(Guid _clientGuid, DataLayerTypes _dbType, string _dbName, ValidationInfo _val)
        {
            try
            {
                DateTime? dateCreated = DBFactory.GetDatabaseCreatedDateTime(_dbType, _dbName);
                DateTime? resetTime = new AppCommAgent(_val).GetResetCacheDateTime(_clientGuid);

                // check for saved datetime
                if (resetTime != null && dateCreated != null)
                {
                    // reset will be in local time need to check against the database create date which is UTC
                    if (resetTime.Value.ToUniversalTime() > dateCreated.Value.ToUniversalTime())
                    {
                        // delete the cache
                        _val.ResetDataRequested = true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception("Unable to determine if cache should be auto reset.");
                TraceFileHelper.Exception(ex);
            }
        }

        /// <summary>
        /// The URL comes from discovery for this client in the configured Environment.
        /// </summary>
        public string GetApplicationServerUrl(string _clientName)
        {
            DiscoveryManager discoveryAgent = new DiscoveryManager();

            string environment = Config.GetSettingValue("Environment");
            return discoveryAgent.GetURL(_clientName, environment);
        }

        /// <summary>
        /// The remove user.
        /// </summary>
        /// <param name="_clientName">The _client name.</param>
        /// <param name="_userName">The _user name.</param>
        public void RemoveSystemUser(string _clientName, string _userName)
        {
            this.m_LoginManager.RemoveLoginSystemUser(_clientName, _userName);
        }

        ///<summary>
        /// The log info.
        /// </summary>
        /// <param name="_clientName">The _client name.</param>
        /// <param name="_userName">The _user name.</param>
        private static void LogValidationInfo(string _clientName, string _userName)
        {
            // FullName includes the assembly name, version, culture and public key token.
            var assemblyVersion = Assembly.GetExecutingAssembly().FullName;

            TraceFileHelper.Info("------------------------------------------------------------");
            TraceFileHelper.Info("Attempting to login:");
            TraceFileHelper.Info(string.Format("Client Name - {0}", _clientName));
            TraceFileHelper.Info(string.Format("Username - {0}", _userName));
            TraceFileHelper.Info(string.Format("Assembly - {0}", assemblyVersion));
            TraceFileHelper.Info(string.Format("Device ID - {0}", DeviceHelper.GetDeviceID()));
            TraceFileHelper.Info(string.Format("Device Manufacturer - {0}", Build.Manufacturer));
            TraceFileHelper.Info(string.Format("Device Model - {0}", Build.Model));
            TraceFileHelper.Info(string.Format("Device Description - {0}", LoginHelper.GetDeviceDescription()));
            TraceFileHelper.Info(string.Format("OS Version - {0}", LoginHelper.GetOSVersion()));
            TraceFileHelper.Info("------------------------------------------------------------");
        }

        /// <summary>
        /// The reset user data.
        /// </summary>
        /// <param name="_valInfo">The _val Info.</param>
        public static void ResetUserData(ValidationInfo _valInfo)
        {
            // Catch any Non-Upgradeable databases
            if (!string.IsNullOrEmpty(_valInfo.DBPath))
            {
                // An empty DBPath skips everything, so nothing is deleted.
                var databasePath = Path.Combine(_valInfo.DBPath, "bCache");

                // Drop the Database
                DBFactory.DeleteDatabase(_valInfo.DBType, databasePath);
                TraceFileHelper.Info("Version Conflict in Database: Path {0} Deleted.", databasePath);

                // A plain file at exactly the bCache path that is still present after
                // DeleteDatabase is removed as well.
                if (File.Exists(databasePath))
                {
                    File.Delete(databasePath);
                }
            }
        }

        /// <summary>
        /// The user has access to this app.
        /// </summary>
        /// <param name="_appGuid">The _app guid.</param>
        /// <param name="_agent">The _agent.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool UserHasAccessToThisApp(Guid _appGuid, AppCommAgent _agent)
        {
            // shortcuts
            if (_appGuid == NorreRex.Objects.Constants.BiomeApplicationIdentifier.TOUCH_MOBILE_LAUNCHER)
            {
                // The launcher app is always allowed without asking the server.
                return true;
            }

            // check perms
            return _agent.GetUserRunAppAllowed(_appGuid);
        }

        /// <summary>
        /// The field is set to null, so a second Dispose does nothing; methods that use the login
        /// manager cannot be used after disposal.
        /// </summary>
        public void Dispose()
        {
            if (this.m_LoginManager != null)
            {
                this.m_LoginManager.Dispose();
                this.m_LoginManager = null;
            }
        }

        #endregion
    }
}
