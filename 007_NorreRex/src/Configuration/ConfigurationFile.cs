using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using NorreRex.Controllers.Configuration;
using NorreRex.Database.Configuration;
using NorreRex.Endpoints.Configuration;
using NorreRex.PositionProviders.Configuration;

namespace NorreRex.Configuration
{
    /// <summary>
    /// The XML settings file (me.config): app settings as &lt;add key="" value=""/&gt;, service
    /// endpoints, database configurations, position providers and the mobile core controller
    /// settings. Every Config and DatabaseConfig read goes through it.
    /// </summary>
    [XmlRoot("ConfigurationFile")]
    public class ConfigurationFile
    {
        private Dictionary<string, string> m_settings;

        public ConfigurationFile()
        {
            AppSettings = new List<AppSettingItem>();
            Endpoints = new List<EndpointItem>();
            DatabaseConfigs = new DatabaseConfigs();
            PositionProviders = new PositionProviderItems();
            MobileCoreControllerSettings = new MobileCoreControllerSettings();
        }

        [XmlArrayItem("add")]
        public List<AppSettingItem> AppSettings { get; set; }

        public List<EndpointItem> Endpoints { get; set; }

        public DatabaseConfigs DatabaseConfigs { get; set; }

        public PositionProviderItems PositionProviders { get; set; }

        public MobileCoreControllerSettings MobileCoreControllerSettings { get; set; }

        /// <summary>
        /// The value of the named app setting (names ignore case), or null when it is not set.
        /// </summary>
        public string GetAppSetting(string _name)
        {
            if (_name == null) return null;
            if (m_settings == null)
            {
                var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (AppSettingItem item in AppSettings)
                {
                    // A key given twice keeps its last value.
                    if (item.Key != null) settings[item.Key] = item.Value;
                }
                m_settings = settings;
            }
            string value;
            return m_settings.TryGetValue(_name, out value) ? value : null;
        }

        public static ConfigurationFile Load(string _path)
        {
            using (FileStream stream = File.OpenRead(_path))
            {
                return (ConfigurationFile)new XmlSerializer(typeof(ConfigurationFile)).Deserialize(stream);
            }
        }
    }

    public class AppSettingItem
    {
        [XmlAttribute("key")]
        public string Key { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
