/*
 * Static login logic for the presentation layer. Company/user/password logins and provider-token
 * web logins are packed into a ValidationInfoWithStatus, checked by UserValidationManager, then
 * run through CheckForAutoResetData, which may wipe local data and force precaching. StartCaching
 * stores the result in a static field and, on success, either starts the precaching worker or
 * marks data as cached. The class also relays password events from the MobileCoreController
 * singleton once RegisterPasswordChangeEvents has run. It keeps the remembered company and user
 * lists, saves web-login credentials to a file, builds CAP URLs from config, emails contact
 * details over SMTP, and maps validation results to display text.
 */
namespace NorreRex.UI.PresentationLayer
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using NorreRex.Controllers;
    using NorreRex.Database;
    using NorreRex.Enums;
    using NorreRex.Helpers;
    using NorreRex.Local.Objects;
    using NorreRex.Managers;
    using NorreRex.Objects;
    using NorreRex.UI.ControlLayer;

    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Views;
    using Android.Net;
    using Android.Locations;
    using Android.OS;
    using Android.Graphics.Drawables;

    using Android.Widget;
    using Android.Text;

    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    public class plLogin : PresentationLayerBase
    {
        #region Email Info Credentials
        /// <summary>
        /// SMTP settings read only by EmailContactInfo: host, fixed recipient and sender, login,
        /// port 587, and the flag copied into SmtpClient.EnableSsl.
        /// </summary>
        private const string SMTP_SERVER = "email-smtp.us-east-1.amazonaws.com";
        private const string EMAIL_TO = "contact@company.example";
        private const string EMAIL_FROM = "noreply@company.example";
        private const string EMAIL_USER_NAME = "YOUR_SMTP_USER_NAME";
        private const string EMAIL_PASSWORD = "YOUR_SMTP_PASSWORD";
        private const int EMAIL_PORT = 587;
        private const bool EMAIL_TLS = true;
        /// <summary>
        /// File name under FileSystem.GetStoragePath() that SaveValidationCreds writes and
        /// LoadValidationCreds reads.
        /// </summary>
        private const string SAVED_CRED_FILE = "creds.me";
        #endregion

        /// <summary>
        /// Latest result handed to StartCaching, whatever its outcome. It is null before the first
        /// call and becomes null again when StartCaching receives null.
        /// </summary>
        private static ValidationInfoWithStatus m_viCurrentValInfo;

        /// <summary>
        /// Taken from the base class's Core. VerifyPassword and the one-argument SetNewPassword act
        /// on this user.
        /// </summary>
        public static SystemUser CurrentUser { get { return Core.MemoryCachedObjects.CurrentSystemUser; } }

        /// <summary>
        /// Raised by the PasswordHasChanged relay when the controller reports a changed password.
        /// </summary>
        public static event MobileCoreController.UsersPasswordHasChangedHandler PasswordHasChangedEvent;

        /// <summary>
        /// Raised by the UserMustChangePassword relay when the controller demands a password
        /// change.
        /// </summary>
        public static event MobileCoreController.UserMustChangePasswordHandler PasswordMustChangedEvent;

        #region Logged in User Info

        /// Summary
        /// Whether the user needs to change their password before doing anything else.
        /// Summary
        public static bool MustChangePassword
        {
            // Read fresh from the controller's cached user on every access.
            // ShouldAskForReauthentication reads it both before and after its server check.
            get { return MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.MustChangePassword; }
        }

        /// Summary
        /// Whether the user has just changed the password via the UI
        /// Summary
        public static bool PasswordChanged
        {
            get { return MobileCoreController.GetInstance().PasswordChanged; }
        }

        /// Summary
        /// Whether the session has been externally updated and we need to login again
        /// Summary
        public static bool SessionLost
        {
            get { return MobileCoreController.GetInstance().SessionLost; }
        }

        /// Summary
        /// The CurrentValidationInfo property.
        /// Summary
        public static ValidationInfoWithStatus CurrentValidationInfo
        {
            get { return m_viCurrentValInfo; }
        }

        #endregion

        #region Events
        /// Summary
        /// Registers events required for log-in and validation operations
        /// Summary
        public static void RegisterPasswordChangeEvents()
        {
            // Subscribes with +=, so a second call subscribes again and each controller event is
            // then relayed twice.
            MobileCoreController.GetInstance().UserMustChangePassword += UserMustChangePassword;
            MobileCoreController.GetInstance().UsersPasswordHasChanged += PasswordHasChanged;
        }

        /// <summary>
        /// The null check keeps the relay from throwing when nothing has subscribed to the static
        /// event; sender and arguments pass through unchanged.
        /// </summary>
        private static void UserMustChangePassword(object sender, EventArgs _ev)
        {
            if (PasswordMustChangedEvent != null)
            {
                PasswordMustChangedEvent(sender, _ev);
            }
        }

        private static void PasswordHasChanged(object sender, EventArgs _ev)
        {
            if (PasswordHasChangedEvent != null)
            {
                PasswordHasChangedEvent(sender, _ev);
            }
        }

        /// <summary>
        /// Checks the password against the cached CurrentUser and passes the app version from
        /// LoginHelper along with it.
        /// </summary>
        public static PasswordResult VerifyPassword(string _strPassword)
        {
            return PasswordChangeHelper.VerifyPassword(Core, CurrentUser, _strPassword, LoginHelper.GetVersion());
        }

        /// <summary>
        /// Changes the password for the account described by the given validation info rather than
        /// for the cached CurrentUser.
        /// </summary>
        public static PasswordResult SetNewPassword(ValidationInfo _validationinfo, string _strPassword)
        {
            return PasswordChangeHelper.ChangePassword(_validationinfo, _strPassword);
        }

        public static PasswordResult SetNewPassword(string _strPassword)
        {
            return PasswordChangeHelper.ChangePassword(Core, CurrentUser, _strPassword);
        }

        /// <summary>
        /// The result is stored before any checks, so a failed or null login still replaces the
        /// previous one. Only a Success result is renamed "Primary" and then either starts the
        /// precaching worker, when PrecachingRequired is set, or sets plCore.IsDataCached directly.
        /// </summary>
        public static void StartCaching(ValidationInfoWithStatus _valInfo)
        {
            m_viCurrentValInfo = _valInfo;

            if (m_viCurrentValInfo != null)
            {
                if (m_viCurrentValInfo.ValidationResult == ValidationResult.Success)
                {
                    m_viCurrentValInfo.Name = "Primary";

                    if (m_viCurrentValInfo.PrecachingRequired)
                    {
                        plCore.StartPreCachingWorker();
                    }
                    else
                    {
                        plCore.IsDataCached = true;
                    }
                }
            }
        }
        #endregion

        #region Login Methods
        /// Summary
        /// Login into MobileCore and starting precaching process.
        /// The result of the login logic is returned as method return for easier handling in C#.
        /// Summary
        public static ValidationInfo LoginAndStartCaching(
            string _strCompany, string _strUser, string _strPassword, Guid _nAppGuid,
            string _versionNumber, string _deviceDescription, string _osVersion)
        {
            // Same as the full overload with demo mode turned off.
            return LoginAndStartCaching(_strCompany, _strUser, _strPassword, _nAppGuid, false,
                _versionNumber, _deviceDescription, _osVersion);
        }

        public static ValidationInfo LoginAndStartCaching(
            string _strCompany, string _strUser, string _strPassword, Guid _nAppGuid,
            bool _demo,
            string _versionNumber, string _deviceDescription, string _osVersion)
        {
            // If Login throws inside its own try it returns null, StartCaching(null) clears the
            // field, and null comes back here. Anything thrown outside that is traced and also
            // gives null. Otherwise the stored field is returned, which can be a non-success
            // result.
            try
            {
                StartCaching(Login(_strCompany, _strUser, _strPassword, _nAppGuid, _demo, _versionNumber, _deviceDescription, _osVersion));
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return null;
            }

            return m_viCurrentValInfo;
        }

        /// Summary
        /// Login into MobileCore and returns with the login result.
        /// Summary
        public static ValidationInfoWithStatus Login(
            string _strCompany, string _strUser, string _strPassword, Guid _nAppGuid, bool _isDemo,
            string _versionNumber, string _deviceDescription, string _osVersion)
        {
            // Credentials, app identity, demo flag and device details travel to the server
            // together in one request object.
            ValidationInfoWithStatus valinfo = new ValidationInfoWithStatus()
            {
                Credentials = new MEValidationCredentials()
                {
                    ClientName = _strCompany,
                    UserName = _strUser,
                    UserPassword = _strPassword
                },
                AppGuid = _nAppGuid,
                Demo = _isDemo,
                VersionNumber = _versionNumber,
                DeviceDescription = _deviceDescription,
                OSVersion = _osVersion
            };

            ValidationInfoWithStatus result = valinfo;
            try
            {
                // The using block disposes the manager as soon as validation returns.
                using (UserValidationManager uvManager = new UserValidationManager())
                {
                    result = uvManager.ValidateUser(valinfo);
                }
            }
            catch (Exception ex)
            {
                // Returning here skips the reset check, so callers must treat null as a failed
                // login.
                TraceFileHelper.Exception(ex);
                result = null;
                return null;
            }

            // May delete local data and set PrecachingRequired before the caller sees the result,
            // so StartCaching then rebuilds the cache.
            CheckForAutoResetData(result);

            return result;
        }

        /// <summary>
        /// Acts only when the login succeeded, precaching was not already required, and the server
        /// asked for a reset. In that case it wipes local data and sets PrecachingRequired. For
        /// example, Success with PrecachingRequired false and ResetDataRequested true leads to
        /// ResetUserData and PrecachingRequired true. Null input does nothing.
        /// </summary>
        private static void CheckForAutoResetData(ValidationInfo _val)
        {
            if (_val != null)
            {
                if (_val.ValidationResult == ValidationResult.Success && !_val.PrecachingRequired)
                {
                    if (_val.ResetDataRequested)
                    {
                        ResetUserData(_val);

                        _val.PrecachingRequired = true;
                    }
                }
            }
        }
        #endregion

        #region Auto Login
        /// <summary>
        /// Tries a login only when the "autoLogin" setting is true and the Company, user and
        /// password settings are all non-empty; otherwise it returns null. A successful result
        /// returns at once, since Login has already run the reset check. A failed one is traced and
        /// returned. If Login returns null, reading ValidationResult throws, the catch logs it at
        /// verbose level, and null is returned.
        /// </summary>
        public static ValidationInfoWithStatus AutoLogin(bool _demo, Guid _appGuid, string _versionNumber)
        {
            ValidationInfoWithStatus result = null;

            try
            {
                if (Config.GetBoolean("autoLogin", false))
                {
                    string client = Config.GetSettingValue("Company");
                    string user = Config.GetSettingValue("user");
                    string password = Config.GetSettingValue("password");

                    if (!string.IsNullOrEmpty(client) && !string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(password))
                    {
                        // Device description and OS version come from LoginHelper, not from the
                        // caller.
                        result = Login(client, user, password, _appGuid, _demo, _versionNumber,
                            LoginHelper.GetDeviceDescription(), LoginHelper.GetOSVersion());

                        if (result.ValidationResult == ValidationResult.Success)
                        {
                            return result;
                        }

                        TraceFileHelper.Info("Auto Login attempted and failed with result {0}", result.ValidationResult);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Verbose(ex);
            }

            CheckForAutoResetData(result);

            return result;
        }
        #endregion

        #region Pre-Cache Methods
        /// <summary>
        /// Passes on the value plCore reports when asked to cancel the precaching worker.
        /// </summary>
        public static bool CancelPreCaching()
        {
            return plCore.CancelPreCachingWorker();
        }
        #endregion

        #region Local Login Path Methods
        /// Summary
        /// Gets an iList of existing clients. If you are provisioning a call to Login, then that call should be forced to run sync.
        /// Summary
        public static List<LoginClient> GetCachedCompanies()
        {
            // Reads the locally remembered clients; the manager is disposed right after the read.
            using (LoginManager cLoginManager = new LoginManager())
            {
                return cLoginManager.GetLoginClients();
            }
        }

        /// Summary
        /// Gets an iList of existing systemUsers for a specific client. If you are provisioning a call to Login, then that call should be forced to run sync.
        /// Summary
        public static List<LoginSystemUser> GetCachedUsers(string _strClientName)
        {
            // Company names are matched without regard to case through ToUpper. The first matching
            // client's users are copied into a new list. No match or a null client list gives an
            // empty list. _strClientName must not be null, because ToUpper is called on it.
            List<LoginClient> lClients = GetCachedCompanies();
            List<LoginSystemUser> lUsers = new List<LoginSystemUser>();

            if (lClients != null)
            {
                foreach (LoginClient client in lClients)
                {
                    if (client.Name.ToUpper() == _strClientName.ToUpper())
                    {
                        foreach (LoginSystemUser user in client.LoginSystemUsers)
                        {
                            lUsers.Add(user);
                        }
                        break;
                    }
                }
            }
            return lUsers;
        }

        /// Summary
        /// Gets the most recently used clientName and systemUserName.
        /// Summary
        public static void GetMostRecentUser(out string _strUser, out string _strCompany)
        {
            // GetLastLogin takes the company first, so the out arguments appear in the opposite
            // order to this method's own signature.
            using (LoginManager cLoginManager = new LoginManager())
            {
                cLoginManager.GetLastLogin(out _strCompany, out _strUser);
            }
        }
        /// Summary
        /// Adds a company to the in memory list
        /// Summary
        public static void AddCompanyToLocalList(List<LoginClient> _lCompanies, string _strNewClient)
        {
            // Changes only the list passed in. A name already present in any letter case is
            // skipped, so "abc" is not added when "ABC" exists. A new client gets only its Name.
            foreach (LoginClient client in _lCompanies)
            {
                if (client.Name.ToUpper() == _strNewClient.ToUpper())
                {
                    return;
                }
            }

            LoginClient newClient = new LoginClient();
            newClient.Name = _strNewClient;
            _lCompanies.Add(newClient);
        }

        /// Summary
        /// Adds a user to the list of login SystemUserss object in the LoginClient object
        /// Summary
        public static void AddUserToLocalList(
            List<LoginClient> _lCompanies, string _strCurrentCompany, string _strNewUser)
        {
            // Does nothing when the company is not in the list. An existing user name in any
            // letter case stops the method. The loop does not stop after adding, so every client
            // whose name matches ignoring case receives the new user.
            foreach (LoginClient client in _lCompanies)
            {
                if (client.Name.ToUpper() == _strCurrentCompany.ToUpper())
                {
                    foreach (LoginSystemUser user in client.LoginSystemUsers)
                    {
                        if (user.UserName.ToUpper() == _strNewUser.ToUpper())
                        {
                            // don't add to list
                            return;
                        }
                    }

                    LoginSystemUser newUser = new LoginSystemUser();
                    newUser.UserName = _strNewUser;

                    client.LoginSystemUsers.Add(newUser);
                }
            }
        }
        #endregion

        #region Helper Functions
        /// <summary>
        /// Does nothing when DBPath is empty. Otherwise it deletes the "bCache" and
        /// "bDownloadQueue" databases under DBPath using DBType, empties the download and
        /// image-store folders, and finally deletes any file still left at the cache path.
        /// </summary>
        public static void ResetUserData(ValidationInfo _valInfo)
        {
            if (!string.IsNullOrEmpty(_valInfo.DBPath))
            {
                string strDBLocation = Path.Combine(_valInfo.DBPath, "bCache");
                DBFactory.DeleteDatabase(_valInfo.DBType, strDBLocation);

                string strQueueDBLocation = Path.Combine(_valInfo.DBPath, "bDownloadQueue");
                DBFactory.DeleteDatabase(_valInfo.DBType, strQueueDBLocation);

                FileSystem.ClearFolder(FileSystem.GetDownloadPath());
                FileSystem.ClearFolder(FileSystem.GetImageStorePath());

                if (File.Exists(strDBLocation))
                {
                    File.Delete(strDBLocation);
                }
            }
        }
        public static void RemoveLoginSystemUser(string _clientName, string _userName)
        {
            new UserValidationManager().RemoveSystemUser(_clientName, _userName);
        }
        /// <summary>
        /// Builds a plain-text message with the caller's details, this device's ID and a map query
        /// from _lat and _long exactly as given, then sends it to the fixed recipient. Any error is
        /// traced and swallowed, so callers get no sign that sending failed.
        /// </summary>
        public static void EmailContactInfo(string _name, string _company, string _phone, string _email, string _lat, string _long)
        {
            try
            {
                string strDeviceType = "Android";
                string strDeviceID = DeviceHelper.GetDeviceID();
                string strSubject = string.Format("TM Contact Info({0}, {1})", _name, _company);
                string strMessage = string.Format(
                    "\r\n                TM Contact info from {0} device." +
                    "\r\n                Name: {1}" +
                    "\r\n                Company: {2}" +
                    "\r\n                Phone: {3}" +
                    "\r\n                Email: {4}" +
                    "\r\n\t\t\t\tDevice ID: {5}" +
                    "\r\n                Position: https://maps.google.com/maps?q={6},{7}", strDeviceType, _name, _company, _phone, _email, strDeviceID, _lat, _long);

                // The certificate callback is process-wide, so the current one is saved and
                // Validator is installed for the send. The saved callback is put back after Send
                // returns. Other requests in the process see Validator in the meantime.
                RemoteCertificateValidationCallback validationCallback = System.Net.ServicePointManager.ServerCertificateValidationCallback;
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(Validator);

                System.Net.Mail.MailMessage email = new System.Net.Mail.MailMessage();
                System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(SMTP_SERVER);

                email.From = new System.Net.Mail.MailAddress(EMAIL_FROM);
                email.To.Add(EMAIL_TO);
                email.Subject = strSubject;
                email.Body = strMessage;

                smtp.Port = EMAIL_PORT;
                smtp.Credentials = new System.Net.NetworkCredential(EMAIL_USER_NAME, EMAIL_PASSWORD);
                smtp.EnableSsl = EMAIL_TLS;
                smtp.Send(email);

                System.Net.ServicePointManager.ServerCertificateValidationCallback = validationCallback;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
        }
        /// <summary>
        /// Accepts a server certificate only when the SSL layer reported no policy errors.
        /// </summary>
        public static bool Validator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        #endregion

        #region Reauth Methods
        /// Summary
        /// This function provides a check along the most likely scenarios that indicate that the user should be logged
        /// back into CAP
        /// Also resyncs with server and checks if a password change is required.
        /// Summary
        public static bool ShouldAskForReauthentication()
        {
            // Local flags are checked first, with no network call. Only when both are false does
            // it ask the controller to revalidate and then read the flags again. The && operator
            // runs InvokeValidationCheck before it reads isConnected. Offline or unchanged
            // accounts give false.
            if (PasswordChanged || MustChangePassword)
            {
                return true;
            }

            // sync with server to check for any server side updates from another device
            if (MobileCoreController.GetInstance().InvokeValidationCheck(false)
                && MobileCoreController.GetInstance().Connection.isConnected)
            {
                if (PasswordChanged || MustChangePassword)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion 

        #region Web Login Helpers
        /// Summary
        /// Perform a web login using the previously used credentials
        /// Summary
        public static ValidationInfoWithStatus WebLoginCached(Guid _appGuid)
        {
            // The as cast gives null when no file is saved or the saved credentials are of another
            // type; that null is passed straight to WebLogin.
            return WebLogin(LoadValidationCreds() as CognitoValidationCredentials, _appGuid);
        }

        /// Summary
        /// Perform a web login
        /// Summary
        public static ValidationInfoWithStatus WebLogin(
            string _provider, string _token, string _user, string _clientName, System.Guid _appGuid)
        {
            // The provider prefix, token and identity go in the initializer; ClientName is
            // assigned separately after it.
            CognitoValidationCredentials credentials = new CognitoValidationCredentials()
            {
                LoginProviderPrefix = _provider,
                LoginProviderToken = _token,
                IdentityId = _user                
            };

            credentials.ClientName = _clientName;

            return WebLogin(credentials, _appGuid);
        }

        /// Summary
        /// Offline web login
        /// Summary
        private static ValidationInfoWithStatus WebLogin(CognitoValidationCredentials credentials, System.Guid _appGuid)
        {
            // Unlike Login, the request carries only AppGuid and Credentials, with no version,
            // device or demo details.
            ValidationInfoWithStatus result = new ValidationInfoWithStatus();
            UserValidationManager manager = new UserValidationManager();
            result.AppGuid = _appGuid;
            result.Credentials = credentials;

            result = manager.ValidateUser(result);

            CheckForAutoResetData(result);

            // Credentials are saved only on Success, so WebLoginCached always reuses the last
            // credentials that worked.
            if (result.ValidationResult == ValidationResult.Success)
            {
                SaveValidationCreds(credentials);
            }

            if (credentials != null)
            {
                // Format slot {0} is the provider prefix and {1} is the result, although the
                // result appears first in the text.
                TraceFileHelper.Debug("Web login {1} with Login provider {0}",
                    credentials.LoginProviderPrefix, result.ValidationResult);
            }

            return result;
        }

        /// <summary>
        /// Any existing file is deleted first, and then the serialized bytes are written from
        /// offset 0. LoadValidationCreds passes the same true flag when it deserializes.
        /// </summary>
        public static void SaveValidationCreds(AbstractValidationCredentials _creds)
        {
            String strPath = Path.Combine(FileSystem.GetStoragePath(), SAVED_CRED_FILE);

            TraceFileHelper.Verbose("Saving Credetials to {0}", strPath);

            if (File.Exists(strPath))
            {
                File.Delete(strPath);
            }

            FileSystem.WriteBytesToFile(strPath, 0, _creds.GetQueuedObject().SerializeToBytes(true));
        }

        /// <summary>
        /// Returns null when no credentials have been saved yet.
        /// </summary>
        public static AbstractValidationCredentials LoadValidationCreds()
        {
            String strPath = Path.Combine(FileSystem.GetStoragePath(), SAVED_CRED_FILE);

            if (File.Exists(strPath))
            {
                return QueuedObject.GetObject<AbstractValidationCredentials>(
                    QueuedObject.DeserializeFromBytes(FileSystem.ReadFile(strPath), true));
            }
            return null;
        }
        #endregion

        #region URL Helper Methods
        /// <summary>
        /// Returns an empty string when CAPBaseURL is missing. Otherwise the login fragment is
        /// appended, plus the vertical when one is set. For example, base B with Vertical "v1"
        /// gives B + "#/login?isMobileApp=true&amp;vertContext=v1".
        /// </summary>
        public static string GetCAPLoginUrl()
        {
            string vert = Config.GetSettingValue("Vertical");
            string capUrl = Config.GetSettingValue("CAPBaseURL");

            if (string.IsNullOrEmpty(capUrl))
            {
                return string.Empty;
            }

            capUrl += "#/login?isMobileApp=true";

            if (!string.IsNullOrWhiteSpace(vert))
            {
                capUrl += "&vertContext=" + vert;
            }

            return capUrl;
        }

        /// <summary>
        /// When CAPBaseURL is missing, the login URL is empty and the result is just "&amp;start="
        /// followed by the company name.
        /// </summary>
        public static string GetCAPReauthUrl()
        {
            return GetCAPLoginUrl() + "&start=" + MobileCoreController.GetInstance().CompanyName;
        }

        /// <summary>
        /// Unlike GetCAPLoginUrl, there is no empty check here; with no base setting, only the home
        /// fragment is returned.
        /// </summary>
        public static string GetCAPHomeUrl()
        {
            return Config.GetSettingValue("CAPBaseURL") + "#/home?suppressLaunch=true";
        }
        #endregion

        /// <summary>
        /// Unknown and any value not listed share the fallback text.
        /// </summary>
        public static string GetValidationResultToText(ValidationResult _result)
        {
            switch (_result)
            {
                case ValidationResult.Success:
                    return "Success.";
                case ValidationResult.Failure:
                    return "Login failed.";
                case ValidationResult.NoConnection:
                    return "Login failed due to no connection.";
                case ValidationResult.FailureCachedCredentialsDoNotMatch:
                    return "Login failed local credentials do not match.";
                case ValidationResult.FailedDueToException:
                    return "Login failed due to an unexpected error.";
                case ValidationResult.FailedUnableToDiscoverURL:
                    return "Was not able to find web services.";
                case ValidationResult.NoAppAccess:
                    return "Your user account is does not have access to the application.";
                case ValidationResult.FailedDueToBadVersion:
                    return "Incompatible version. Please upgrade to the current version of the application and login again.";
                case ValidationResult.FailedDueToNoCache:
                    return "The data cache is not available yet. Please try again later.";
                case ValidationResult.ValidationSyncInProgress:
                    return "Your application is not ready to be logged into yet. Please try again later.";
                case ValidationResult.Unknown:
                default:
                    return "Unexpected Login result.";
            }
        }
    }
}
