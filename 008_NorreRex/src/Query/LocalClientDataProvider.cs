using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Controllers;
using NorreRex.Enums;
using NorreRex.Exceptions;
using NorreRex.HelperServices;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.DAOs;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Objects.ListObject;
using NorreRex.Factories;
using NorreRex.Helpers;
using NorreRex.Security;

namespace NorreRex.Query
{
    /// <summary>
    /// Answers client data requests from the in-memory and local caches held by the
    /// MobileCoreController.
    /// </summary>
    public class LocalClientDataProvider : IClientDataProvider
    {
        private MobileCoreController m_mcc;

        public LocalClientDataProvider(MobileCoreController _mcc) 
        {
            m_mcc = _mcc;
        }

        #region IClientDataProvider Members

        /// <summary>
        /// IClientDataProvider Current User
        /// </summary>
        public SystemUser GetCurrentLoggedInUser()
        {
            return m_mcc.MemoryCachedObjects.CurrentSystemUser;
        }

        /// <summary>
        /// IClientDataProvider Current User
        /// </summary>
        public Guid GetCurrentLoggedInUserGuid()
        {
            // Throws if no user is logged in, since CurrentSystemUser is dereferenced without a
            // null check.
            return m_mcc.MemoryCachedObjects.CurrentSystemUser.Guid;
        }

        /// <summary>
        /// Returns the current user's party
        /// </summary>
        /// <returns></returns>
        public Party GetCurrentParty()
        {
            return m_mcc.MemoryCachedObjects.CurrentParty;
        }

        /// <summary>
        /// get the current party name
        /// </summary>
        /// <returns>Party Name</returns>
        public String GetCurrentPartyName()
        {
            // Throws if there is no current party.
            return this.GetCurrentParty().Name;
        }

        /// <summary>
        /// Returns the current user's party
        /// </summary>
        public Guid GetCurrentPartyGuid()
        {
            return this.GetCurrentParty().Guid;
        }

        /// <summary>
        /// IClientDataProvider All System Users
        /// </summary>
        public BiomeDictionary<SystemUser> GetAllSystemUsers()
        {
            return m_mcc.PartyManager.GetAllSystemUsers();
        }

        /// <summary>
        /// IClientDataProvider PIN
        /// </summary>
        public bool CheckPin(string _pin, QuestionType _questionType, out String displayName)
        {
            // An empty PIN never matches, and displayName is null on every failing path.
            if (String.IsNullOrEmpty(_pin)) { displayName = null; return false; }
            // Reads users through the shared controller instance, not the one passed to this
            // provider's constructor.
            LocalClientDataProvider ldp = new LocalClientDataProvider(MobileCoreController.GetInstance());
            
            //find matching user
            SystemUser user = ldp.GetAllSystemUsers().Values.SingleOrDefault(u => (u.Identifiers.ContainsKey("Pin") && u.Identifiers["Pin"] == _pin));
            if (user == null) { displayName = null; return false; }
            // An empty PIN_Entry setting means any party is allowed, so any user with a matching
            // PIN is accepted.
            if (String.IsNullOrEmpty(_questionType.Identifiers["PIN_Entry"])) { displayName = user.FullName; return true; }

            //if it's a pin, make sure its correct party
            Party party = ldp.GetParty(user.PartyGuid);
            if (party == null) { displayName = null; return false; }

            // PIN_Entry holds a comma-separated list of party identifiers; for example "A,,B"
            // allows parties "A" and "B", and empty entries are ignored.
            if (_questionType.Identifiers["PIN_Entry"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Any(p => p == party.BonIdentifier)) { displayName = user.FullName; return true; }
            else { displayName = null; return false; }
        }
      
        public ListTypeGroup GetListTypeGroup(Guid _guid)
        {
            return m_mcc.ListManager.GetListTypeGroup(_guid);
        }

        /// <summary>
        /// Get current client guid
        /// </summary>
        /// <returns></returns>
        public Guid GetClientGuid()
        {
            return m_mcc.MemoryCachedObjects.CurrentClientGuid;
        }

        /// <summary>
        /// Get child descriptor sum
        /// </summary>
        public Double? GetChildDescriptorSum(Guid _parentGuid, Guid _typeGuid, int _descriptorNumber)
        {
            // Goes to the shared controller instance rather than m_mcc.
            return MobileCoreController.GetInstance().DataCacheManager.GetDescriptorSum(_parentGuid, _typeGuid, _descriptorNumber);
        }

        /// <summary>
        /// Get a Data Object
        /// </summary>
        public DataObject GetDataObjectUltraLite(Guid _Guid)
        {
            return MobileCoreController.GetInstance().DataCacheManager.GetDataObject(_Guid, DataObjectGetType.UltraLite);
        }


        /// <summary>
        /// Get a list type by its guid value
        /// </summary>
        /// <param name="_listTypeGuid">_listTypeGuid</param>
        /// <returns></returns>
        public ListType GetListType(Guid _listTypeGuid)
        {
            return m_mcc.ListManager.GetListType(_listTypeGuid);
        }

        /// <summary>
        /// Get all ListTypes with a string identifier
        /// </summary>
        /// <param name="_bonId">BonId</param>
        /// <returns></returns>
        public BiomeDictionary<ListType> GetListTypesByBonId(string _bonId)
        {
            // The second argument 1 is passed through to the list manager as given.
            return m_mcc.ListManager.GetListTypesByBonId(_bonId, 1);
        }

        /// <summary>
        /// Get all values for a particular list [list type]
        /// </summary>
        /// <param name="_listTypeGuid"></param>
        /// <returns></returns>
        public BiomeDictionary<ListValue> GetAllListValues(Guid _listTypeGuid)
        {
            return m_mcc.ListManager.GetListValuesByType(_listTypeGuid);
        }

        /// <summary>
        /// Get a bon list value by Guid
        /// ___In particular a race, list type, or gender and NOT a bon person race___
        /// </summary>
        /// <param name="_listValueGuid"></param>
        /// <returns>A ListValueObject on success, or returns null</returns>
        public ListValue GetListValue(Guid _listValueGuid)
        {
            return m_mcc.ListManager.GetListValueByGuid(_listValueGuid);
        }

        /// <summary>
        /// Get a list valueObject by bon id
        /// </summary>
        /// <param name="_listValueGuid">List Guid</param>
        /// <param name="_bonId">ListValue bon Id</param>
        /// <returns></returns>
        public BiomeDictionary<ListValue> GetListValuesByBonId(Guid _listValueGuid, String _bonId)
        {
            return m_mcc.ListManager.GetListValuesByBonId(_listValueGuid, _bonId);
        }

        public BiomeDictionary<ListValue> GetListValuesByValue(Guid _listTypeGuid, string _listValue)
        {
            // The list manager takes the value before the type guid, the reverse of this method's
            // parameter order.
            return m_mcc.ListManager.GetListValuesByValue(_listValue, _listTypeGuid);
        }

        /// <summary>
        /// Get the current document instance (and its contents) from the cache
        /// </summary>
        /// <param name="_documentGuid"></param>
        /// <returns></returns>
        public IDocument GetDocument(Guid _documentGuid)
        {
            return m_mcc.DocInstanceManager.GetDocument<IDocument>(_documentGuid, false);
        }

        /// <summary>
        /// Get the current document (type) from the cache
        /// </summary>
        /// <param name="_documentTypeGuid"></param>
        /// <returns></returns>
        public IDocumentType GetDocumentType(Guid _documentTypeGuid)
        {
            return m_mcc.DocTypeManager.GetDocumentType<IDocumentType>(_documentTypeGuid);
        }


        ///<summary>
        /// Get the current setting types.
        /// </summary>
        public BiomeDictionary<SettingType> GetSettingTypes()
        {
            return m_mcc.MemoryCachedObjects.SettingTypes;
        }

        /// <summary>
        /// Get the effective settings
        /// </summary>
        /// <returns></returns>
        public BiomeDictionary<Setting> GetEffectiveSettings(SystemUser _systemUser)
        {
            // Settings are resolved from the system defaults and then the user's party lineage by
            // SystemUser.GetEffectiveSettings.
            BiomeDictionary<Party> parties = m_mcc.PartyManager.GetPartyLineage(_systemUser);
            BiomeDictionary<Setting> settingDefaults = m_mcc.MemoryCachedObjects.System.DirectSettings;

            return _systemUser.GetEffectiveSettings(settingDefaults, parties);
        }

        /// <summary>
        /// Get the system user
        /// </summary>
        /// <param name="_systemUserGuid"></param>
        /// <returns></returns>
        public SystemUser GetSystemUser(Guid _systemUserGuid)
        {
            return m_mcc.PartyManager.GetSystemUser(_systemUserGuid);
        }

        public BiomeDictionary<SystemUser> GetSystemUsers(String _systemUsername)
        {
            // The second argument 1 is passed through as given.
            return m_mcc.PartyManager.GetSystemUsers(_systemUsername, 1);
        }

        /// <summary>
        /// Get the party
        /// </summary>
        /// <param name="_partyGuid"></param>
        /// <returns></returns>
        public Party GetParty(Guid _partyGuid)
        {
            return m_mcc.PartyManager.GetParty(_partyGuid);
        }
        
        /// <summary>
        /// Convert blob bytes to bytes
        /// </summary>
        /// <param name="_pointer"></param>
        /// <param name="_drawing"></param>
        /// <returns></returns>
        public Byte[] BlobPointerToBytes(BlobPointer _pointer, ImageStoreFileType _drawing)
        {
            return ImageHelper.BlobPointerToBytes(m_mcc.BlobManager,_pointer, _drawing);
        }

        /// <summary>
        /// load a blob
        /// </summary>
        public bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType)
        {
            // Uses the shared controller instance rather than m_mcc.
            return MobileCoreController.GetInstance().BlobManager.LoadBlob(_blobPointer, _blobType, _refType);
        }

        /// <summary>
        /// get document types by its bon identifier
        /// </summary>
        /// <param name="_id">document type bon identifier</param>
        /// <returns>document type objects</returns>
        public BiomeDictionary<IDocumentType> GetDocumentTypesByBonId(string _id)
        {
            return this.m_mcc.DocTypeManager.GetDocTypes<IDocumentType>(_id, 1);
        }

        /// <summary>
        /// generic method to get any object from its type and guid so long as it is cached in datacache
        /// </summary>
        /// <param name="_typeId"></param>
        /// <param name="_objectGuid"></param>
        /// <return></return>
        public object GetObject(Constants.BiomeObjectTypeID _typeId, Guid _objectGuid)
        {
            object obj = null;
            DataObject dataObject = m_mcc.DataCacheManager.GetDataObject(_objectGuid, DataObjectGetType.Data);
            // Returns null when the object is not cached or has no data, so only cached objects
            // can be built.
            if (dataObject != null && dataObject.Data != null)
            {
                obj = BiomeObjectFactory.GetObject(_typeId, dataObject.Data);
            }
            return obj;
        }
        #endregion
    }
}
