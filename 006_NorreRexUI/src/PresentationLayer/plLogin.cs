/*
 * Handles sign-in for the UI layer. It builds validation requests from typed, config-stored or
 * web-provider credentials and passes them to UserValidationManager; after a successful result it
 * starts or skips data pre-caching through plCore. Static state holds the latest validation info,
 * and two static events relay the controller's password-change notifications once
 * RegisterPasswordChangeEvents has wired them. When the server asks for a data reset, local cache
 * databases and folders are wiped and pre-caching is forced on. Helpers also manage the remembered
 * companies and users, save and load web credentials in a storage file, build login URLs from
 * config, probe connectivity and email contact details.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using NorreRex.Controllers;
using NorreRex.Database;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Local.Objects;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.UI;
using System.Collections.Generic;
using ValidationInfo = NorreRex.Objects.ValidationInfo;

namespace NorreRex.UI.PresentationLayer
{
	public class plLogin : PresentationLayerBase
	{
		private const string SMTP_SERVER = "email-smtp.us-east-1.amazonaws.com";
		private const string EMAIL_TO = "demouser@mailer.example";
		private const string EMAIL_FROM = "noreply@mailer.example";
		private const string EMAIL_USER_NAME = "YOUR_SMTP_USER_NAME";
		private const string EMAIL_PASSWORD = "YOUR_SMTP_PASSWORD";
		/// <summary>
		/// Used by EmailContactInfo; with port 587 and EnableSsl set, SmtpClient opens a plain
		/// connection and upgrades it with STARTTLS.
		/// </summary>
		private const int EMAIL_PORT = 587;
		private const bool EMAIL_TLS = true;
		/// <summary>
		/// File name under FileSystem.GetStoragePath() that SaveValidationCreds writes and
		/// LoadValidationCreds reads.
		/// </summary>
		private const string SAVED_CRED_FILE = "creds.me";

		public static SystemUser CurrentUser
		{
			get { return Core.MemoryCachedObjects.CurrentSystemUser; }
		}

		/// <summary>
		/// Backing delegates for the two public events below; null means nobody is subscribed.
		/// </summary>
		private static Controllers.MobileCoreController.UsersPasswordHasChangedHandler m_evPasswordHasChanged;
		private static Controllers.MobileCoreController.UserMustChangePasswordHandler m_evMustChangePassword;
		public static event NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler PasswordHasChangedEvent
		{
			// Lock-free add: reads the current delegate, combines the new handler in, and swaps it
			// in with CompareExchange only if the field still holds what was read; if another
			// thread changed it in between, the loop retries with the fresh value so no
			// subscription is lost.
			add
			{
				NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler handler = m_evPasswordHasChanged;
				NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler handler2;
				do
				{
					handler2 = handler;
					NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler value2 = (NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler)Delegate.Combine(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler>(ref m_evPasswordHasChanged, value2, handler2);
				}
				while (handler != handler2);
			}
			// Same compare-and-swap loop as add, using Delegate.Remove; removing a handler that is
			// not subscribed leaves the list unchanged.
			remove
			{
				NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler handler = m_evPasswordHasChanged;
				NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler handler2;
				do
				{
					handler2 = handler;
					NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler value2 = (NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler)Delegate.Remove(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<NorreRex.Controllers.MobileCoreController.UsersPasswordHasChangedHandler>(ref m_evPasswordHasChanged, value2, handler2);
				}
				while (handler != handler2);
			}
		}
		/// <summary>
		/// Uses the same retrying add/remove pattern as PasswordHasChangedEvent, over
		/// m_evMustChangePassword.
		/// </summary>
		public static event NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler PasswordMustChangedEvent
		{
			add
			{
				NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler handler = m_evMustChangePassword;
				NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler handler2;
				do
				{
					handler2 = handler;
					NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler value2 = (NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler)Delegate.Combine(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler>(ref m_evMustChangePassword, value2, handler2);
				}
				while (handler != handler2);
			}
			remove
			{
				NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler handler = m_evMustChangePassword;
				NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler handler2;
				do
				{
					handler2 = handler;
					NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler value2 = (NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler)Delegate.Remove(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<NorreRex.Controllers.MobileCoreController.UserMustChangePasswordHandler>(ref m_evMustChangePassword, value2, handler2);
				}
				while (handler != handler2);
			}
		}

		public static bool MustChangePassword
		{
			get { return NorreRex.Controllers.MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser.MustChangePassword; }
		}

		public static bool PasswordChanged
		{
			get { return NorreRex.Controllers.MobileCoreController.GetInstance().PasswordChanged; }
		}

		public static bool SessionLost
		{
			get { return NorreRex.Controllers.MobileCoreController.GetInstance().SessionLost; }
		}

		/// <summary>
		/// Set by StartCaching on every call, so it is replaced even by a null or failed result.
		/// </summary>
		private static ValidationInfoWithStatus m_viCurrentValInfo;
		public static ValidationInfoWithStatus CurrentValidationInfo
		{
			get { return m_viCurrentValInfo; }
		}

		/// <summary>
		/// Hooks the private relays onto the controller singleton's events; every call adds another
		/// subscription, so calling it twice makes each notification reach subscribers twice.
		/// </summary>
		public static void RegisterPasswordChangeEvents()
		{
			Controllers.MobileCoreController.GetInstance().UserMustChangePassword += UserMustChangePassword;
			Controllers.MobileCoreController.GetInstance().UsersPasswordHasChanged += PasswordHasChanged;
		}

		/// <summary>
		/// Passes the controller's sender and args unchanged to PasswordMustChangedEvent
		/// subscribers; does nothing when there are none.
		/// </summary>
		private static void UserMustChangePassword(object sender, EventArgs _ev)
		{
			if (m_evMustChangePassword != null)
				m_evMustChangePassword(sender, _ev);
		}

		private static void PasswordHasChanged(object sender, EventArgs _ev)
		{
			if (m_evPasswordHasChanged != null)
				m_evPasswordHasChanged(sender, _ev);
		}

		/// <summary>
		/// Checks the typed password for the cached current user, passing the app version from
		/// LoginHelper along.
		/// </summary>
		public static PasswordResult VerifyPassword(string _strPassword)
		{
			return PasswordChangeHelper.VerifyPassword(Core, CurrentUser, _strPassword, LoginHelper.GetVersion());
		}

		public static PasswordResult SetNewPassword(string _strPassword)
		{
			return PasswordChangeHelper.ChangePassword(Core, CurrentUser, _strPassword);
		}

		/// <summary>
		/// Example: Success with PrecachingRequired true starts the pre-cache worker; Success with
		/// it false marks data as cached at once; any other result or null is only stored.
		/// </summary>
		public static void StartCaching(ValidationInfoWithStatus _valInfo)
		{
			m_viCurrentValInfo = _valInfo;
			if (m_viCurrentValInfo != null && m_viCurrentValInfo.ValidationResult == ValidationResult.Success)
			{
				m_viCurrentValInfo.Name = "Primary";
				if (m_viCurrentValInfo.PrecachingRequired == true)
				{
					plCore.StartPreCachingWorker();
				}
				else
					plCore.IsDataCached = true;
			}
		}

		public static ValidationInfo LoginAndStartCaching(string _strCompany, string _strUser, string _strPassword, Guid _nAppGuid, string _versionNumber, string _deviceDescription, string _osVersion)
		{
			return LoginAndStartCaching(_strCompany, _strUser, _strPassword, _nAppGuid, false, _versionNumber, _deviceDescription, _osVersion);
		}

		/// <summary>
		/// Login catches its own exceptions, so the catch here covers StartCaching; on success the
		/// returned value is the Login result that StartCaching just stored.
		/// </summary>
		public static ValidationInfo LoginAndStartCaching(string _strCompany, string _strUser, string _strPassword, Guid _nAppGuid, bool _demo, string _versionNumber, string _deviceDescription, string _osVersion)
		{
			try
			{
				var valInfo = Login(_strCompany, _strUser, _strPassword, _nAppGuid, _demo, _versionNumber, _deviceDescription, _osVersion);
				StartCaching(valInfo);
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
				return null;
			}
			return m_viCurrentValInfo;
		}

		/// <summary>
		/// The request is built from the arguments, and the object returned by ValidateUser becomes
		/// the result. An exception from validation is logged and null returned. A successful
		/// result may have PrecachingRequired switched on by the reset check before it is returned.
		/// </summary>
		public static ValidationInfoWithStatus Login(string _strCompany, string _strUser, string _strPassword, Guid _nAppGuid, bool _isDemo, string _versionNumber, string _deviceDescription, string _osVersion)
		{
			ValidationInfoWithStatus valInfo;
			ValidationInfoWithStatus tempValInfo = new ValidationInfoWithStatus
			{
				Credentials = new MEValidationCredentials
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

			valInfo = tempValInfo;
			try
			{
				using (UserValidationManager userValidationManager = new UserValidationManager())
				{
					valInfo = userValidationManager.ValidateUser(valInfo);
				}
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
				valInfo = null;
				return null;
			}

			CheckForAutoResetData(valInfo);

			return valInfo;
		}

		/// <summary>
		/// Example: Success, PrecachingRequired false, ResetDataRequested true: local data is wiped
		/// and PrecachingRequired becomes true, so StartCaching will rebuild the cache; any other
		/// combination changes nothing.
		/// </summary>
		private static void CheckForAutoResetData(ValidationInfo _val)
		{
			if (_val != null && _val.ValidationResult == ValidationResult.Success && _val.PrecachingRequired == false && _val.ResetDataRequested == true)
			{
				ResetUserData(_val);
				_val.PrecachingRequired = true;
			}
		}

		/// <summary>
		/// Logs in only when config "autoLogin" is true and Company, user and password settings are
		/// all non-empty; otherwise null is returned without a login attempt. A Success result is
		/// returned at once; a failed one is logged at Info level and still returned. Exceptions,
		/// including a null result from Login reaching the ValidationResult read, are logged
		/// verbosely and whatever stat held is returned.
		/// </summary>
		public static ValidationInfoWithStatus AutoLogin(bool _demo, Guid _appGuid, string _versionNumber)
		{
			//Login via config settings.
            ValidationInfoWithStatus stat = null;
			try
			{
				bool bAuto = Config.GetBoolean("autoLogin", false);

				if (bAuto)
				{
					string strCompany = Config.GetSettingValue("Company");
					string strUser = Config.GetSettingValue("user");
					string strPassword = Config.GetSettingValue("password");
					if (!string.IsNullOrEmpty(strCompany) && !string.IsNullOrEmpty(strUser) && !string.IsNullOrEmpty(strPassword))
					{
						stat = Login(strCompany, strUser, strPassword, _appGuid, _demo, _versionNumber, LoginHelper.GetDeviceDescription(), LoginHelper.GetOSVersion());
						if (stat.ValidationResult == ValidationResult.Success)
						{
							return stat;
						}

						TraceFileHelper.Info("Auto Login attempted and failed with result {0}", stat.ValidationResult);
					}
				}
			}
			catch (Exception ex)
			{
				TraceFileHelper.Verbose(ex);
			}

			CheckForAutoResetData(stat);
			return stat;
		}

		public static bool CancelPreCaching()
		{
			return plCore.CancelPreCachingWorker();
		}

		/// <summary>
		/// Reads the locally cached login clients; the manager is disposed once the list is
		/// returned.
		/// </summary>
		public static List<LoginClient> GetCachedCompanies()
		{
			using (LoginManager loginManager = new LoginManager())
			{
				return loginManager.GetLoginClients();
			}
		}

		/// <summary>
		/// Example: "acme" matches a cached client named "ACME" and that client's users are copied
		/// into a new list. Only the first match is used; with no match or no cache the list is
		/// empty.
		/// </summary>
		public static List<LoginSystemUser> GetCachedUsers(string _strClientName)
		{
			List<LoginClient> loginClients = GetCachedCompanies();
			var userList = new List<LoginSystemUser>();

			if (loginClients != null)
			{
				foreach (LoginClient thisClient in loginClients)
				{
					if (thisClient.Name.ToUpper() == _strClientName.ToUpper())
					{
						foreach (var user in thisClient.LoginSystemUsers)
						{
							userList.Add(user);
						}
						break;
					}
				}
			}

			return userList;
		}

		/// <summary>
		/// GetLastLogin takes company before user, the reverse of this method's parameter order.
		/// </summary>
		public static void GetMostRecentUser(out string _strUser, out string _strCompany)
		{
			using (LoginManager loginManager = new LoginManager())
			{
				loginManager.GetLastLogin(out _strCompany, out _strUser);
			}
		}

		/// <summary>
		/// Case-insensitive duplicate check: adding "acme" when "ACME" is present changes nothing;
		/// otherwise a client with only Name set is appended.
		/// </summary>
		public static void AddCompanyToLocalList(List<LoginClient> _lCompanies, string _strNewClient)
		{
			foreach (LoginClient client in _lCompanies)
			{
				if (client.Name.ToUpper() == _strNewClient.ToUpper())
					return;
			}
			LoginClient newRecord = new LoginClient {Name = _strNewClient};
			_lCompanies.Add(newRecord);
		}

		/// <summary>
		/// Adds the user to the matching company unless a user with the same name, ignoring case,
		/// already exists there. It returns without change if the company is not in the list.
		/// </summary>
		public static void AddUserToLocalList(List<LoginClient> _lCompanies, string _strCurrentCompany, string _strNewUser)
		{
			foreach (LoginClient client in _lCompanies)
			{
				if (client.Name.ToUpper() == _strCurrentCompany.ToUpper())
				{
					foreach (LoginSystemUser user in client.LoginSystemUsers)
					{
						if (user.UserName.ToUpper() == _strNewUser.ToUpper())
							return;
					}
					LoginSystemUser newuser = new LoginSystemUser();
					newuser.UserName = _strNewUser;
					client.LoginSystemUsers.Add(newuser);
				}
			}
		}

		/// <summary>
		/// Does nothing when DBPath is empty. Otherwise it deletes the cache and download-queue
		/// databases under DBPath and clears the download and image folders.
		/// </summary>
		public static void ResetUserData(ValidationInfo _valInfo)
		{
			if (!string.IsNullOrEmpty(_valInfo.DBPath))
			{	
				string strDBCache = Path.Combine(_valInfo.DBPath, "bCache");
                DBFactory.DeleteDatabase(_valInfo.DBType, strDBCache);

                string strDBQueue = Path.Combine(_valInfo.DBPath, "bDownloadQueue");
                DBFactory.DeleteDatabase(_valInfo.DBType, strDBQueue);

                FileSystem.ClearFolder(FileSystem.GetDownloadPath(), null); 

                FileSystem.ClearFolder(FileSystem.GetImageStorePath(), null);

				// Also removes any plain file still left at the cache path after DeleteDatabase.
				if (File.Exists(strDBCache)) { File.Delete(strDBCache); }
			}
		}

		/// <summary>
		/// Removes the user from the local login store kept by the validation manager.
		/// </summary>
		public static void RemoveLoginSystemUser(string _clientName, string _userName)
		{
			UserValidationManager uvm = new UserValidationManager();

			uvm.RemoveSystemUser(_clientName, _userName);
		}

		/// <summary>
		/// Sends the given contact details, the device ID and a map link built from the latitude
		/// and longitude to the fixed recipient. The OS name in the body is always "Android". Any
		/// failure is logged and swallowed, so callers get no signal that the mail was not sent.
		/// </summary>
		public static void EmailContactInfo(string _name, string _company, string _phone, string _email,
		                                    string _lat, string _long)
		{
			try
			{
				var os = "Android";
				var deviceId = DeviceHelper.GetDeviceID();
				string strSubject = string.Format("TM Contact Info({0}, {1})", _name, _company);
				string strBody = string.Format(@"
                TM Contact info from {0} device.
                Name: {1}
                Company: {2}
                Phone: {3}
                Email: {4}
				Device ID: {5}
                Position: https://maps.google.com/maps?q={6},{7}", os, _name, _company, _phone, _email, deviceId, _lat, _long);

				// ServicePointManager's callback is process-wide, so the previous one is saved
				// here and put back after Send.
				System.Net.Security.RemoteCertificateValidationCallback RCVC = ServicePointManager.ServerCertificateValidationCallback;

				ServicePointManager.ServerCertificateValidationCallback = Validator;
				MailMessage message = new MailMessage();
				SmtpClient smtpServer = new SmtpClient(SMTP_SERVER);

				message.From = new MailAddress(EMAIL_FROM);
				message.To.Add(EMAIL_TO);
				message.Subject = strSubject;
				message.Body = strBody;
				smtpServer.Port = EMAIL_PORT;
				smtpServer.Credentials = new NetworkCredential(EMAIL_USER_NAME, EMAIL_PASSWORD);
				smtpServer.EnableSsl = true;
				smtpServer.Send(message);
				ServicePointManager.ServerCertificateValidationCallback = RCVC;
			}
			catch (Exception ex)
			{
				TraceFileHelper.Exception(ex);
			}
		}

		/// <summary>
		/// Accepts a server certificate only when the TLS handshake reported no policy errors.
		/// </summary>
		public static bool Validator(object sender, X509Certificate certificate,
		                             System.Security.Cryptography.X509Certificates.X509Chain chain,
		                             System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
		}

		/// <summary>
		/// Cached flags are checked first so no server round trip is made when a change is already
		/// known.
		/// </summary>
		public static bool ShouldAskForReauthentication()
		{
			if (plLogin.PasswordChanged ||
			    plLogin.MustChangePassword)
				return true;
			// Runs a validation check with false passed in; the flags are read again only when it
			// succeeds and the connection is up, since that check may update them.
			bool isValidated = Controllers.MobileCoreController.GetInstance().InvokeValidationCheck(false);
			if (isValidated && Controllers.MobileCoreController.GetInstance().Connection.isConnected)
			{
				if (plLogin.PasswordChanged ||
				    plLogin.MustChangePassword)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Reuses saved credentials; a missing file or saved credentials of another type give null
		/// credentials to WebLogin.
		/// </summary>
		public static ValidationInfoWithStatus WebLoginCached(Guid _appGuid)
		{
			//Login via the web.
			return WebLogin(LoadValidationCreds() as CognitoValidationCredentials, _appGuid);

		}
		/// <summary>
		/// Wraps the web provider's prefix and token, the identity ID and client name in Cognito
		/// credentials.
		/// </summary>
		public static ValidationInfoWithStatus WebLogin(string _provider, string _token, string _user, string _clientName, Guid _appGuid)
		{
			CognitoValidationCredentials credentials = new CognitoValidationCredentials
														{
															LoginProviderPrefix = _provider,
															LoginProviderToken = _token,
															IdentityId = _user,
															ClientName = _clientName
														};
			return WebLogin(credentials, _appGuid);
		}

		/// <summary>
		/// Unlike Login, exceptions from ValidateUser are not caught here and reach the caller. The
		/// reset check runs before the result is inspected.
		/// </summary>
		private static ValidationInfoWithStatus WebLogin(CognitoValidationCredentials credentials, Guid _appGuid)
		{

			ValidationInfoWithStatus valInfo = new ValidationInfoWithStatus();
			UserValidationManager userValidationManager = new UserValidationManager();
			valInfo.AppGuid = _appGuid;
			valInfo.Credentials = credentials;
			valInfo = userValidationManager.ValidateUser(valInfo);
			CheckForAutoResetData(valInfo);

			// Credentials are persisted only after a successful validation, so WebLoginCached
			// later replays the last working set.
			if (valInfo.ValidationResult == ValidationResult.Success)
			{
				SaveValidationCreds(credentials);
			}
			if (credentials != null)
				TraceFileHelper.Debug("Web login {1} with Login provider {0}", credentials.LoginProviderPrefix, valInfo.ValidationResult);

			return valInfo;
		}

		/// <summary>
		/// The old file is deleted first so the write at offset 0 starts on a fresh file;
		/// serialization uses the same true flag that LoadValidationCreds deserializes with.
		/// </summary>
		public static void SaveValidationCreds(AbstractValidationCredentials _creds)
		{
			var savePath = Path.Combine(FileSystem.GetStoragePath(), SAVED_CRED_FILE);
			TraceFileHelper.Verbose("Saving Credetials to {0}", savePath);
			if (File.Exists(savePath))
				File.Delete(savePath);
			FileSystem.WriteBytesToFile(savePath, 0, _creds.GetQueuedObject().SerializeToBytes(true));
		}

		/// <summary>
		/// Returns null when nothing has been saved yet.
		/// </summary>
		public static AbstractValidationCredentials LoadValidationCreds()
		{
			var savePath = Path.Combine(NorreRex.Helpers.FileSystem.GetStoragePath(), SAVED_CRED_FILE);
			if (File.Exists(savePath))
			{
				return QueuedObject.GetObject<AbstractValidationCredentials>(QueuedObject.DeserializeFromBytes(FileSystem.ReadFile(savePath), true));
			}

			return null;
		}

		/// <summary>
		/// Returns an empty string when "CAPBaseURL" is unset. Example: base B with "Vertical" set
		/// to V gives B + "#/login?isMobileApp=true&amp;vertContext=V"; a blank Vertical omits the
		/// vertContext part.
		/// </summary>
		public static string GetCAPLoginUrl()
		{
			string vertContext = Config.GetSettingValue("Vertical");
            var baseUrl = Config.GetSettingValue("CAPBaseURL");
            if (string.IsNullOrEmpty(baseUrl))
            {
                return string.Empty;
            }

            baseUrl += "#/login?isMobileApp=true";
            if (!string.IsNullOrWhiteSpace(vertContext)) { baseUrl += "&vertContext="+vertContext; }
            return baseUrl;
        }

		/// <summary>
		/// Appends the controller's company name as the start parameter; this is appended even when
		/// the login URL came back empty.
		/// </summary>
		public static string GetCAPReauthUrl()
		{
			var baseUrl = GetCAPLoginUrl();
			baseUrl += "&start=" + Controllers.MobileCoreController.GetInstance().CompanyName;
			return baseUrl;
		}

		/// <summary>
		/// Builds the home URL straight from "CAPBaseURL" with no empty check, unlike
		/// GetCAPLoginUrl.
		/// </summary>
		public static string GetCAPHomeUrl()
		{
            return Config.GetSettingValue("CAPBaseURL") + "#/home?suppressLaunch=true";
		}

		/// <summary>
		/// Sends a HEAD request to the login URL with a 15-second timeout and returns true only for
		/// HTTP 200. An empty URL, a non-HTTP request or any exception, such as the WebException
		/// that error statuses raise, gives false.
		/// </summary>
		public static bool CanConnectToWeb()
		{
			
			try
			{
				string url = GetCAPLoginUrl();
				if (string.IsNullOrEmpty(url)) return false;
				
				HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
				if(request == null) return false;
				request.Timeout = 15000;
				request.Method = "HEAD";
				
				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					// returns StatusCode.OK for 200    
					return response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch (Exception)
			{
				// No internet available.    
				return false;
			}
		}

		/// <summary>
		/// Maps each known ValidationResult to a message for display; any unlisted value gets the
		/// generic text.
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
				case ValidationResult.NotLoggedIn:
					return "Your application is not ready to be logged into yet. Please try again later.";
				default:
					return "Unexpected Login result.";
			}
		}
	}
}
