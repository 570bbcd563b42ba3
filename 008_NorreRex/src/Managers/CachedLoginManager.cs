/*
 * Reads cached login values (company name, user name and password) by name from the cache settings
 * store; only the user name reader is public.
 */
namespace NorreRex.Managers
{
    using NorreRex.Database;
    using NorreRex.Helpers;
    using NorreRex.LocalStorage;
    using NorreRex.LocalStorage.DAOs;
    using NorreRex.LocalStorage.DataCache;
    using NorreRex.Objects;
    using NorreRex.Enums;
    using System.Data.Common;
    using NorreRex.Interfaces;
    using NorreRex.Data;

    public class CachedLoginManager
    {
        static string CachedCompanyName(CacheSettingDAO csd)
        {
            return getCacheSetting(csd, "CompanyName");
        }

        public static string CachedUserName(CacheSettingDAO csd)
        {
            return getCacheSetting(csd, "UserName");
        }

        static string CachedPassword(CacheSettingDAO csd)
        {
            return getCacheSetting(csd, "Password");
        }

        /// <summary>
        /// Resolves the setting's id from its name, then loads that row. Returns null when no row
        /// exists, so every reader can return null.
        /// </summary>
        private static string getCacheSetting(CacheSettingDAO csd, string settingName)
        {
            var id = csd.GetID(settingName);
            var cs = csd.Get(id);
            if (cs != null)
            {
                return cs.Value;
            }
            return null;
        }


    }
}
