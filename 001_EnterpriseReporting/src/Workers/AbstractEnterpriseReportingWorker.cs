/*
 * Base for reporting workers that each log in to the application server and open a reporting
 * engine before doing any work. Construction runs Init, which builds credentials from per-worker
 * config keys, creates the communication agent, logs in, loads the cache password and per-library
 * passwords, and then creates the engine for the logged-in user's party. Config keys get a suffix
 * from the worker index through GetIndexString, so several workers can run side by side with
 * separate settings. Subclasses use the agent, engine and passwords, and check StopWork to end
 * early.
 */
using System;
using System.Collections.Generic;
using NorreRex.Helpers;
using NorreRex.Local.Objects;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Reporting.Controllers;
using NorreRex.RestAgents;
using NorreRex.ServerSession.Workers;

namespace EnterpriseReporting.Workers
{
    public abstract class AbstractEnterpriseReportingWorker : NorreRex.ServerSession.Workers.AbstractWorker, IDisposable
    {
        #region Properties
        protected AppCommAgent m_agent;
        protected SystemUser m_currentUser;
        protected EnterpriseReportingEngine m_reporting;
        /// <summary>
        /// Default decryption password returned by the server, used when a media response names no
        /// library that has its own password.
        /// </summary>
        protected string m_Key;

        private bool m_bDisposed;
        private int m_workerIndex;

        /// <summary>
        /// Gets or sets a value indicating whether [stop work].
        /// </summary>
        /// <value>
        /// <c>true</c> if [stop work]; otherwise, <c>false</c>.
        /// </value>
        public bool StopWork { get; set; }

        private ValidationInfoWithStatus m_validationInfo;
        private MEValidationCredentials m_creds;
        /// <summary>
        /// Passwords keyed by library guid, filled by GetCachePassword; for media from that library
        /// they take the place of m_Key.
        /// </summary>
        protected Dictionary<Guid, string> m_libraryPasswords;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected constructor, users should never attempt to create an instance of this class
        /// </summary>
        protected AbstractEnterpriseReportingWorker(string _workerName, int _workerIndex)
            : base(GetIndexString("EnterpriseReporting", _workerIndex), _workerName)
        {
            m_workerIndex = _workerIndex;
            Init();
            Login();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing; only the reporting engine is
            // released here.
            if (!m_bDisposed)
            {
                m_bDisposed = true;
                if (m_reporting != null)
                {
                    m_reporting.Dispose();
                    m_reporting = null;
                }
            }
        }

        protected void Init()
        {
            // Stops construction with an exception when no database configuration is available;
            // for worker index 1 the message names the "EnterpriseReporting2" entry.
            if (DataDBConfig == null)
                throw new Exception("Failed to setup up DatabaseConfig from config file. Verify there is an entry for " + GetIndexString("EnterpriseReporting"));
            
            // used to set/keep log in to server
            m_creds = new MEValidationCredentials
                {
                    ClientName = Config.GetSettingValue(GetIndexString("Company")),
                    UserName = Config.GetSettingValue(GetIndexString("User")),
                    UserPassword = Config.GetSettingValue(GetIndexString("password"))
                };

            m_validationInfo = new ValidationInfoWithStatus
                 {
					 Credentials = m_creds,
				     AppGuid = NorreRex.Objects.Constants.BiomeApplicationIdentifier.REPORT_MANAGER,
                     VersionNumber = LoginHelper.GetVersion(),
                     DeviceDescription = LoginHelper.GetDeviceDescription(),
                     OSVersion = LoginHelper.GetOSVersion()
                 };

            m_agent = new AppCommAgent(m_validationInfo);
            // Logging in here also loads m_currentUser, which the engine created below needs for
            // its party guid.
            Login();

            m_libraryPasswords = new Dictionary<Guid, string>();
            // The returned string becomes the default key, and the out parameter replaces the
            // empty dictionary created just above.
            m_Key = m_agent.GetCachePassword(out m_libraryPasswords);

            m_reporting = new EnterpriseReportingEngine(DataDBConfig, m_currentUser.PartyGuid);
        }

        public static string GetIndexString(string _str, int _workerIndex)
        {
            // The index is zero-based but names are one-based, and the first worker gets no
            // suffix: index 0 gives "Company", index 1 gives "Company2", index 2 gives "Company3".
            _workerIndex++;
            if (_workerIndex > 1)
                _str = _str + _workerIndex;
            return _str;
        }

        protected string GetIndexString(string _str)
        {
            return GetIndexString(_str, m_workerIndex);
        }

        private void Login()
        {
            var login = m_agent.Login();
            // Any result other than Success is traced and thrown, so a failed login aborts
            // construction of the worker.
            if (login != NorreRex.Enums.LoginResult.Success)
            {
                var msg = $"Login failed with result {login}";
                TraceFileHelper.Exception(msg);
                throw new Exception(msg);
            }

            if (m_agent != null)
                TraceFileHelper.Info("Login Success for worker {0} on company {1} using user {2} to application url {3}",
                    m_workerIndex, m_creds.ClientName, m_creds.UserName, m_agent.BaseURL);
            m_currentUser = m_agent.GetCurrentSystemUser();
        }

        #endregion
    }
}
