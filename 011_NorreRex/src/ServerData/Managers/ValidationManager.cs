/*
 * Checks and normalises incoming objects before they are stored, choosing the check by runtime
 * type in Validate. System-level definitions are always rejected, and clients and parties are
 * corrected in place so their ownership Guids match the caller's client. User changes are passed
 * to PartyManager, and the remaining types pass. Because of the in-place corrections, the object
 * passed in may be changed even when true is returned.
 */
using System;
using NorreRex.Helpers;
using NorreRex.Objects;

namespace NorreRex.ServerData.Managers
{
    public class ValidationManager : AbstractManager
    {

        public ValidationManager(Database.Configuration.DatabaseConfig _databaseConfig)
            : base(_databaseConfig)
        {
        }


        /// <summary>
        /// Branches are tested in order and the first matching type wins, so a type that also
        /// derives from a later-listed type is handled by the earlier branch. Unlisted types are
        /// accepted.
        /// </summary>
        public bool Validate(AbstractObject _abstractObject, Guid _clientGuid, Guid _changedBySystemUserGuid)
        {
            if (_abstractObject is SystemUser)
            {
                return ValidateSystemUser(_abstractObject as SystemUser, _clientGuid, _changedBySystemUserGuid);
            }
            else if (_abstractObject is BiomeApplication || _abstractObject is ObjectType || _abstractObject is BiomeSystem || _abstractObject is SettingType || _abstractObject is Setting)
            {
                // Applications, object types, the system, setting types and settings always fail
                // validation on this path.
                return false;
            }
            else if (_abstractObject is Client)
            {
                return ValidateClient(_abstractObject as Client, _clientGuid, _changedBySystemUserGuid);
            }
            else if (_abstractObject is Party)
            {
                return ValidateParty(_abstractObject as Party, _clientGuid, _changedBySystemUserGuid);
            }
            else if (_abstractObject is ItemType)
            {
                return ValidateItemType(_abstractObject as ItemType, _clientGuid, _changedBySystemUserGuid);
            }
            else if (_abstractObject is InspectionType)
            {
                return ValidateInspectionType(_abstractObject as InspectionType, _clientGuid, _changedBySystemUserGuid);
            }
            else if (_abstractObject is FormType)
            {
                return ValidateFormType(_abstractObject as FormType, _clientGuid, _changedBySystemUserGuid);
            }
            return true;
        }

        /// <summary>
        /// Sets both the root party and the client's own Guid to _clientGuid and logs a warning for
        /// each mismatch it overwrites; an unset root is filled without a warning. The method
        /// always returns true.
        /// </summary>
        static bool ValidateClient(Client _client, Guid _clientGuid, Guid _changedBySystemUserGuid)
        {
            if (GuidHelper.IsNullOrEmpty(_client.RootPartyGuid))
            {
                _client.RootPartyGuid = _clientGuid;
            }
            else
            {
                if (!_client.RootPartyGuid.Equals(_clientGuid))
                {
                    TraceFileHelper.Warning(string.Format("ClientGuid ({0}) and RootPartyGuid ({1}) don't match. User ({2}).  Over writing Root Party with client Guid.", _clientGuid, _client.RootPartyGuid, _changedBySystemUserGuid));
                    _client.RootPartyGuid = _clientGuid;
                }
            }
            if (!_client.Guid.Equals(_clientGuid))
            {
                TraceFileHelper.Warning(string.Format("ClientGuid ({0}) and Client.Guid ({1}) don't match. User ({2}).  Over writing Client.Guid with Client Guid.", _clientGuid, _client.Guid, _changedBySystemUserGuid));
                _client.Guid = _clientGuid;
            }
            return true;
        }

        /// <summary>
        /// Only the root party is aligned with _clientGuid, and the party's own Guid is left as
        /// given.
        /// </summary>
        static bool ValidateParty(Party _party, Guid _clientGuid, Guid _changedBySystemUserGuid)
        {
            if (GuidHelper.IsNullOrEmpty(_party.RootPartyGuid))
            {
                _party.RootPartyGuid = _clientGuid;
            }
            else
            {
                if (!_party.RootPartyGuid.Equals(_clientGuid))
                {
                    TraceFileHelper.Warning(string.Format("ClientGuid ({0}) and RootPartyGuid ({1}) guid don't match. User ({2}).  Over writing Root Party with client Guid.", _clientGuid, _party.RootPartyGuid, _changedBySystemUserGuid));
                    _party.RootPartyGuid = _clientGuid;
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts every form type; the inspection-type and item-type checks below do the same.
        /// </summary>
        bool ValidateFormType(FormType _formType, Guid _clientGuid, Guid _changedBySystemUserGuid)
        {
            return true;
        }
        bool ValidateInspectionType(InspectionType _inspectionType, Guid _clientGuid, Guid _changedBySystemUserGuid)
        {
            return true;
        }
        bool ValidateItemType(ItemType _itemType, Guid _clientGuid, Guid _changedBySystemUserGuid)
        {
            return true;
        }

        bool ValidateSystemUser(SystemUser _systemUser, Guid _clientGuid, Guid _changedBySystemUserGuid)
        {
            // Builds a new PartyManager for each call on this manager's DBConfig and returns its
            // answer unchanged.
            PartyManager pm = new PartyManager(DBConfig);
            return pm.ValidateSystemUserChange(_systemUser, _clientGuid, _changedBySystemUserGuid);

        }


    }
}
