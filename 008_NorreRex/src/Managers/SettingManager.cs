namespace NorreRex.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using NorreRex.Controllers;
    using NorreRex.Enums;
    using NorreRex.Helpers;
    using NorreRex.Interfaces;
    using NorreRex.LocalStorage.DAOs;
    using NorreRex.Objects;
    using NorreRex.Objects.Constants;

    /// <summary>
    /// Setting manager handles changes to configuration settings
    /// </summary>
    public class SettingManager : AbstractDesktopManager
    {
        #region Variables

        /// <summary>
        /// This is a crappy way to do this, but I don't have a lot of time to muck with this.  We should basically have an event hander
        /// mechanism where settings or application/inspector/etc changes
        /// </summary>
        /// <param name="_systemUser"></param>
        public delegate void EffectiveSettingsUpdatedHandler(Guid _systemUser);

        /// <summary>
        /// Called when effective user settings have been updated, for example if sync has been updatedf
        /// </summary>
        public static event EffectiveSettingsUpdatedHandler EffectiveSettingsUpdated;

        /// <summary>
        /// Lock object to block concurrent access
        /// </summary>
        private readonly object m_LockObject = new object();

        #endregion //Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SettingManager"/> class.
        /// </summary>
        /// <param name="_mcc">
        /// The _mcc.
        /// </param>
        internal SettingManager(MobileCoreController _mcc)
            : base(_mcc)
        {
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the first value of a setting by its name
        /// </summary>
        /// <param name="_settingName">
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public object this[string _settingName]
        {
            get
            {
                return this.GetFirstSettingValue(_settingName);
            }

            set
            {
                this.SetFirstSettingValue(_settingName, value);
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Let this Biome Object know there are iffective settings changes
        /// </summary>
        /// <param name="_systemUser">
        /// The _system User.
        /// </param>
        internal void OnEffectiveSettingsChanged(Guid _systemUser)
        {
            if (EffectiveSettingsUpdated != null)
            {
                EffectiveSettingsUpdated(_systemUser);
            }
        }

        /// <summary>
        /// Gets the setting type dictionaries.
        /// </summary>
        /// <param name="_settingTypesByName">
        /// The _setting types by name.
        /// </param>
        /// <param name="_settingTypes">
        /// The _setting types.
        /// </param>
        public void GetSettingTypeDictionaries(out Dictionary<string, SettingType> _settingTypesByName, out BiomeDictionary<SettingType> _settingTypes)
        {
            try
            {
                System.Threading.Monitor.Enter(this.m_LockObject);
                _settingTypesByName = new Dictionary<string, SettingType>();
                _settingTypes = new BiomeDictionary<SettingType>();

                foreach (SettingType setting in this.DataCacheManager.GetDataObjects<SettingType>(DataObjectGetType.PreferCache))
                {
                    _settingTypesByName[setting.Name] = setting;
                    _settingTypes.Add(setting);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets the list of object types from the cache
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeDictionary<ObjectType> GetObjectTypes()
        {
            try
            {
                System.Threading.Monitor.Enter(this.m_LockObject);
                List<DataObject> dataObjects = this.DataCacheManager.GetDataObjects(typeof(ObjectType), DataObjectGetType.PreferCache);

                BiomeDictionary<ObjectType> biomeDict = new BiomeDictionary<ObjectType>();
                foreach (DataObject dataObj in dataObjects)
                {
                    ObjectType objectType = dataObj.GetObject<ObjectType>();
                    biomeDict.Add(objectType);
                }

                return biomeDict;
            }
            finally
            {
                System.Threading.Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets the list of Applications from the cache
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeDictionary<BiomeApplication> GetApplications()
        {
            try
            {
                System.Threading.Monitor.Enter(this.m_LockObject);
                List<DataObject> dataObjects = this.DataCacheManager.GetDataObjects(typeof(BiomeApplication), DataObjectGetType.PreferCache);

                BiomeDictionary<BiomeApplication> biomeDict = new BiomeDictionary<BiomeApplication>();
                foreach (DataObject dataObj in dataObjects)
                {
                    BiomeApplication app = dataObj.GetObject<BiomeApplication>();
                    biomeDict.Add(app);
                }

                return biomeDict;
            }
            finally
            {
                System.Threading.Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets the DBMS system. Should only be one; the method is a holdover from when systems were cloned on import
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeSystem GetSystem()
        {
            try
            {
                System.Threading.Monitor.Enter(this.m_LockObject);
                List<DataObject> dataObjects = this.DataCacheManager.GetDataObjects(typeof(BiomeSystem), DataObjectGetType.PreferCache);

                if (dataObjects.Count > 0)
                {
                    return dataObjects[0].GetObject<BiomeSystem>();
                }

                return null;
            }
            finally
            {
                System.Threading.Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets the settings form all parents
        /// </summary>
        /// <param name="_party">
        /// The _party.
        /// </param>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeDictionary<Setting> GetSettingsFromParents(Party _party)
        {
            BiomeDictionary<Setting> findSettings = new BiomeDictionary<Setting>();
            if (_party != null)
            {
                // The walk starts at the parent, so the party's own direct settings are never
                // included here; GetEffectiveSettings adds them separately.
                Party parentParty = this.MobileCoreController.PartyManager.GetParentParty(_party);
                bool parentEmpty = false;
                do
                {
                    if (parentParty != null)
                    {
                        // AppendMissingSettings is applied nearest parent first, so a setting
                        // found lower in the chain is kept and the same setting from a higher
                        // ancestor is ignored.
                        SettingHelper.AppendMissingSettings(findSettings, parentParty.DirectSettings);

                        //Recursively call up the chain
                        parentParty = this.MobileCoreController.PartyManager.GetParentParty(parentParty);
                    }
                    else
                    {
                        // The loop ends only when GetParentParty returns null; a cycle in the
                        // parent chain would keep this loop running forever.
                        parentEmpty = true;
                    }
                }
                while (parentEmpty == false);
            }

            //Finally - now that we've got the lowest settings, check the current principal's system settings
            if (this.MobileCoreController.MemoryCachedObjects.System != null && this.MobileCoreController.MemoryCachedObjects.System.DirectSettings != null)
            {
                // System settings are appended last, so they apply only where no party in the
                // chain already supplied that setting.
                SettingHelper.AppendMissingSettings(findSettings, this.MobileCoreController.MemoryCachedObjects.System.DirectSettings);
            }

            return findSettings;
        }

        /// <summary>
        /// Gets the settings form all parents
        /// </summary>
        /// <param name="_systemUser">
        /// The _system user.
        /// </param>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeDictionary<Setting> GetSettingsFromParents(SystemUser _systemUser)
        {
            var parent = this.MobileCoreController.PartyManager.GetParentParty(_systemUser);

            var settings = new BiomeDictionary<Setting>();
            if (parent != null)
            {
                // The direct parent's settings go in first, and the rest of its chain follows, so
                // nearer levels take precedence over farther ones.
                SettingHelper.AppendMissingSettings(settings, parent.DirectSettings);

                var parentSettings = this.GetSettingsFromParents(parent);
                SettingHelper.AppendMissingSettings(settings, parentSettings);
            }

            return settings;
        }

        /// <summary>
        /// Gets all settings for a particular system user - this method is basically used for rendering the configuration controls.
        /// </summary>
        /// <param name="_party">
        /// The _party.
        /// </param>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeDictionary<Setting> GetEffectiveSettings(Party _party)
        {
            var otherSettings = this.GetSettingsFromParents(_party);

            // This is the party's own DirectSettings instance, not a copy, so the inherited
            // settings are appended into the party object itself.
            BiomeDictionary<Setting> settings = _party.DirectSettings;
            SettingHelper.AppendMissingSettings(settings, otherSettings);

            return settings;
        }

        /// <summary>
        /// Gets all settings for a particular system user - this method is basically used for rendering the configuration controls.
        /// </summary>
        /// <param name="_systemUser">
        /// The _system User.
        /// </param>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeDictionary<Setting> GetEffectiveSettings(SystemUser _systemUser)
        {
            var otherSettings = this.GetSettingsFromParents(_systemUser);
            // A fresh dictionary is built here, unlike the Party overload, so the user's
            // DirectSettings collection is left unchanged.
            var settings = new BiomeDictionary<Setting>();

            settings.AddRange(_systemUser.DirectSettings);
            SettingHelper.AppendMissingSettings(settings, otherSettings);

            // Every call raises EffectiveSettingsUpdated, even when nothing has changed, so
            // handlers must tolerate repeated notifications.
            this.OnEffectiveSettingsChanged(_systemUser.Guid);

            return settings;
        }

        /// <summary>
        /// Gets all settings for the current system user - this method is basically used for rendering the configuration controls.
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeDictionary"/>.
        /// </returns>
        public BiomeDictionary<Setting> GetEffectiveSettingsFromServer()
        {
            MobileCoreController mobileCoreController = MobileCoreController.GetInstance();
            BiomeDictionary<Setting> settings = null;
            // Returns null when the connection test fails or the server returns no bytes; an empty
            // dictionary is never substituted.
            if (mobileCoreController.TestConnection())
            {
                byte[] settingBytes = mobileCoreController.AppCommAgent.GetEffectiveCurrentSystemUserSettingsBytes();

                if (settingBytes != null && settingBytes.Length > 0)
                {
                    QueuedObject settingQueObj = QueuedObject.DeserializeFromBytes(settingBytes, true);

                    // The settings are read from the "VALUE" entry of the deserialized queued
                    // object.
                    settings = settingQueObj.GetDictionary<Setting>("VALUE");
                }
            }

            return settings;
        }

        /// <summary>
        /// Gets the first available setting - generally speaking, use this for system-wide setting values only.
        /// </summary>
        /// <param name="_settingName">
        /// The _setting name.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>. value.
        /// </returns>
        public object GetFirstSettingValue(string _settingName)
        {
            // These value methods lock on this instance, while the cache methods lock on
            // m_LockObject, so the two groups do not exclude each other.
            try
            {
                Monitor.Enter(this);
                object value = null;

                BiomeDictionary<Answer> values = this.GetSettingValues(_settingName);

                if (values != null && values.Count > 0)
                {
                    // Only the first value is taken; settings with several answers lose the rest,
                    // and it depends on the dictionary's own enumeration order which answer is
                    // first.
                    foreach (Answer v in values.Values)
                    {
                        value = v.Value;
                        break;
                    }
                }

                return value;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Gets a setting's value for a specific object.  Generally speaking, use this when you are retrieving the setting for a specific
        /// object, e.g. a SystemUser.
        /// </summary>
        /// <param name="_settingName">
        /// The _setting name.
        /// </param>
        /// <param name="_object">
        /// The object for which to get a setting.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>. value.
        /// </returns>
        public object GetFirstSettingValue(string _settingName, IDirectSettings _object)
        {
            try
            {
                Monitor.Enter(this);
                object value = null;

                BiomeDictionary<Answer> values = this.GetSettingValues(_settingName, _object);

                if (values != null && values.Count > 0)
                {
                    // The object's own direct settings are read without inheritance, so a value
                    // set only on a parent gives null here.
                    foreach (Answer v in values.Values)
                    {
                        value = v.Value;
                        break;
                    }
                }

                return value;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Sets the first available value of a setting; system-wide settings only
        /// </summary>
        /// <param name="_settingName">
        /// The _setting name.
        /// </param>
        /// <param name="_value">
        /// The _value.
        /// </param>
        public void SetFirstSettingValue(string _settingName, object _value)
        {
            try
            {
                Monitor.Enter(this);

                // Unknown setting names are ignored silently, and so is a setting absent from the
                // current effective settings; nothing is created or persisted in either case.
                if (this.MobileCoreController.MemoryCachedObjects.SettingTypesByName != null && this.MobileCoreController.MemoryCachedObjects.SettingTypesByName.ContainsKey(_settingName))
                {
                    var settingType = this.MobileCoreController.MemoryCachedObjects.SettingTypesByName[_settingName];
                    var setting = this.MobileCoreController.MemoryCachedObjects.CurrentEffectiveUserSettings.GetByAlternativeKey(settingType.Guid);

                    if (setting != null)
                    {
                        // Clearing first makes the new value the only answer, so
                        // GetFirstSettingValue returns exactly this value.
                        setting.SettingValues.Clear();
                        var answer = new Answer { Value = _value };
                        setting.SettingValues.Add(answer);

                        setting.LastModifiedDateTime = DateTime.UtcNow;
                        setting.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();
                        
                        // The setting is replaced in both the effective set and the user's direct
                        // settings before the user is persisted, so the in-memory state and the
                        // stored state agree.
                        AddSettingToCurrentUser(setting);
                        this.MobileCoreController.PartyManager.Persist(this.MobileCoreController.MemoryCachedObjects.CurrentSystemUser);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Sets the first available value of a setting for the given _assignTo Party
        /// </summary>
        /// <param name="_settingName"></param>
        /// <param name="_value"></param>
        /// <param name="_assignTo"></param>
        public void SetFirstSettingValue(string _settingName, object _value, Party _assignTo)
        {
            try
            {
                Monitor.Enter(this);

                if (this.MobileCoreController.MemoryCachedObjects.SettingTypesByName != null && this.MobileCoreController.MemoryCachedObjects.SettingTypesByName.ContainsKey(_settingName))
                {
                    var settingType = this.MobileCoreController.MemoryCachedObjects.SettingTypesByName[_settingName];
                    // Only the party's own direct settings are searched; an inherited setting is
                    // not edited but shadowed by a new one at this party's level.
                    var setting = SettingHelper.GetSettingByTypeGuid(_assignTo.DirectSettings, settingType.Guid);

                    if (setting == null)
                    {
                        //No existing setting, create a client setting
                        setting = new Setting(settingType);
                        // A new setting gets a fresh Guid, and its level follows the target:
                        // Client for clients, Party otherwise, which feeds the replacement rules
                        // in ShouldReplaceSetting.
                        setting.Guid = Guid.NewGuid();
                        setting.CreatedDateTime = DateTime.UtcNow;

                        if (_assignTo is Client)
                        {
                            setting.SettingLevel = SettingOverrideLevel.Client;
                        }
                        else
                        {
                            setting.SettingLevel = SettingOverrideLevel.Party;
                        }
                    }


                    setting.SettingValues.Clear();
                    var answer = new Answer { Value = _value };
                    setting.SettingValues.Add(answer);

                    setting.LastModifiedDateTime = DateTime.UtcNow;
                    setting.LastModifiedByDeviceId = DeviceHelper.GetDeviceID();

                    // Adding before persisting ensures the persisted party already holds the new
                    // value and no longer holds any setting it replaces.
                    AddSettingToParty(setting, _assignTo);

                    if (_assignTo is Client)
                    {
                        //Client
                        this.MobileCoreController.PartyManager.Persist((Client)_assignTo);
                    }
                    else
                    {
                        //Party.
                        this.MobileCoreController.PartyManager.Persist(_assignTo);
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds a setting to the master user
        /// </summary>
        /// <param name="_setting">
        /// The _setting.
        /// </param>
        public void AddSettingToCurrentUser(Setting _setting)
        {
            // Matches are first collected and removed afterwards, because removing entries from a
            // dictionary while enumerating it would throw.
            var keysToRemove = new List<Guid>();
            foreach (var existingSetting in this.MobileCoreController.MemoryCachedObjects.CurrentEffectiveUserSettings.Values)
            {
                if (ShouldReplaceSetting(existingSetting, _setting))
                {
                    keysToRemove.Add(existingSetting.Guid);
                }
            }

            foreach (var keyToRemove in keysToRemove)
            {
                // The same keys are removed from both collections, so an existing setting from a
                // replaceable level drops out of the user's direct settings as well.
                this.MobileCoreController.MemoryCachedObjects.CurrentEffectiveUserSettings.Remove(keyToRemove);
                this.MobileCoreController.MemoryCachedObjects.CurrentSystemUser.DirectSettings.Remove(keyToRemove);
            }

            //Only add the setting when we're done
            this.MobileCoreController.MemoryCachedObjects.CurrentEffectiveUserSettings.Add(_setting);
            this.MobileCoreController.MemoryCachedObjects.CurrentSystemUser.DirectSettings.Add(_setting);
        }

        /// <summary>
        /// Works like AddSettingToCurrentUser, but only on the given party's DirectSettings, and it
        /// leaves the current user's effective settings untouched.
        /// </summary>
        public void AddSettingToParty(Setting _setting, Party _party)
        {
            var keysToRemove = new List<Guid>();
            foreach (var existingSetting in _party.DirectSettings.Values)
            {
                if (ShouldReplaceSetting(existingSetting, _setting))
                {
                    keysToRemove.Add(existingSetting.Guid);
                }
            }

            foreach (var keyToRemove in keysToRemove)
            {
                _party.DirectSettings.Remove(keyToRemove);
            }

            _party.DirectSettings.Add(_setting);
        }

        /// <summary>
        /// Determines settings of which level should override which
        /// </summary>
        /// <param name="_existingSetting"></param>
        /// <param name="_newSetting"></param>
        /// <returns></returns>
        private static bool ShouldReplaceSetting(Setting _existingSetting, Setting _newSetting)
        {
            bool shouldReplace = false;
            // Only settings of the same type compete. An existing IOSApplication setting is always
            // replaced. An existing Client, Party or System setting is replaced only by a new
            // setting of the same or a broader level, with System the broadest. Any other level is
            // never replaced, and the new setting is then added beside it.
            if (_existingSetting.SettingTypeGuid == _newSetting.SettingTypeGuid)
            {
                switch (_existingSetting.SettingLevel)
                {
                    case SettingOverrideLevel.IOSApplication:
                        shouldReplace = true;
                        break;
                    case SettingOverrideLevel.Client:
                        if (_newSetting.SettingLevel == SettingOverrideLevel.Client ||
                            _newSetting.SettingLevel == SettingOverrideLevel.Party ||
                            _newSetting.SettingLevel == SettingOverrideLevel.System)
                        {
                            shouldReplace = true;
                        }
                        break;
                    case SettingOverrideLevel.Party:
                        if (_newSetting.SettingLevel == SettingOverrideLevel.Party ||
                            _newSetting.SettingLevel == SettingOverrideLevel.System)
                        {
                            shouldReplace = true;
                        }
                        break;
                    case SettingOverrideLevel.System:
                        if (_newSetting.SettingLevel == SettingOverrideLevel.System)
                        {
                            shouldReplace = true;
                        }
                        break;
                    default:
                        break;
                }
            }

            return shouldReplace;
        }

        /// <summary>
        /// Gets the values for a particular setting as defined by its name
        /// </summary>
        /// <param name="_settingName">
        /// The _setting name.
        /// </param>
        /// <returns></returns>
        public BiomeDictionary<Answer> GetSettingValues(string _settingName)
        {
            try
            {
                Monitor.Enter(this);

                // Unlike SetFirstSettingValue, there is no null check here, so this throws if
                // SettingTypesByName has not been loaded yet.
                if (this.MobileCoreController.MemoryCachedObjects.SettingTypesByName.ContainsKey(_settingName))
                {
                    var setting = this.MobileCoreController.MemoryCachedObjects.CurrentEffectiveUserSettings.GetByAlternativeKey(this.MobileCoreController.MemoryCachedObjects.SettingTypesByName[_settingName].Guid);

                    if (setting != null)
                    {
                        // The setting's own collection is returned, not a copy, so changes made by
                        // the caller alter the cached setting.
                        return setting.SettingValues;
                    }
                }

                return null;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Gets the setting for a specific object (regardless of inheritance)
        /// </summary>
        /// <param name="_settingName"></param>
        /// <param name="_object">The Object for which to get a setting.</param>
        /// <returns></returns>
        public BiomeDictionary<Answer> GetSettingValues(string _settingName, IDirectSettings _object)
        {
            try
            {
                Monitor.Enter(this);

                if (this.MobileCoreController.MemoryCachedObjects.SettingTypesByName.ContainsKey(_settingName))
                {
                    var tempSetting = SettingHelper.GetSettingByTypeGuid(_object.DirectSettings, this.MobileCoreController.MemoryCachedObjects.SettingTypesByName[_settingName].Guid);

                    if (tempSetting != null)
                    {
                        return tempSetting.SettingValues;
                    }
                }

                return null;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Adds an application to cache
        /// </summary>
        /// <param name="_application">
        /// The _application.
        /// </param>
        internal void Cache(BiomeApplication _application)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                this.DataCacheManager.Persist(BiomeObjectTypeID.ApplicationType, _application);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Adds an object type to cache
        /// </summary>
        /// <param name="_objectType">
        /// The _object type.
        /// </param>
        internal void Cache(ObjectType _objectType)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                this.DataCacheManager.Persist(BiomeObjectTypeID.ObjectType, _objectType);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Adds a set of object types to the cache
        /// </summary>
        /// <param name="_objectTypes">
        /// The _object types.
        /// </param>
        internal void Cache(BiomeDictionary<ObjectType> _objectTypes)
        {
            try
            {
                // Re-entering m_LockObject inside Cache(type) is allowed because Monitor locks are
                // re-entrant on the same thread.
                Monitor.Enter(this.m_LockObject);

                foreach (ObjectType type in _objectTypes.Values)
                {
                    this.Cache(type);
                }
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Adds a system to cache
        /// </summary>
        /// <param name="_system">
        /// The _system.
        /// </param>
        internal void Cache(BiomeSystem _system)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                this.DataCacheManager.Persist(BiomeObjectTypeID.BiomeSystem, _system);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Adds a collection of applications to the cache
        /// </summary>
        /// <param name="_applications">
        /// The _applications.
        /// </param>
        internal void Cache(BiomeDictionary<BiomeApplication> _applications)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);

                // Iterate each _application and add to _cache
                foreach (BiomeApplication application in _applications.Values)
                {
                    this.Cache(application);
                }
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        #region RecentlyViewedObjects

        /// <summary>
        /// Gets the recently viewed objects
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeQueue"/>.
        /// </returns>
        internal BiomeQueue<RecentlyViewedObject> GetRecentItems()
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                // Each recent list is stored as a single data object under a fixed Guid; null
                // means nothing has been cached under that Guid yet.
                DataObject dataObject = this.DataCacheManager.DataObjectDAO.Get(null, GuidConstants.RecentItemsGuid, DataObjectGetType.PreferCache);

                if (dataObject != null)
                {
                    return dataObject.GetObject<BiomeQueue<RecentlyViewedObject>>();
                }

                return null;
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets the recently viewed options from pick lists
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeQueue"/>.
        /// </returns>
        internal BiomeQueue<RecentlyViewedObject> GetRecentListValues()
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                DataObject dataObject = this.DataCacheManager.DataObjectDAO.Get(null, GuidConstants.RecentListValuesGuid, DataObjectGetType.PreferCache);

                if (dataObject != null)
                {
                    return dataObject.GetObject<BiomeQueue<RecentlyViewedObject>>();
                }

                return null;
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets recently viewed inspections
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeQueue"/>.
        /// </returns>
        internal BiomeQueue<RecentlyViewedObject> GetRecentInspections()
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                DataObject dataObject = this.DataCacheManager.DataObjectDAO.Get(null, GuidConstants.RecentInspectionsGuid, DataObjectGetType.PreferCache);

                if (dataObject != null)
                {
                    return dataObject.GetObject<BiomeQueue<RecentlyViewedObject>>();
                }

                return null;
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets recently viewed incomplete inspections
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeQueue"/>.
        /// </returns>
        internal BiomeQueue<RecentlyViewedObject> GetRecentIncompleteInspections()
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                DataObject dataObject = this.DataCacheManager.DataObjectDAO.Get(null, GuidConstants.RecentIncompleteInspectionsGuid, DataObjectGetType.PreferCache);

                if (dataObject != null)
                {
                    return dataObject.GetObject<BiomeQueue<RecentlyViewedObject>>();
                }

                return null;
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Gets recently viewed incomplete items
        /// </summary>
        /// <returns>
        /// The <see cref="BiomeQueue"/>.
        /// </returns>
        internal BiomeQueue<RecentlyViewedObject> GetRecentIncompleteItems()
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                DataObject dataObject = this.DataCacheManager.DataObjectDAO.Get(null, GuidConstants.RecentIncompleteItemsGuid, DataObjectGetType.PreferCache);

                if (dataObject != null)
                {
                    return dataObject.GetObject<BiomeQueue<RecentlyViewedObject>>();
                }

                return null;
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Caches (persists) recently viewed items
        /// </summary>
        /// <param name="_recentItems">
        /// The _recent items.
        /// </param>
        internal void CacheRecentItems(BiomeQueue<RecentlyViewedObject> _recentItems)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                // Caching writes the whole queue under the same fixed Guid that GetRecentItems
                // reads, replacing the earlier list stored there.
                LocalStorage.Helpers.CachingHelper.Cache(this.DataCacheManager, _recentItems, GuidConstants.RecentItemsGuid);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Caches (persists) recently viewed inspections
        /// </summary>
        /// <param name="_recentInspections">
        /// The _recent inspections.
        /// </param>
        internal void CacheRecentInspections(BiomeQueue<RecentlyViewedObject> _recentInspections)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                LocalStorage.Helpers.CachingHelper.Cache(this.DataCacheManager, _recentInspections, GuidConstants.RecentInspectionsGuid);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Caches (persists) recently viewed incomplete inspections
        /// </summary>
        /// <param name="_recentIncompleteInspections">
        /// The _recent incomplete inspections.
        /// </param>
        internal void CacheRecentIncompleteInspections(BiomeQueue<RecentlyViewedObject> _recentIncompleteInspections)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                LocalStorage.Helpers.CachingHelper.Cache(this.DataCacheManager, _recentIncompleteInspections, GuidConstants.RecentIncompleteInspectionsGuid);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Caches (persists) recently viewed incomplete items
        /// </summary>
        /// <param name="_recentIncompleteItems">
        /// The _recent incomplete items.
        /// </param>
        internal void CacheRecentIncompleteItems(BiomeQueue<RecentlyViewedObject> _recentIncompleteItems)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                LocalStorage.Helpers.CachingHelper.Cache(this.DataCacheManager, _recentIncompleteItems, GuidConstants.RecentIncompleteItemsGuid);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        /// <summary>
        /// Caches (persists) recently viewed options from pick lists
        /// </summary>
        /// <param name="_recentListValues">
        /// The _recent list values.
        /// </param>
        internal void CacheRecentListValues(BiomeQueue<RecentlyViewedObject> _recentListValues)
        {
            try
            {
                Monitor.Enter(this.m_LockObject);
                LocalStorage.Helpers.CachingHelper.Cache(this.DataCacheManager, _recentListValues, GuidConstants.RecentListValuesGuid);
            }
            finally
            {
                Monitor.Exit(this.m_LockObject);
            }
        }

        #endregion //RecentlyViewedObjects

        #endregion //Methods
    }
}
