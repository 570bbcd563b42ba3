/*
 * Holds the connection settings for one named database and converts them to XML attributes, a
 * queued key–value object and a masked log string. Load finds a config by name in one of two
 * places. One is the shared configuration file's list, where it adds an entry if none matches. The
 * other is flat settings whose keys are the name plus a suffix. GetQueuedObject and
 * LoadFromQueuedObject use the same nine keys.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using NorreRex.Configuration;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.Database.Configuration
{
	[Serializable]
	public class DatabaseConfig : AbstractObject, IQueueSerializable
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor; every property keeps its default
		/// value.
		/// </summary>
		public DatabaseConfig()
		{
		}

		public DatabaseConfig(string _name, string _dbName, int _dbType, string _dbHost, string _dbUser,
			string _dbPwd, string _lib, bool _platformAuthenticate, string _failoverPartner)
		{
			Name = _name;
			DBName = _dbName;
			DBType = _dbType;
			DBHost = _dbHost;
			DBUser = _dbUser;
			DBPassword = _dbPwd;
			Library = _lib;
			UsePlatformAuthentication = _platformAuthenticate;
			FailoverPartner = _failoverPartner;
		}

		/// <summary>
		/// Works like the nine-argument constructor, with FailoverPartner set to null.
		/// </summary>
		public DatabaseConfig(string _name, string _dbName, int _dbType, string _dbHost, string _dbUser,
			string _dbPwd, string _lib, bool _platformAuthenticate)
		{
			Name = _name;
			DBName = _dbName;
			DBType = _dbType;
			DBHost = _dbHost;
			DBUser = _dbUser;
			DBPassword = _dbPwd;
			Library = _lib;
			UsePlatformAuthentication = _platformAuthenticate;
			FailoverPartner = null;
		}

		/// <summary>
		/// This is an overload, not an override of object.Equals. It compares all nine properties,
		/// and strings use case-sensitive ==, so passwords "abc" and "ABC" make two configs
		/// unequal.
		/// </summary>
		public bool Equals(DatabaseConfig _config)
		{
			return Name == _config.Name && 
			       DBName == _config.DBName && 
			       DBType == _config.DBType && 
			       DBHost == _config.DBHost && 
			       DBUser == _config.DBUser && 
			       DBPassword == _config.DBPassword && 
			       Library == _config.Library && 
			       UsePlatformAuthentication == _config.UsePlatformAuthentication && 
			       FailoverPartner == _config.FailoverPartner;
		}

		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public string DBName { get; set; }

		[XmlAttribute]
		public int DBType { get; set; }

		[XmlAttribute]
		public string DBHost { get; set; }

		[XmlAttribute]
		public string DBUser { get; set; }

		[XmlAttribute]
		public string DBPassword { get; set; }

		[XmlAttribute]
		public string Library { get; set; }

		[XmlAttribute]
		public bool UsePlatformAuthentication { get; set; }

		[XmlAttribute] 
		public string FailoverPartner { get; set; }


		public static DatabaseConfig Load(string _configDBName)
		{
			DatabaseConfig ret = null;
			// Either the shared configuration file's list or separate settings named after
			// _configDBName.
			if (Config.LoadFromMEConfig)
			{
				ConfigurationFile configuration = ConfigurationManager.GetConfiguration();
				if (configuration != null && configuration.DatabaseConfigs != null)
				{
					foreach (DatabaseConfig item in configuration.DatabaseConfigs)
					{
						// Case is ignored, so "Main" finds an entry named "MAIN".
						if (item.Name.ToLower() == _configDBName.ToLower())
						{
							return item;
						}
					}
					// When no entry matches, a config holding only Name is added to the shared
					// list, so a later call with the same name returns this same instance. If the
					// configuration or its list is null, ret stays null.
					ret = new DatabaseConfig { Name = _configDBName };
					configuration.DatabaseConfigs.Add(ret);
				}
			}
			else
			{
				// Setting keys are the name plus a suffix, so "Main" reads "Main_DBHOST". DBType
				// defaults to 0 and UsePlatformAuthentication to true. Each call builds a new
				// instance.
				ret = new DatabaseConfig
				{
					Name = _configDBName,
					DBHost = Config.GetSettingValue(_configDBName + "_DBHOST"),
					DBUser = Config.GetSettingValue(_configDBName + "_DBUSER"),
					DBPassword = Config.GetSettingValue(_configDBName + "_DBPASSWORD"),
					DBName = Config.GetSettingValue(_configDBName + "_DBNAME"),
					DBType = Config.GetIntegerValue(_configDBName + "_DBTYPE", 0),
					UsePlatformAuthentication = Config.GetBoolean(_configDBName + "_DBPLATFORMAUTHENTICATE", true), 
					FailoverPartner = Config.GetSettingValue(_configDBName + "_DBFAILOVER")
				};
				
			}
			return ret;
		}

		public override string ToString()
		{
			string result = "";
			if (Name != null) result += "Name: " + Name + " ";
			if (DBName != null) result += "DBName: " + DBName + " ";
			// DBType and UsePlatformAuthentication are value types, so they are always printed,
			// while null strings are skipped.
			result += "DBType: " + DBType + " ";
			if (DBHost != null) result += "DBHost: " + DBHost + " ";
			if (DBUser != null) result += "DBUser: " + DBUser + " ";
			// Each character of the password becomes "*", so "abc" prints as "***". An empty
			// password is left out.
			if (!String.IsNullOrEmpty(DBPassword)) result += "DBPassword: " + Regex.Replace(DBPassword, ".", "*") + " ";
			if (Library != null) result += "Library: " + Library + " ";
			result += "UsePlatformAuthentication: " + UsePlatformAuthentication.ToString() + " ";
			if (FailoverPartner != null) result += "FailoverPartner: " + FailoverPartner;
			return result;
		}

		#region IQueueSerializable

		/// <summary>
		/// Hides the base method rather than overriding it. It starts from the base object, tags it
		/// with this type's name and adds the nine property keys.
		/// </summary>
		public new QueuedObject GetQueuedObject()
		{
			QueuedObject qo = base.GetQueuedObject();
			qo.SetTypeName(GetType());
			qo.Add("Name", Name);
			qo.Add("DBHost", DBHost);
			qo.Add("DBUser", DBUser);
			qo.Add("DBPassword", DBPassword);
			qo.Add("DBName", DBName);
			qo.Add("DBType", DBType);
			qo.Add("FailoverPartner", FailoverPartner);
			qo.Add("UsePlatformAuthentication", UsePlatformAuthentication);
			qo.Add("Library", Library);
			return qo;
		}

		/// <summary>
		/// The key names here must match the ones written by GetQueuedObject.
		/// </summary>
		public void LoadFromQueuedObject(QueuedObject queuedObject)
		{
			Name = queuedObject.GetString("Name");
			DBHost = queuedObject.GetString("DBHost");
			DBUser = queuedObject.GetString("DBUser");
			DBPassword = queuedObject.GetString("DBPassword");
			DBName = queuedObject.GetString("DBName");
			DBType = queuedObject.GetInt("DBType");
			FailoverPartner = queuedObject.GetString("FailoverPartner");
			UsePlatformAuthentication = queuedObject.GetBool("UsePlatformAuthentication");
			Library = queuedObject.GetString("Library");
		}

		#endregion
		
	}
}
