using System;
using System.IO;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;

namespace NorreRex.Configuration
{
    /// <summary>
    /// Loads the settings file (me.config) once, from the folder FileSystem.GetConfigPath names,
    /// and hands the loaded file to every reader until ClearConfiguration.
    /// </summary>
    public static class ConfigurationManager
    {
        public const string CONFIG_FILE_NAME = "me.config";

        private static readonly object m_lock = new object();
        private static ConfigurationFile m_configuration;
        private static bool m_loading;

        /// <summary>
        /// The loaded settings file. A missing or unreadable file gives an empty one (every
        /// setting unset). Settings read while the file is being located (the folder itself
        /// depends on settings) also come from an empty one.
        /// </summary>
        public static ConfigurationFile GetConfiguration()
        {
            lock (m_lock)
            {
                if (m_configuration != null) return m_configuration;
                if (m_loading) return new ConfigurationFile();

                ConfigurationFile configuration = null;
                m_loading = true;
                try
                {
                    // FileSystem.GetConfigPath: the storage path (the Android application's data folder,
                    // empty, i.e. the current directory, without an Android context) plus the
                    // ConfigPath sub folder.
                    string path = Path.Combine(FileSystem.GetConfigPath() ?? "", CONFIG_FILE_NAME);
                    if (File.Exists(path))
                    {
                        configuration = ConfigurationFile.Load(path);
                    }
                    else
                    {
                        TraceFileHelper.Warning("Settings file {0} not found; running on defaults.", Path.GetFullPath(path));
                    }
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
                }
                finally
                {
                    m_loading = false;
                }
                m_configuration = configuration ?? new ConfigurationFile();
                return m_configuration;
            }
        }

        public static DatabaseConfig GetDatabaseConfig(string _name)
        {
            return DatabaseConfig.Load(_name);
        }

        /// <summary>
        /// Drops the loaded file, so the next read loads it again (after a new file was imported).
        /// </summary>
        public static void ClearConfiguration()
        {
            lock (m_lock)
            {
                m_configuration = null;
            }
        }
    }
}
