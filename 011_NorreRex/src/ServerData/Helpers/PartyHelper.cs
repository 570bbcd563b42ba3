/*
 * Party-related checks: validating a client name, listing a party's ancestors, and deciding
 * whether a system user may run an application based on effective settings. The instance method
 * needs the database configuration and client GUID given to the public constructor, while the
 * static ones take their inputs as arguments.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.ServerData.Managers;
using NorreRex.Objects;
using NorreRex.Database;
using NorreRex.Enums;

namespace NorreRex.ServerData.Helpers
{
    public class PartyHelper
    {
        DatabaseConfig m_databaseConfig;
        Guid m_nClientGuid;

        public PartyHelper(DatabaseConfig _databaseConfig, Guid _nClientGuid)
        {
            m_databaseConfig = _databaseConfig;
            m_nClientGuid = _nClientGuid;
        }


        /// <summary>
        /// Private, so outside code must supply a database configuration and a client GUID.
        /// </summary>
        private PartyHelper() { }

        public static bool IsClientNameValid(string _clientName)
        {
            if (String.IsNullOrEmpty(_clientName))
            {
                return false;
            }

            // The pattern is not anchored, so one letter or digit anywhere is enough: "a!!" passes
            // and "!!!" fails.
            Regex regex = new Regex(@"[A-Za-z0-9]+");
            if (!regex.IsMatch(_clientName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walk the hiearchy to the root
        /// </summary>
        /// <param name="_childParty"></param>
        /// <returns></returns>
        public List<Party> GetParentList(Party _childParty)
        {
            try
            {
                PartyManager pm = new PartyManager(m_databaseConfig);
                List<Party> retparties = new List<Party>();
                Party nextParty = _childParty;
                // Stops at a null or empty parent GUID, or when the parent cannot be loaded. The
                // list runs from the immediate parent up to the root and excludes the child
                // itself.
                while (nextParty.ParentPartyGuid.HasValue && nextParty.ParentPartyGuid != Guid.Empty)
                {
                    nextParty = pm.GetParty(m_nClientGuid, nextParty.ParentPartyGuid.Value);
                    if (nextParty == null)
                        break;
                    else
                        retparties.Add(nextParty);
                }

                return retparties;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }
            // Any exception is traced and null is returned, so callers must tell null (failure)
            // apart from an empty list (no parents).
            return null;
        }
           
        public static bool GetUserRunAppAllowed(PartyManager _partyManager, SystemManager _systemManager, Guid _appGuid, Guid _clientGuid, Guid _systemUserGuid)
        {
            // Look up the specific settingtype
            // Figure out if it's Allow | Deny
            // Return value appropriately
            BiomeDictionary<Setting> effectiveSettings = _partyManager.GetEffectiveSystemUserSettings(_clientGuid, _systemUserGuid);

            BiomeDictionary<SettingType> settingTypes = _systemManager.GetSettingTypes(_systemManager.GetSystem().Guid);

            foreach (SettingType settingType in settingTypes.Values)
            {
                // Only the first setting type owned by this application whose upper-cased name
                // starts with FEAT_RUN_APP is considered; the break after it means later matching
                // types are ignored.
                if (settingType.SettingOwner == SettingOwner.Application && settingType.SettingOwnerGuid == _appGuid && settingType.Name.ToUpper().StartsWith("FEAT_RUN_APP"))
                {
                    if (effectiveSettings.ContainsAlternativeKey(settingType.Guid))
                    {
                        Setting setting = effectiveSettings.GetByAlternativeKey(settingType.Guid);
                        var settingValuesEnumerator = setting.SettingValues.GetEnumerator();
                        // Only the first value the setting yields is read and parsed as a
                        // Tristate. Anything other than True, or no effective setting for the
                        // type, leads to false.
                        settingValuesEnumerator.MoveNext();
                        Tristate tristate = (Tristate)System.Enum.Parse(typeof(Tristate), settingValuesEnumerator.Current.Value.Value.ToString());
                        settingValuesEnumerator.Dispose();
                        if (tristate == Tristate.True) return true;
                    }
                    break;
                }
            }
                
                return false;
        }
    }
}
