/*
 * Reads application settings by name from the configuration returned by
 * ConfigurationManager.GetConfiguration, with typed getters for bool, double and int. Lookups
 * return null while LoadFromMEConfig is false. Each typed getter turns a missing or unreadable
 * value into false, zero or a default instead of throwing.
 */
using System;
using NorreRex.Configuration;

namespace NorreRex.Helpers
{
    public static class Config
    {
        /// <summary>
        /// Settings are read from the configuration unless a caller sets LoadFromMEConfig to false.
        /// </summary>
        static Config()
        {
            LoadFromMEConfig = true;
        }

        public static bool LoadFromMEConfig { get; set; }

        public static string GetSettingValue(string name)
        {
            try
            {
                // Failures while loading or reading the configuration are logged and reported as a
                // missing setting.
                return LoadFromMEConfig ? ConfigurationManager.GetConfiguration().GetAppSetting(name) : null;
            }

            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                return null;
            }
        }

        public static string GetSettingValue(string name, string defaultValue)
        {
            return GetSettingValue(name) ?? defaultValue;
        }

        /// <summary>
        /// Convert.ToBoolean accepts "true" or "false" in any case and returns false for null, so a
        /// missing setting reads as false. Text such as "1" or "yes" throws and is caught as false.
        /// </summary>
        public static bool GetBoolean(string name)
        {
            
            try {
                return Convert.ToBoolean(GetSettingValue(name));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A missing setting gives defaultValue, but a value that fails to convert gives false, not
        /// the default.
        /// </summary>
        public static bool GetBoolean(string name, bool defaultValue)
        {
            try
            {
                var result = GetSettingValue(name);
                if (result != null)
                    return Convert.ToBoolean(result);
                return defaultValue;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Conversion uses the current culture, so "1.5" may not parse under a comma-decimal
        /// culture; missing or unreadable values give 0.
        /// </summary>
        public static double GetDoubleValue(string name)
        {
            try
            {
                var result = GetSettingValue(name);
                if (result != null) return Convert.ToDouble(result);
            }
            catch
            {
                // return 0 as default
            }
            return 0;
        }

        public static double GetDoubleValue(string name, double _default)
        {
            try
            {
                var result = GetSettingValue(name);
                if (result != null) 
                    return Convert.ToDouble(result);
            }
            catch
            {
                // return _default as default
            }
            return _default;
        }

        /// <summary>
        /// Values that are not whole numbers, such as "3.5", fail Convert.ToInt32 and fall back to
        /// 0.
        /// </summary>
        public static int GetIntegerValue(string name)
        {
            try
            {
                var result = GetSettingValue(name);
                if (result != null)
                    return Convert.ToInt32(result);
            }
            catch
            {
                // return 0 as default
            }
            return 0;
        }

        /// <summary>
        /// defaultValue covers both a missing setting and one that fails to convert.
        /// </summary>
        public static int GetIntegerValue(string name, int defaultValue)
        {
            try
            {
                var result = GetSettingValue(name);
                if (result != null)
                    return Convert.ToInt32(result);

                return defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

    }
}
