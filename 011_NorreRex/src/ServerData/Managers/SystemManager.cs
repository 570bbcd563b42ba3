/*
 * Reads and writes system-wide configuration held as server objects: the system record, its
 * applications, object types, setting types and key/value system-info entries. All of it goes
 * through one ServerObjectManager, and its static GetObject/GetDictionary helpers turn the results
 * into typed objects. Overloads without a system Guid first call GetSystem and use its Guid as the
 * scope. Setting resolution starts with a user's own settings, then climbs the party ancestry,
 * then tries a client, then the system record. The typed system-info readers share
 * InternalGetSysInfo and fall back to a caller default, and ValidateVersion and GetDBConfig are
 * built on those entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.ServerData.Managers
{
    public class SystemManager : AbstractManager, IDisposable
    {
        /// <summary>
        /// The single store accessor shared by every method, created once in the constructor from
        /// the same configuration the base class receives.
        /// </summary>
        private readonly ServerObjectManager m_SOM;
        /// <summary>
        /// Marks a setting type as the run gate for an application; it is matched with Contains, so
        /// any setting-type name that includes this text counts.
        /// </summary>
        private const string FEAT_RUN = "FEAT_RUN_APP";

        public SystemManager(Database.Configuration.DatabaseConfig _databaseConfig)
            : base(_databaseConfig)
        {
            m_SOM = new ServerObjectManager(_databaseConfig, true);
        }

        public BiomeSystem GetSystem()
        {
            var objs = m_SOM.GetAllBiomeSystems();
            // The whole collection is handed to GetObject, so which record comes back is decided
            // there.
            return ServerObjectManager.GetObject<BiomeSystem>(objs);
        }

        public void Persist(Guid _systemGuid, SettingType _settingType)
        {
            m_SOM.Persist(_systemGuid, _settingType);
        }

        public void Persist(Guid _systemGuid, BiomeSystem _system)
        {
            m_SOM.Persist(_systemGuid, _system);
        }

        public void Persist(Guid _systemGuid, KeyValuePair<Guid, string> _systemInfo)
        {
            m_SOM.Persist(_systemGuid, _systemInfo);
        }

        public void Persist(BiomeSystem _system)
        {
            // Keys the write by the system's own Guid, so this behaves like Persist(_system.Guid,
            // _system).
            m_SOM.Persist(_system.Guid, _system);
        }

        public BiomeDictionary<SettingType> GetSettingTypes(Guid _systemGuid)
        {
            // Casting the enum to long and back gives the same enum value; the query returns all
            // SettingType objects under the given system, which GetDictionary turns into a
            // dictionary.
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.SettingType), _systemGuid);

            return ServerObjectManager.GetDictionary<SettingType>(objs);
        }

        public BiomeDictionary<BiomeApplication> GetApplications(Guid _systemGuid)
        {
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.BiomeApplication), _systemGuid);

            return ServerObjectManager.GetDictionary<BiomeApplication>(objs);
        }

        public BiomeDictionary<BiomeApplication> GetApplications()
        {
            // Uses the current system's Guid as the scope, then runs the same query as
            // GetApplications(Guid).
            BiomeSystem sys = GetSystem();
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.BiomeApplication), sys.Guid);

            return ServerObjectManager.GetDictionary<BiomeApplication>(objs);
        }

        public BiomeDictionary<BiomeApplication> GetApplications(Guid _systemGuid, ulong _lastRowVer)
        {
            // Runs the same query with _lastRowVer and a literal 0 also passed to
            // GetServerObjects; how they narrow the result is decided there.
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.BiomeApplication), _systemGuid, _lastRowVer, 0);

            return ServerObjectManager.GetDictionary<BiomeApplication>(objs);
        }

        public BiomeDictionary<BiomeApplication> GetApplications(ulong _lastRowVer)
        {
            BiomeSystem sys = GetSystem();
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.BiomeApplication), sys.Guid, _lastRowVer, 0);

            return ServerObjectManager.GetDictionary<BiomeApplication>(objs);
        }

        public BiomeApplication GetApplication(Guid _systemGuid, Guid _biomeApplicationGuid)
        {
            var obj = m_SOM.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.BiomeApplication, _systemGuid, _biomeApplicationGuid);
            return ServerObjectManager.GetObject<BiomeApplication>(obj);
        }

        public bool IsUserAllowedToRunApplication(SystemUser _su, Guid _applicationGuid)
        {
            // The SaasManagerAccount flag returns true at once, before any system or setting
            // lookup.
            if (_su.SaasManagerAccount) return true;

            BiomeSystem sys = GetSystem();
            var settingTypes = GetSettingTypes(sys.Guid);

            // Only the first setting type that belongs to this application and has FEAT_RUN in its
            // name decides the answer. Later matches are never examined, and an application with
            // no such type is allowed.
            foreach (var st in settingTypes)
            {
                if (st.Value.SettingOwnerGuid == _applicationGuid && st.Value.Name.Contains(FEAT_RUN))
                {
                    // A resolved setting (user, party, client or system level) takes precedence
                    // over the setting type's default answers; in both cases only the first entry
                    // of the collection is inspected.
                    var setting = GetEffectiveSetting(_su, st.Key);
                    if (setting != null)
                    {
                        var values = setting.SettingValues.FirstOrDefault();
                        return ((values.Value.Value is Tristate) && ((Tristate)values.Value.Value == Tristate.False));
                    }
                    var defaultAnswers = st.Value.DefaultAnswers.FirstOrDefault();
                    return ((defaultAnswers.Value.Value is Tristate) && ((Tristate)defaultAnswers.Value.Value == Tristate.False));
                }
            }
            return true;
        }

        public Setting GetEffectiveSetting(SystemUser _systemUser, Guid _settingTypeGuid)
        {
            // A setting stored directly on the user wins. FirstOrDefault returns the default pair
            // when nothing matches, and the Equals check below detects that.
            var ret = _systemUser.DirectSettings.FirstOrDefault(s => s.Value.SettingTypeGuid == _settingTypeGuid);
            if (ret.Equals(default(KeyValuePair<Guid, Setting>)))
            {
                // With no direct setting, resolution continues at the user's party, and the root
                // party Guid stays the lookup scope at every level.
                return GetEffectiveSetting(_systemUser.RootPartyGuid, _systemUser.PartyGuid, _settingTypeGuid);
            }
            return ret.Value;
        }

        public Setting GetEffectiveSetting(Guid _keysetGuid, Guid _partyGuid, Guid _settingTypeGuid)
        {
            // Each recursion step loads _partyGuid as a Party; the recursion stops once the Guid
            // no longer resolves to a Party.
            var obj = m_SOM.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.Party, _keysetGuid, _partyGuid);
            if (obj != null)
            {
                var pty = ServerObjectManager.GetObject(obj) as Party;
                var ret = pty.DirectSettings.FirstOrDefault(s => s.Value.SettingTypeGuid == _settingTypeGuid);
                if (ret.Equals(default(KeyValuePair<Guid, Setting>)))
                {
                    // Climbs to the parent party, or to the root party when there is no parent.
                    // For example, party P2 with parent P1 and root R checks P2, then P1, then R,
                    // and if R is not stored as a Party it is tried as a Client.
                    return GetEffectiveSetting(_keysetGuid, pty.ParentPartyGuid ?? pty.RootPartyGuid, _settingTypeGuid);
                }
                return ret.Value;
            }
            else
            {
                // The same Guid is tried as a Client; a client with no matching setting falls
                // through to the system level.
                obj = m_SOM.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.Client, _keysetGuid, _partyGuid);
                if (obj != null)
                {
                    var clt = ServerObjectManager.GetObject(obj) as Client;
                    var ret = clt.DirectSettings.FirstOrDefault(s => s.Value.SettingTypeGuid == _settingTypeGuid);
                    if (!ret.Equals(default(KeyValuePair<Guid, Setting>)))
                    {
                        return ret.Value;
                    }
                }
                //Finally check system.
                var sys = GetSystem();
                // The system record is the last level, and null means no level defines a setting
                // of this type.
                var sysRet = sys.DirectSettings.FirstOrDefault(s => s.Value.SettingTypeGuid == _settingTypeGuid);
                if (!sysRet.Equals(default(KeyValuePair<Guid, Setting>)))
                {
                    return sysRet.Value;
                }
                return null;
            }
        }

        public BiomeDictionary<ObjectType> GetObjectTypes(Guid _systemGuid)
        {
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.ObjectType), _systemGuid);

            return ServerObjectManager.GetDictionary<ObjectType>(objs);
        }

        public BiomeDictionary<ObjectType> GetObjectTypes()
        {
            BiomeSystem sys = GetSystem();
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.ObjectType), sys.Guid);

            return ServerObjectManager.GetDictionary<ObjectType>(objs);
        }

        public BiomeDictionary<ObjectType> GetObjectTypes(Guid _systemGuid, ulong _lastRowVer)
        {
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.ObjectType), _systemGuid, _lastRowVer, 0);

            return ServerObjectManager.GetDictionary<ObjectType>(objs);
        }

        public BiomeDictionary<ObjectType> GetObjectTypes(ulong _lastRowVer)
        {
            BiomeSystem sys = GetSystem();
            List<Objects.ServerObject> objs = m_SOM.GetServerObjects((NorreRex.Objects.Constants.BiomeObjectTypeID)((long)NorreRex.Objects.Constants.BiomeObjectTypeID.ObjectType), sys.Guid, _lastRowVer, 0);

            return ServerObjectManager.GetDictionary<ObjectType>(objs);
        }

        public ObjectType GetObjectType(Guid _systemGuid, Guid _objectTypeGuid)
        {
            var obj = m_SOM.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.ObjectType, _systemGuid, _objectTypeGuid);
            return ServerObjectManager.GetObject<ObjectType>(obj);
        }
        public SettingType GetSettingType(Guid _systemGuid, Guid _settingTypeGuid)
        {
            var obj = m_SOM.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.SettingType, _systemGuid, _settingTypeGuid);
            return ServerObjectManager.GetObject<SettingType>(obj);
        }

        public KeyValuePair<Guid, string> GetSysInfo(Guid _systemGuid, Guid _sysInfoGuid)
        {
            var obj = m_SOM.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.SystemInfo, _systemGuid, _sysInfoGuid);
            // A missing entry returns a pair with a Guid.Empty key and an empty string;
            // GetDBConfig and ValidateVersion treat that as absent.
            if (obj != null)
            {
                // The payload holds the whole key/value pair in compressed, serialized form.
                var ret = BinarySerializationHelper.DecompressAndDeserializeObject<KeyValuePair<Guid, string>>(obj.Data);
                return ret;
            }
            return new KeyValuePair<Guid, string>(Guid.Empty, string.Empty);
        }

        /// <summary>
        /// Unlike GetSysInfo, this reports a missing entry as null so that the typed readers below
        /// can substitute their default.
        /// </summary>
        private string InternalGetSysInfo(Guid _systemGuid, Guid _sysInfoGuid)
        {
            var obj = m_SOM.GetServerObject(NorreRex.Objects.Constants.BiomeObjectTypeID.SystemInfo, _systemGuid, _sysInfoGuid);
            if (obj != null)
            {
                var ret = BinarySerializationHelper.DecompressAndDeserializeObject<KeyValuePair<Guid, string>>(obj.Data);
                return ret.Value;
            }
            return null;
        }

        public string GetSysInfoString(Guid _systemGuid, Guid _sysInfoGuid, string _default = null)
        {
            var ret = InternalGetSysInfo(_systemGuid, _sysInfoGuid);

            // Only a missing entry uses _default, and a stored empty string is returned as is. The
            // numeric and date readers below treat an empty string as missing.
            if (ret == null)
            {
                return _default;
            }
            else
            {
                return ret;
            }
        }
        public int GetSysInfoInt(Guid _systemGuid, Guid _sysInfoGuid, int _default)
        {
            var ret = InternalGetSysInfo(_systemGuid, _sysInfoGuid);
            if (string.IsNullOrEmpty(ret))
            {
                return _default;
            }
            else
            {
                int i;
                // Parsing uses the current culture: "42" gives 42, while "4x" or an out-of-range
                // value such as "9999999999" gives _default.
                if (int.TryParse(ret, out i)) return i;
                else return _default;
            }
        }

        public double GetSysInfoDouble(Guid _systemGuid, Guid _sysInfoGuid, double _default)
        {
            var ret = InternalGetSysInfo(_systemGuid, _sysInfoGuid);
            if (string.IsNullOrEmpty(ret))
            {
                return _default;
            }
            else
            {
                double d;
                // Parses with the current culture; any text that TryParse rejects yields _default.
                if (double.TryParse(ret, out d)) return d;
                else return _default;
            }
        }

        public DateTime GetSysInfoDate(Guid _systemGuid, Guid _sysInfoGuid, DateTime _default)
        {
            var ret = InternalGetSysInfo(_systemGuid, _sysInfoGuid);
            if (string.IsNullOrEmpty(ret))
            {
                return _default;
            }
            else
            {
                DateTime d;
                // Date text is parsed with the current culture's formats, and an unparseable value
                // yields _default instead of throwing.
                if (DateTime.TryParse(ret, out d)) return d;
                else return _default;
            }
        }

        public bool ValidateVersion(Guid _systemGuid, string _strClientVersion, Guid _appGuid)
        {
            // A null client version is rejected without any lookup.
            if (_strClientVersion != null)
            {
                // An entry keyed by the application Guid takes priority over the shared
                // version-filter entry.
                var ret = GetSysInfo(_systemGuid, _appGuid); //Do we have a min client version for this app ?
                if (string.IsNullOrEmpty(ret.Value))
                {
                    ret = GetSysInfo(_systemGuid, GuidConstants.SYS_INFO_VERSION_FILTERS);
                }
                char[] separator = new char[] { ',' };

                // Filters are comma-separated prefixes with empty pieces dropped. For example,
                // "2.1,3." admits "2.1.7" and "3.0" but not "2.2", and ToUpper makes the
                // comparison ignore case. If neither entry exists the value is empty, no filters
                // result and the method returns false.
                var filters = ret.Value.Split(separator, StringSplitOptions.RemoveEmptyEntries);

                foreach (var f in filters)
                {
                    if (_strClientVersion.ToUpper().StartsWith(f.ToUpper())) return true;
                }
            }
            return false;
        }

        public Database.Configuration.DatabaseConfig GetDBConfig(Guid _host, Guid _dbName, Guid _pwd, Guid _user, Guid _winAuth)
        {
            // Reads through a second SystemManager built on the same store configuration, not
            // through this instance.
            SystemManager sm = new SystemManager(m_SOM.DBConfig);
            var sys = sm.GetSystem();

            #region Get the system info entries.
            var host = sm.GetSysInfo(sys.Guid, _host);
            var dbName = sm.GetSysInfo(sys.Guid, _dbName);
            var pwd = sm.GetSysInfo(sys.Guid, _pwd);
            var user = sm.GetSysInfo(sys.Guid, _user);
            var winAuth = sm.GetSysInfo(sys.Guid, _winAuth);
            bool winAuthBool;
            // Windows authentication is off unless its entry exists and parses as a boolean, such
            // as "True" or "false".
            if (winAuth.Key == Guid.Empty || !bool.TryParse(winAuth.Value, out winAuthBool))
            {
                winAuthBool = false;
            }
            #endregion

            // Host, database name, password and user are all required; if any one is missing the
            // method returns null instead of a partial configuration.
            if (host.Key == Guid.Empty || dbName.Key == Guid.Empty || pwd.Key == Guid.Empty || user.Key == Guid.Empty) return null;

            #region Get the actual values from local system info.
            Database.Configuration.DatabaseConfig local = new Database.Configuration.DatabaseConfig("", dbName.Value, 0, host.Value, user.Value, pwd.Value, "", winAuthBool);
            #endregion

            return local;
        }
        /// <summary>
        /// Has no cleanup work, so a using block around this manager releases nothing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
