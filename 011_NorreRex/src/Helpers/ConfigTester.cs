/*
 * Checks that the settings a server role needs are present and usable, and collects error and
 * warning messages instead of throwing. Each role-level method (cache builder, web server, async,
 * enterprise reporting) runs a fixed set of single checks and combines their results. Every check
 * looks up its value the same way: first a named config setting override, then the system-info
 * record for the system GUID captured in the constructor. Directory checks read the folder's
 * access rules, and host checks resolve the name through DNS. All checks add to the same two
 * lists, and LogResults writes them out.
 */
#region Includes

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;

using NorreRex.Enums;
using NorreRex.ServerData.Managers;
using NorreRex.ServerMedia.Managers;
#endregion

namespace NorreRex.Helpers
{
	/// <summary>
	/// A single instance gathers messages across every Test call it receives, and nothing clears
	/// Errors or Warnings, so running several role checks on one instance mixes their messages
	/// together.
	/// </summary>
	public class ConfigTester
	{
		#region Private Member Variables
		/// <summary>
		/// Config key that, when true, makes each role-level method report success even after
		/// checks fail; the failure messages are still recorded.
		/// </summary>
		private const string Ignoreconfigtester = "IgnoreConfigTester";
		/// <summary>
		/// Config key read once in the constructor; the Cognito, support-user and discovery checks
		/// only run when it is true.
		/// </summary>
		private const string IsKrinkle = "KrinkleMode";

		SystemManager m_sm;
		Guid m_systemGuid;
		/// <summary>
		/// Fixed at construction, so a later change to the setting has no effect on an existing
		/// instance.
		/// </summary>
		bool m_isKrinkle;

		private readonly List<string> m_errors;
		private readonly List<string> m_warnings;
		#endregion

		#region Methods
		public static string GetServiceUrl(string _region)
		{
			string regionSuffix = string.Empty;

			if (!string.IsNullOrEmpty(_region) && !_region.Equals("us-east-1", StringComparison.OrdinalIgnoreCase))
				regionSuffix = string.Format("-{0}", _region);

			return string.Format("https://s3{0}.amazonaws.com", regionSuffix);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the live list rather than a copy, so callers can read or add messages directly.
		/// </summary>
		public List<string> Errors
		{
			get { return m_errors; }
		}

		public List<string> Warnings
		{
			get { return m_warnings; }
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Reads the system record once and keeps its GUID, which every later system-info lookup
		/// uses as its key.
		/// </summary>
		public ConfigTester(SystemManager _sm)
		{
			m_sm = _sm;

			var sys = _sm.GetSystem();
			m_systemGuid = sys.Guid;

			m_errors = new List<string>();
			m_warnings = new List<string>();
			m_isKrinkle = Config.GetBoolean(IsKrinkle, false);
		}
		#endregion

		/// <summary>
		/// Writes all warnings before any errors; the lists are left as they are, so a second call
		/// logs the same messages again.
		/// </summary>
		public void LogResults()
		{
			foreach (var warning in Warnings)
			{
				TraceFileHelper.Warning(warning);
			}

			foreach (var error in Errors)
			{
				TraceFileHelper.Exception(error);
			}
		}

		/// <summary>
		/// Uses &amp;= rather than &amp;&amp;, so every check runs even after one fails and all
		/// problems are collected in a single pass.
		/// </summary>
		public bool TestCacheBuilder()
		{
			var result = TestIncrementalCacheStorage();
			result &= TestMediaStorage();
			result &= TestCognito();
			result &= TestCloudReporting();
			result &= TestPrebuiltCacheStorage();
			result &= TestChandelier();
			result &= TestServerIndex();
			result &= TestArchiveUploadPath();
			result &= TestCacheBuilderWorkingDir();
			result &= TestSupportUser();
			result &= TestDiscovery();
			// The ignore setting is read only when at least one check has failed.
			return result || Config.GetBoolean(Ignoreconfigtester, false);
		}

		public bool TestWebServer()
		{
			var result = TestPrebuiltCacheStorage();
			result &= TestIncrementalCacheStorage();
			result &= TestMediaStorage();
			result &= TestCognito();
			result &= TestChandelier();
			result &= TestServerIndex();
			result &= TestQueryTempData();
			result &= TestReportingTemp();
			return result || Config.GetBoolean(Ignoreconfigtester, false);
		}

		public bool TestAsync()
		{
			var result = TestMediaStorage();
			result &= TestChandelier();
			result &= TestInstantiation();
			return result || Config.GetBoolean(Ignoreconfigtester, false);
		}

		public bool TestEnterpriseReporting()
		{
			var result = TestMediaStorage();
			result &= TestCloudReporting();
			result &= TestChandelier();
			return result || Config.GetBoolean(Ignoreconfigtester, false);
		}

		/// <summary>
		/// Single-location checks pass a display name, a config override key and a system-info
		/// GUID; the override wins whenever it is non-empty.
		/// </summary>
		public bool TestPrebuiltCacheStorage()
		{
			return TestDirectory("Prebuilt Cache Folder Location", "PrebuiltCacheFolder", GuidConstants.SYS_INFO_CACHE_STORAGE_LOCATION);
		}

		public bool TestIncrementalCacheStorage()
		{
			return TestDirectory("IncrementalCacheStorageLocaction", "IncrementalCacheFolder", GuidConstants.SYS_INFO_INCREMENTAL_STORAGE_LOCATION);
		}

		public bool TestPortalName()
		{
			return TestIfValueIsSet("Portal Name", GuidConstants.SYS_INFO_WEB_PORTAL_NAME);
		}

		public bool TestMediaStorage()
		{
			TraceFileHelper.Verbose("Initializing Amazon S3");
			string mediaType;
			// The other media settings are only checked once a media type is known, because what
			// they require depends on that type.
			var isValid = TestIfValueIsSet("Media Server Type", GuidConstants.SYS_INFO_MEDIA_SERVER_TYPE, out mediaType);
			if (isValid)
			{
				string mediaServer;
				// Both values are needed by the branches below, which combine them into a path or
				// use the server value as the bucket name.
				isValid &= TestIfValueIsSet("S3 Bucket Name or Media Server", GuidConstants.SYS_INFO_MEDIA_SERVER, @"C:\", out mediaServer);
				string path;
				isValid &= TestIfValueIsSet("Base Media Path", GuidConstants.SYS_INFO_MEDIA_PATH, "MediaPath", out path);

				// Compares against the enum member names with ordinary case-sensitive string
				// equality, so the stored type must match the name exactly.
				if (mediaType == MediaStorage.AmazonS3.ToString())
				{
					string accessKey;
					isValid &= TestIfValueIsSet("S3 Access Key", GuidConstants.SYS_INFO_S3_ACCESS_KEY, out accessKey);
					string secretKey;
					isValid &= TestIfValueIsSet("S3 Secret Key", GuidConstants.SYS_INFO_S3_SECRET_KEY, out secretKey);

					string region;
					isValid &= TestIfValueIsSet("S3 Region", GuidConstants.SYS_INFO_S3_REGION, out region);

					// The storage object is created even when a key or the region is unset; any
					// failure while listing buckets is recorded as an error instead of being
					// thrown.
					try
					{
						AmazonS3Storage s3 = new AmazonS3Storage(accessKey, secretKey, region);
						var buckets = s3.GetBucketList();
						// The configured media server value is treated as the bucket name and must
						// exactly match one of the buckets the account can list.
						if (!buckets.Contains(mediaServer))
						{
							Errors.Add("S3 configuration - Unable to find s3 bucket: " + mediaServer);
						}
					}
					catch (Exception ex)
					{
						Errors.Add("Error Testing S3 storage: " + ex.Message);
					}
				}
				else if (mediaType == MediaStorage.FileSystem.ToString())
				{
					// Checks write access on the combined media server and base path, for example
					// server "D:\Media" and path "Site" give "D:\Media\Site".
					TestDirectory("Media Server + Base Media Path", Path.Combine(mediaServer, path));
					isValid &= TestDirectory("Media UPload Server and Path", @"C:\", GuidConstants.SYS_INFO_UPLOAD_MEDIA_SERVER);
				}
				else
				{
					// An unknown media type adds a warning, not an error, and leaves the result at
					// true as long as the shared settings are set.
					Warnings.Add("Media Server Type - No additional tests for the type supplied " + mediaType);
				}
			}
			return isValid;
		}

		public bool TestCognito()
		{
			// Outside Krinkle mode the Cognito pool is not needed and the check passes.
			if (!m_isKrinkle) return true;

			return TestIfValueIsSet("Cognito Identity Pool", GuidConstants.SYS_INFO_COGNITO_IDENTITY_POOL_ID);
		}

		/// <summary>
		/// Needs both a resolvable reporting host and a writable reporting temp folder.
		/// </summary>
		public bool TestCloudReporting()
		{
			const string name = "Cloud Reporting Host";
			var value = GuidConstants.SYS_INFO_CLOUD_REPORTING_HOST;
			var isValid = TestRemoteServerWithPing(name, value);
			isValid &= TestDirectory("Reporting Temp File location", "ReportingTempData", GuidConstants.SYS_INFO_REPORTING_TEMP_DATA);

			return isValid;
		}

		public bool TestChandelier()
		{
			return TestIfValueIsSet("Chandelier Name", GuidConstants.SYS_INFO_PRIVENEX_NAME);
		}

		public bool TestServerIndex()
		{
			return TestRemoteServerWithPing("Server Index Host", GuidConstants.SYS_INFO_INDEX_HOST);
		}

		public bool TestArchiveUploadPath()
		{
			return TestDirectory("ArchiveUploadPath", "ArchivePath", GuidConstants.SYS_INFO_ARCHIVE_PATH);
		}

		public bool TestInstantiation()
		{
			return TestDirectory("Instantiation Blob Temp Path", "InstantiationBlobTempPath", GuidConstants.SYS_INFO_INSTANTIATION_BLOB_PERSIST_PATH);
		}

		public bool TestReportingTemp()
		{
			return TestDirectory("Reporting Temp Data", "ReportingTempData", GuidConstants.SYS_INFO_REPORTING_TEMP_DATA);
		}

		public bool TestQueryTempData()
		{
			return TestDirectory("Query Temp Data Location", "QueryTempData", GuidConstants.SYS_INFO_QUERY_TEMP_DATA);
		}

		public bool TestCacheBuilderWorkingDir()
		{
			return TestDirectory("CacheBuilderWorkingDirectory", "CacheBuilderWorkingFolder", GuidConstants.SYS_INFO_CB_WORKING_FOLDER);
		}

		public bool TestSupportUser()
		{
			if (!m_isKrinkle) return true;

			// Missing support credentials or environment go into Warnings, so this check returns
			// true even when all three are unset.
			TestIfValueIsSet("Support Username", GuidConstants.SYS_INFO_SUPPORT_USER_NAME, m_warnings);
			TestIfValueIsSet("Support User Password", GuidConstants.SYS_INFO_SUPPORT_USER_PWD, m_warnings);
			TestIfValueIsSet("Account Portal Environment", GuidConstants.SYS_INFO_AP_ENVIRONMENT, m_warnings);
			return true;
		}

		/// <summary>
		/// Reads the two values with a null default and only reports a value as missing when the
		/// lookup returns null.
		/// </summary>
		public bool TestDiscovery()
		{
			if (!m_isKrinkle) return true;

			var isValid = true;
			var defaultEnv = m_sm.GetSysInfoString(m_systemGuid, GuidConstants.SYS_INFO_DEFAULT_DISCOVERY_ENVIRONMENT, null);
			if (defaultEnv == null)
			{
				m_errors.Add("Default Environment was not set.");
				isValid = false;
			}

			var appUrl = m_sm.GetSysInfoString(m_systemGuid, GuidConstants.SYS_INFO_DEFAULT_URL, null);
			if (appUrl == null)
			{
				m_errors.Add("Default app url is not set.");
				isValid = false;
			}

			return isValid;
		}

		/// <summary>
		/// Checks that the value is set, then confirms that it resolves as a host name; no packet
		/// is sent to the host.
		/// </summary>
		private bool TestRemoteServerWithPing(string name, Guid guid)
		{
			string value;
			var isValid = TestIfValueIsSet(name, guid, out value);
			if (isValid)
			{
				try
				{
					// Determine if the value is a IP or URL.
					IPAddress remoteAddress;
					// A literal IP address is accepted without any network lookup.
					if (!IPAddress.TryParse(value, out remoteAddress))
					{
						Uri uri;
						if (Uri.IsWellFormedUriString(value, UriKind.Absolute) && Uri.TryCreate(value, UriKind.Absolute, out uri))
						{
							value = uri.Host;
						}

						// An unresolvable name makes Dns.GetHostEntry throw, which lands in the
						// catch below and is recorded as an error.
						var host = Dns.GetHostEntry(value);
						if (host == null)
						{
							Errors.Add(name + " - Was not able to check host server");
							isValid = false;
						}
					}
				}
				catch (Exception ex)
				{
					Errors.Add(name + " - Could not reach host with error" + ex.Message);
					isValid = false;
				}
			}
			return isValid;
		}

		/// <summary>
		/// The shorter overloads all forward to the five-argument version, using no config override
		/// and the error list unless a list or override is supplied.
		/// </summary>
		private bool TestIfValueIsSet(string _name, Guid _guid)
		{
			return TestIfValueIsSet(_name, _guid, m_errors);
		}

		private bool TestIfValueIsSet(string _name, Guid _guid, List<string> _outputCollection)
		{
			string value;
			return TestIfValueIsSet(_name, _guid, null, _outputCollection, out value);
		}

		private bool TestIfValueIsSet(string _name, Guid _guid, out string value)
		{
			return TestIfValueIsSet(_name, _guid, null, m_errors, out value);
		}

		private bool TestIfValueIsSet(string _name, Guid _guid, string _configOverride, out string value)
		{
			return TestIfValueIsSet(_name, _guid, _configOverride, m_errors, out value);
		}

		/// <summary>
		/// Returns false and adds "&lt;name&gt; is not set." only when both the config override and
		/// the system-info value are null or empty; the found value is returned through value.
		/// </summary>
		private bool TestIfValueIsSet(string _name, Guid _guid, string _configOverride, List<string> _outputCollection, out string value)
		{
			value = Config.GetSettingValue(_configOverride);
			if (string.IsNullOrEmpty(value))
			{
				value = m_sm.GetSysInfoString(m_systemGuid, _guid, string.Empty);
			}

			if (string.IsNullOrEmpty(value))
			{
				_outputCollection.Add(_name + " is not set.");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Looks up the override first and falls back to system info with a null default, so only a
		/// missing value, not an empty one, is reported as not set.
		/// </summary>
		private bool TestDirectory(string _name, string _configOverride, Guid _guid)
		{
			var dir = Config.GetSettingValue(_configOverride);
			if (string.IsNullOrEmpty(dir))
			{
				dir = m_sm.GetSysInfoString(m_systemGuid, _guid, null);
			}
			return TestDirectory(_name, dir);
		}

		/// <summary>
		/// Reports failures to Errors; an empty string is not treated as unset here and goes on to
		/// the permission check.
		/// </summary>
		private bool TestDirectory(string _name, string dir)
		{
			if (dir == null)
			{
				Errors.Add(_name + " was not set.");
				return false;
			}

			if (!HasWritePermissionOnDir(dir))
			{
				Errors.Add(_name + " - Did not have permissions to write to " + dir);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Decides from the folder's access control list alone: the folder counts as writable when
		/// at least one rule allows write and no rule denies it.
		/// </summary>
		private static bool HasWritePermissionOnDir(string path)
		{
			try
			{
				var hasAuthRuleAllowed = false;
				var hasAuthRuleDenied = false;

				DirectorySecurity security = Directory.GetAccessControl(path);
				if (security == null) return false;

				// Includes both explicit and inherited rules, with identities expressed as
				// security identifiers.
				var rules = security.GetAccessRules(true, true, typeof(SecurityIdentifier));
				if (rules == null) return false;

				foreach (FileSystemAccessRule rule in rules)
				{
					// FileSystemRights.Write combines several write flags, so a rule that grants
					// only some of them, such as WriteData alone, is skipped.
					if ((FileSystemRights.Write & rule.FileSystemRights) != FileSystemRights.Write)
						continue;

					if (rule.AccessControlType == AccessControlType.Allow)
						hasAuthRuleAllowed = true;
					else if (rule.AccessControlType == AccessControlType.Deny)
						hasAuthRuleDenied = true;
				}

				return hasAuthRuleAllowed && !hasAuthRuleDenied;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
