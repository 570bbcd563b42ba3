/*
 * Handles login sessions: a user is checked either by password or, on the single-sign-on path, by
 * asking Amazon Cognito for an identity id, and a successful login stores a remote session and
 * returns its guid as the token. LoginSSO does the external check and then calls Login with an
 * already resolved SystemUser, so Login skips the password check. Login can also let the
 * configured admin keyset impersonate another keyset before the session is saved. Stored sessions
 * are read back by guid. Persist and PublishObject pass objects tied to a session into workflow
 * evaluation.
 */
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using System;

namespace NorreRex.ServerSession.Managers
{
    ///<summary>
    ///Manager for Login session
    ///</summary>
    public class SessionManager : AbstractManager
    {
        #region > Constructors <
        ///<summary>Constructor.</summary>
        ///<param name="_dbConfig">Database configuration.</param>
        public SessionManager(DatabaseConfig _dbConfig)
            : base(_dbConfig)
        {

        }
        #endregion

        #region > Get Session <
        /// <summary>
        /// Attempt to grab remote session for give session guid.
        /// </summary>
        /// <param name="_sessionGuid">Session guid to grab from remote session table.</param>
        /// <returns>Returns remote session if found</returns>
        public RemoteSession GetRemoteSession(Guid _sessionGuid)
        {
            // The connection manager type comes from casting the configured DBType to
            // DataLayerTypes. Both the connection manager and the DAO are disposed when the using
            // blocks exit, which happens after Get has produced the return value.
            using (AbstractConnectionManager cManager =
                DBFactory.GetConnectionManager((DataLayerTypes)(DBConfig.DBType)))
            {
                using (NorreRex.ServerSession.DAOs.RemoteSessionDAO DAO =
                    new NorreRex.ServerSession.DAOs.RemoteSessionDAO(cManager, DBConfig))
                {
                    return DAO.Get(_sessionGuid);
                }
            }
        }
        #endregion

        /// <summary>
        /// Login via Identity Attested 
        /// </summary>
        public LoginResult LoginSSO(string _company, string _user, string _password, string _loginProvider, string _deviceId,
            string _hostAddress, Guid _appGuid, string _version, string _deviceDescription, string _osVersion,
            DataLayerTypes? _dataLayerTypes, out Guid _sessionToken, Guid? _impersonateKeyset = null)
        {
            // Any exception not caught inside, including ones from the settings lookups or the
            // nested Login call, reaches the outer catch. It is logged there, and the method
            // returns FailedDueToException with an empty token.
            try
            {
                //grab system to setup dynamodb authentication
                ServerData.Managers.SystemManager sysMgr = new ServerData.Managers.SystemManager(DBConfig);
                BiomeSystem biomeSystem = sysMgr.GetSystem();
                // All four Cognito settings are read against the single system record returned by
                // GetSystem.
                string accessKey = sysMgr.GetSysInfoString(biomeSystem.Guid, GuidConstants.SYS_INFO_S3_ACCESS_KEY, null);
                string secretKey = sysMgr.GetSysInfoString(biomeSystem.Guid, GuidConstants.SYS_INFO_S3_SECRET_KEY, null);
                string region = sysMgr.GetSysInfoString(biomeSystem.Guid, GuidConstants.SYS_INFO_S3_REGION, null);
                string identityPoolId = sysMgr.GetSysInfoString(biomeSystem.Guid, GuidConstants.SYS_INFO_COGNITO_IDENTITY_POOL_ID, null);

                // If any of the four settings is null or empty, this throws, and the outer catch
                // turns that into FailedDueToException.
                if (string.IsNullOrEmpty(accessKey) || string.IsNullOrEmpty(secretKey) || 
                    string.IsNullOrEmpty(region) || string.IsNullOrEmpty(identityPoolId))
                {
                    throw new Exception("One or more values for the Amazon Dynamo config are missing");
                }

                //create cognito credentials and client
                var credentials = new Amazon.Runtime.AnonymousAWSCredentials();
                // The client uses anonymous credentials, so requests go out unsigned; the region
                // setting only chooses the endpoint.
                var client = new Amazon.CognitoIdentity.AmazonCognitoIdentityClient(credentials,
                    Amazon.RegionEndpoint.GetBySystemName(region));

                //request identity id from cognito and see if we get this users id back
                Amazon.CognitoIdentity.Model.GetIdRequest request = new Amazon.CognitoIdentity.Model.GetIdRequest();
                request.IdentityPoolId = identityPoolId;
                request.Logins = new System.Collections.Generic.Dictionary<string, string>();
                // The _password argument is sent as the token for _loginProvider, and Cognito
                // resolves that token to an identity id.
                request.Logins.Add(_loginProvider, _password);
                try
                {
                    var response = client.GetId(request);
                    // Authentication passes only when the identity id from Cognito equals _user
                    // exactly, so _user has to hold the Cognito identity id.
                    if (response.IdentityId != _user)
                    {
                        TraceFileHelper.Exception("Failed to match provided identity {0} with cognito identity ({1}).", _user, response.IdentityId);
                        _sessionToken = Guid.Empty;
                        return LoginResult.Failure;
                    }
                }
                catch (Exception _e)
                {
                    // Any error from GetId, such as a rejected token, counts as an ordinary failed
                    // login (Failure), not as FailedDueToException.
                    TraceFileHelper.Exception("Failed authentication attempt in LoginSSO(). User " + _user);
                    TraceFileHelper.Exception(_e);
                    _sessionToken = Guid.Empty;
                    return LoginResult.Failure;
                }

                //grab client 
                ServerData.Managers.PartyManager pMgr = new ServerData.Managers.PartyManager(DBConfig);
                // If no client matches _company, clientGuid.Value throws, and the outer catch
                // returns FailedDueToException.
                Guid? clientGuid = pMgr.GetClientGuid(_company);
                SystemUser systemUser = pMgr.GetSystemUser(clientGuid.Value, _user);
                if (systemUser == null)
                {
                    //this shouldn't be possible because keyset needs to exist in the remote session table
                    TraceFileHelper.Info("Failed authentication attempt in LoginSSO(). SystemUser doesn't exist yet. User " + _user);
                    _sessionToken = Guid.Empty;
                    return LoginResult.SuccessNoCache;
                }
                // The resolved systemUser is passed with a null password, which makes Login treat
                // the user as already validated.
                return Login(_company, _user, null, _deviceId,
                    _hostAddress, _appGuid, _version, _deviceDescription, _osVersion,
                    _dataLayerTypes, out _sessionToken, _impersonateKeyset, systemUser);
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception("Unhandled exception during LoginSSO().");
                TraceFileHelper.Exception(_e);
            }
            _sessionToken = Guid.Empty;
            return LoginResult.FailedDueToException;
        }


        #region > Login <
        /// <summary>
        /// Login user to remote system.
        /// </summary>
        /// <param name="_company">Company identifier.</param>
        /// <param name="_user">User identifier.</param>
        /// <param name="_password">User password.</param>
        /// <param name="_deviceId">Device id</param>
        /// <param name="_hostAddress">Connection ID.</param>
        /// <param name="_appGuid">App guid</param>
        /// <param name="_version">App version</param>
        /// <param name="_deviceDescription">Device description</param>
        /// <param name="_osVersion">OS VersionDescription</param>
        /// <param name="_sessionToken">Sessino guid returned.</param>
        /// <param name="_impersonateKeyset">If the ClientGuid is CHAND_ADMIN, this is the guid of the keyset to impersonate</param>
        /// <returns>Login result</returns>
        
        public LoginResult Login(string _company, string _user, string _password, string _deviceId,
            string _hostAddress, Guid _appGuid, string _version, string _deviceDescription, string _osVersion, 
            DataLayerTypes? _dataLayerTypes, out Guid _sessionToken, Guid? _impersonateKeyset = null, 
            SystemUser _systemUser = null)
        {
            // The result starts as Failure and the token as Empty, so every path that does not
            // reach the persist step returns an empty token.
            LoginResult result = LoginResult.Failure;
            _sessionToken = Guid.Empty;

            ServerData.Managers.PartyManager pMgr = new ServerData.Managers.PartyManager(DBConfig);
            CacheReferenceManager CRMgr = new CacheReferenceManager(DBConfig);

            // A SystemUser supplied by the caller counts as authenticated. The password is only
            // checked through TryValidateUser when no user is supplied.
            bool validated = _systemUser != null;

            if (!validated)
            {
                validated = pMgr.TryValidateUser(_company, _user, _password, out _systemUser);
            }

            // rs is a partial session used only as context for LogSUA. It is never persisted and
            // is never given a session Guid here.
            RemoteSession rs = new RemoteSession();
            rs.DeviceID = _deviceId;
            rs.VersionNumber = _version;
            rs.ApplicationGuid = _appGuid;

            if (_systemUser != null)
            {
                rs.SystemUserGuid = _systemUser.Guid;
                rs.KeysetGuid = _systemUser.RootPartyGuid;
                rs.PartyGuid = _systemUser.PartyGuid;
            }

            // Party is logged as an empty guid when no user was resolved, for example after a
            // wrong password.
            string appendedMessage = string.Format("(Client: {0}, Party: {1}, User: {2}, Version Given: {3}, AppGuid: {4}, DeviceDesc: {5}, OSVers: {6})",
                _company, (_systemUser == null ? System.Guid.Empty : _systemUser.PartyGuid), _user, _version, _appGuid, _deviceDescription, _osVersion);

            if (validated)
            {
                result = LoginResult.Success;

                //verify version
                ServerData.Managers.SystemManager sysMan = new ServerData.Managers.SystemManager(DBConfig);
                BiomeSystem sys = sysMan.GetSystem();
                // Callers using the web service kit application skip the version check. Every
                // other application needs a version that ValidateVersion accepts, or the result
                // becomes SuccessBadVersion.
                if (_appGuid != NorreRex.Objects.Constants.BiomeApplicationIdentifier.WEB_SERVICE_KIT
                    && !sysMan.ValidateVersion(sys.Guid, _version, _appGuid))
                {
                    result = LoginResult.SuccessBadVersion;

                    string message = string.Format("Invalid version number given for user during login {0}", appendedMessage); ;
                    TraceFileHelper.Exception(message);
                    LogSUA("User Login SuccessBadVersion", message, rs, _hostAddress);
                }
                else if (_dataLayerTypes != null 
                    && _systemUser != null 
                    && CRMgr.GetPBCCount(_systemUser.RootPartyGuid, _systemUser.PartyGuid, 0, _dataLayerTypes.Value) <= 0)
                {
                    result = LoginResult.SuccessNoCache;

                    string message = string.Format("Failed to find a PBC for given user during login {0}", appendedMessage); ;
                    TraceFileHelper.Exception(message);
                    LogSUA("User Login SuccessNoCache", message, rs, _hostAddress);
                }
            }
            else
            {
                string message = string.Format("Failed to login {0}", appendedMessage);
                LogSUA("User Login Failed", message, rs, _hostAddress);
            }

            // Only plain Success creates a session. SuccessBadVersion and SuccessNoCache return
            // with an empty token.
            if (_systemUser != null && result == LoginResult.Success)
            {

                RemoteSession session = new RemoteSession
                {
                    ActivityCount = 0,
                    CreatedDateTime = DateTime.UtcNow,
                    DeviceID = _deviceId,
                    Guid = Guid.NewGuid(),
                    LastIPAddress = _hostAddress,
                    SystemUserGuid = _systemUser.Guid,
                    PartyGuid = _systemUser.PartyGuid,
                    KeysetGuid = _systemUser.RootPartyGuid,
                    VersionNumber = _version,
                    ApplicationGuid = _appGuid,
                    DeviceDescription = _deviceDescription,
                    OSVersion = _osVersion
                };
                session.LastAccessDateTime = session.CreatedDateTime;
                // Last access starts equal to creation time, and expiry is fixed at seven days
                // later. A session created at 08:00 UTC expires at 08:00 UTC seven days on.
                session.ExpirationDateTime = session.CreatedDateTime.AddDays(7);

                // Impersonation is checked before anything is persisted. A rejected request stores
                // nothing and returns Failure with the token still empty.
                if (!GuidHelper.IsNullOrEmpty(_impersonateKeyset))
                {
                    if (!VerifyKeysetImpersonation(session, _impersonateKeyset.Value))
                    {
                        string message = string.Format("Failed to impersonate keyset {0}", _impersonateKeyset.Value);
                        // The log uses rs, which still carries the real user's keyset, party and
                        // user guids.
                        LogSUA("User Login failed", message, rs, _hostAddress);
                        return LoginResult.Failure;
                    }
                    else
                    {
                        string message = string.Format("Impersonating keyset {0}", _impersonateKeyset.Value);
                        LogSUA("Keyset Impersonation succeeded", message, rs, _hostAddress);
                    }
                }

                // Nothing here catches exceptions from Persist, so a storage failure propagates
                // out of Login before the token is set.
                using (AbstractConnectionManager cManager =
                DBFactory.GetConnectionManager((DataLayerTypes)(DBConfig.DBType)))
                {
                    using (NorreRex.ServerSession.DAOs.RemoteSessionDAO DAO =
                        new NorreRex.ServerSession.DAOs.RemoteSessionDAO(cManager, DBConfig))
                    {
                        DAO.Persist(session);
                    }
                }

                // The token is assigned only after the session has been persisted.
                _sessionToken = session.Guid;

                string message2 = string.Format("Login Success {0}", appendedMessage);
                // This success entry is logged with rs rather than session, so it shows the keyset
                // the user authenticated with and no session guid.
                LogSUA("User Login succeeded", message2, rs, _hostAddress);
            }

            return result;
        }

        /// <summary>
        /// Only a session whose authenticated keyset equals the configured admin keyset may
        /// impersonate. On success the session is changed in place: KeysetGuid becomes the target
        /// first, PartyGuid is then copied from it so both hold the target guid, and the user
        /// becomes the fixed impersonation user. On failure the session is left unchanged.
        /// </summary>
        private bool VerifyKeysetImpersonation(RemoteSession _session, Guid _impersonationGuid)
        {
            if (VerifyChandelierAdmin(_session.KeysetGuid))
            {
                _session.KeysetGuid = _impersonationGuid;
                _session.Impersonating = true;
                _session.PartyGuid = _session.KeysetGuid;
                _session.SystemUserGuid = GuidConstants.PRIVENEX_ADMIN_IMPERSONATION_USER;
                
                return true;
            }
            return false;
        }

        private bool VerifyChandelierAdmin(System.Guid _authenticatedKeyset)
        {
            ServerData.Managers.SystemManager sysMan = new ServerData.Managers.SystemManager(DBConfig);
            BiomeSystem sys = sysMan.GetSystem();
            Guid chandelierEntGuid = Guid.Empty;
            // A missing or unparsable setting returns false, so impersonation is refused whenever
            // the admin keyset is not configured.
            if (!Guid.TryParse(sysMan.GetSysInfoString(sys.Guid,
                GuidConstants.SYS_INFO_PRIVENEX_ADMIN_ENT, null), out chandelierEntGuid))
            {
                return false;
            }
            if (_authenticatedKeyset != chandelierEntGuid)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Every exception from the trace call is swallowed, so a logging failure can never change
        /// the outcome of a login.
        /// </summary>
        protected void LogSUA(string _message, string _details, RemoteSession _session, string _hostAddress)
        {
            try
            {
                TraceFileHelper.Info(new TraceFileHelper.SystemLog()
                {
                    PartyGuid = _session.PartyGuid,
                    SystemUserGuid = _session.SystemUserGuid,
                    ClientGuid = _session.KeysetGuid,
                    Action = _message,
                    Message = _details,
                    IPAddress = _hostAddress,
                    DeviceID = _session.DeviceID,
                    VersionNumber = _session.VersionNumber,
                    ApplicationGuid = _session.ApplicationGuid,
                    SessionGuid = _session.Guid
                });
            }
            catch { }
        }
        #endregion

        #region > Persist <
        /// <summary>
        /// Persiste object.
        /// </summary>
        /// <param name="_context">Http Context.</param>
        /// <param name="_remoteSession">Remote session.</param>
        /// <returns>Returns value to return to user.</returns>
        public string Persist(System.Web.HttpContext _context,
            RemoteSession _remoteSession)
        {
            //grab entity from xml
            NorreRex.Objects.QueuedObject qo =
                NorreRex.Helpers.XmlSerializationHelper.DeSerializeObject<NorreRex.Objects.QueuedObject>(
                new System.IO.StreamReader(_context.Request.InputStream).ReadToEnd(), true);

            // The request body is read to the end and deserialized as a QueuedObject. The wrapped
            // object is then extracted, validated and handed to workflow evaluation.
            NorreRex.ServerData.Managers.ValidationManager vm = new ServerData.Managers.ValidationManager(DBConfig);
            // The explicit cast throws if the extracted object is not an AbstractObject. A null
            // result falls through to the deserialization exception below.
            AbstractObject ao = (AbstractObject)QueuedObject.GetObject(qo);

            if (ao != null)
            {
                // Validation is scoped to the session's keyset and system user. Failure is
                // reported by throwing rather than by a return value, so callers only ever receive
                // the success string.
                if (vm.Validate(ao, _remoteSession.KeysetGuid, _remoteSession.SystemUserGuid))
                {
                    WorkflowManager mgr = new WorkflowManager(DBConfig, false);
                    // The session's keyset, user, party, session guid and device id go to workflow
                    // evaluation together with the object.
                    mgr.GenerateEvaluateForWorkflow(_remoteSession.KeysetGuid, _remoteSession.SystemUserGuid,
                        _remoteSession.PartyGuid, _remoteSession.Guid, _remoteSession.DeviceID, ao);

                    return "<success/>";
                }
                else
                {
                    throw new Exception("Object failed validation");
                }
            }
            else
            {
                throw new Exception("Object failed deserialization.");
            }
        }

        /// <summary>
        /// Publish object to Queue
        /// </summary>
        /// <param name="_obj">Object to publish.</param>
        /// <param name="_context">Http Context.</param>
        /// <param name="_remoteSession">Remote session.</param>
        private static void PublishObject<T>(T _obj, System.Web.HttpContext _context, RemoteSession _remoteSession)
            where T : NorreRex.Interfaces.IQueueSerializable
        {
            // The object is wrapped in a payload stamped with the session's identity guids, the
            // caller's remote IP, this server's machine name and the current UTC time.
            MessagePayload mp = new MessagePayload()
            {
                ClientGuid = _remoteSession.KeysetGuid,
                PartyGuid = _remoteSession.PartyGuid,
                DateTimeStamp = DateTime.UtcNow,
                DeviceID = _remoteSession.DeviceID,
                SessionGuid = _remoteSession.Guid,
                SystemUserGuid = _remoteSession.SystemUserGuid,
                IPAddress = WebHelper.GetRemoteIP(_context.Request),
                SourceServer = _context.Server.MachineName,
                MessageObject = _obj,
                VersionNumber = _remoteSession.VersionNumber
            };

            try
            {
                // Because the method is static it cannot use the instance DBConfig, so it loads
                // the database configuration named "Data" on each call.
                var DBConfig = Configuration.ConfigurationManager.GetDatabaseConfig("Data");
                WorkflowManager mgr = new WorkflowManager(DBConfig, false);
                mgr.GenerateEvaluateForWorkflow(
                    mp.ClientGuid, mp.SystemUserGuid, mp.PartyGuid, mp.SessionGuid, mp.DeviceID, mp);
            }
            catch (Exception)
            {
                // Any failure, including a configuration lookup failure, is rethrown as a generic
                // exception that does not keep the original as its inner exception.
                throw new Exception("Failed to persist.");
            }
        }
        #endregion
    }
}
