/*
 * Abstract base for plugin applications that SuiteManager launches on demand. It supplies default
 * tile appearance, empty notification handlers, and a start that checks the current user's
 * permission before calling the subclass's StartApplication. The permission check reads cached
 * state from the MobileCoreController singleton: the user's account flag, the portal and reporting
 * switches, then the user's effective setting whose type name is ApplicationSettingTypeString.
 * Refusals and crashes are reported through a static event carrying a message, and a crash also
 * releases the instance from SuiteManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.EventArguments;

namespace NorreRex.Plugin
{
    public abstract class OnDemandSuiteApplication : IPluginSuiteApplication
    {
        /// <summary>
        /// Default tile look: white tile colours, black text, font size 10 and a transparent border
        /// (m_borderColor).
        /// </summary>
        private Color _normalTileColor1 = Color.White;
        private Color _normalTileColor2 = Color.White;
        private Color _textColor = Color.Black;
        private int m_fontSize = 10;
        private Color m_borderColor = Color.Transparent;

        public delegate void OnDemandSuiteApplicationFailedToLaunchDelegate(object _sender, StringMessageEventArgs _args);
        /// <summary>
        /// Static, so one subscription receives failures from every plugin; the sender identifies
        /// which one.
        /// </summary>
        public static event OnDemandSuiteApplicationFailedToLaunchDelegate OnDemandSuiteApplicationFailedToLaunch;

        protected OnDemandSuiteApplication()
        {
        }

        public abstract void StartApplication();
        public abstract void bringToFront();
        public abstract string applicationName();
        public abstract string applicationDesc();
        public abstract bool shutdown();
        public abstract Guid ApplicationGuid { get; }
        public abstract int SequenceNumber { get; }
        public abstract string ApplicationSettingTypeString { get; }
        public abstract Bitmap GetTileIcon();
        public abstract Bitmap GetTrayIcon();

        /// <summary>
        /// Runs on the STA thread SuiteManager creates. A refused launch raises the failure event
        /// and returns without calling StartApplication.
        /// </summary>
        public virtual void start()
        {
            if (!IsApplicationEnabledForCurrentUser())
            {
                string _message = string.Format("You don't have permission to run the application {0}", applicationName());
                OnApplicationFailedToLaunch(_message);
                return;
            }

            try
            {
                StartApplication();
            }
            catch (Exception _e)
            {
                OnApplicationFailedToLaunch(string.Format("The application {0} has encountered an error and must shut down.", applicationName()));
                TraceFileHelper.Exception(_e);
                // Relies on SuiteManager and InstanceGuid having been set by
                // SuiteManager.StartApplication before the thread started; this removes the entry
                // and raises ApplicationClosedEvent.
                SuiteManager.ReleaseApplication(InstanceGuid);
            }
        }

        public virtual void newClientReceived()
        {
        }

        public virtual void breadcrumbDropped(Position breadcrumb)
        {
        }

        public virtual void newItems(List<Guid> items)
        {
        }

        public virtual void newParties(List<Guid> parties)
        {
        }

        public virtual void newInspections(List<Guid> inspections)
        {
        }

        public virtual void newSystemUsers(List<Guid> systemUsers)
        {
        }

        public virtual void newListTypes(List<Guid> listTypes)
        {
        }

        public virtual void newListTypeGroups(List<Guid> listTypeGroups)
        {
        }

        /// <summary>
        /// Ignores the parameter by default; SuiteManager calls this on every launch and on a
        /// single-instance relaunch.
        /// </summary>
        public virtual void SetStartParam(object _param)
        {
        }

        public virtual SuiteManager SuiteManager { get; set; }

        public virtual Guid InstanceGuid { get; set; }

        /// <summary>
        /// Defaults are a small tile in group 0 at location 0; subclasses override them.
        /// </summary>
        public virtual MetroTileSize MetroTileSize
        {
            get { return MetroTileSize.Small; }
        }

        public virtual Color NormalTileColor1
        {
            get { return _normalTileColor1; }
            set { _normalTileColor1 = value; }
        }

        public virtual Color NormalTileColor2
        {
            get { return _normalTileColor2; }
            set { _normalTileColor2 = value; }
        }

        public virtual Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        public virtual int FontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        public virtual int GroupNumber
        {
            get { return 0; }
        }

        public virtual int GroupLocation
        {
            get { return 0; }
        }

        /// <summary>
        /// The checks run in order and the first decisive one wins. For example, an account flagged
        /// as a SaaS manager passes even for the report manager with cloud reporting off. Any
        /// exception while reading settings is logged and gives false.
        /// </summary>
        public virtual bool IsApplicationEnabledForCurrentUser()
        {
            SystemUser _currentUser = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentSystemUser;
            if (_currentUser == null)
                return false;

            if (_currentUser.SaasManagerAccount)
                return true;

            // DIT and WORKFLOW are refused for limited portal accounts; otherwise checking
            // continues.
            if (ApplicationGuid == BiomeApplicationIdentifier.DIT || ApplicationGuid == BiomeApplicationIdentifier.WORKFLOW)
            {
                if (MobileCoreController.GetInstance().MemoryCachedObjects.AccountPortalLimited)
                    return false;
            }

            if (ApplicationGuid == BiomeApplicationIdentifier.REPORT_MANAGER && !MobileCoreController.GetInstance().MemoryCachedObjects.CloudReportingEnabled)
                return false;

            BiomeDictionary<Setting> _settings = MobileCoreController.GetInstance().MemoryCachedObjects.CurrentEffectiveUserSettings;
            try
            {
                // Null means the application has no governing setting type, which counts as
                // allowed.
                SettingType _settingType = getApplicationSettingsType();
                if (_settingType == null)
                    return true;

                // Looks for a setting whose type GUID matches and whose first value prints as
                // Tristate.True. A matching setting with another value does not stop the scan, and
                // finding none gives false.
                foreach (Setting _setting in _settings.GetList())
                {
                    if (_setting.SettingTypeGuid == _settingType.Guid)
                    {
                        // GetList()[0] throws on an empty value list; the catch below turns that
                        // into a refusal.
                        if (_setting.SettingValues.GetList()[0].Value.ToString() == Tristate.True.ToString())
                            return true;
                    }
                }
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }

            return false;
        }

        /// <summary>
        /// Only applications that SettingManager lists with this ApplicationGuid get a setting
        /// type, found by Name equal to ApplicationSettingTypeString. SingleOrDefault gives null
        /// when none matches and throws when two share the name, which the caller's catch turns
        /// into a refusal.
        /// </summary>
        private SettingType getApplicationSettingsType()
        {
            BiomeDictionary<SettingType> _settingTypes = MobileCoreController.GetInstance().MemoryCachedObjects.SettingTypes;
            if (MobileCoreController.GetInstance().SettingManager.GetApplications().GetList().Any(_app => _app.Guid == ApplicationGuid))
            {
                return _settingTypes.Values.SingleOrDefault(_type => _type.Name == ApplicationSettingTypeString);
            }
            return null;
        }

        /// <summary>
        /// With no subscribers the message is dropped.
        /// </summary>
        private void OnApplicationFailedToLaunch(string _message)
        {
            if (OnDemandSuiteApplicationFailedToLaunch != null)
                OnDemandSuiteApplicationFailedToLaunch.Invoke(this, new StringMessageEventArgs(_message));
        }

        public string FileName { get; set; }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; }
        }
    }
}
