/*
 * Read contract for client data: users and parties, list types and values, documents and their
 * types, settings, blobs, objects by type id, list type groups, a child sum and a data object.
 * Lookups by Guid return a single object. Lookups by name, value or identifier return a
 * BiomeDictionary, because more than one item can match.
 */
using System;
using NorreRex.Objects;
using NorreRex.Data;
using NorreRex.Objects.Constants;
using NorreRex.Enums;

namespace NorreRex.Interfaces
{
    public interface IClientDataProvider
    {
        #region Users
        SystemUser GetCurrentLoggedInUser();
        Guid GetCurrentLoggedInUserGuid();
        Party GetCurrentParty();
        string GetCurrentPartyName();
        Guid GetCurrentPartyGuid();
        BiomeDictionary<SystemUser> GetAllSystemUsers();
        #endregion

        #region ListTypes & ListValues

        ListType GetListType(Guid _listTypeGuid);
        BiomeDictionary<ListType> GetListTypesByBonId(string _bonid);
        BiomeDictionary<ListValue> GetAllListValues(Guid _listTypeGuid);
        ListValue GetListValue(Guid _listValueGuid);
        BiomeDictionary<ListValue> GetListValuesByValue(Guid _listTypeGuid, string _listValue);
        BiomeDictionary<ListValue> GetListValuesByBonId(Guid _listTypeGuid, string _bonid);
        #endregion

        #region Document / DocumentType

        IDocument GetDocument(Guid _documentGuid);
        IDocumentType GetDocumentType(Guid _documentTypeGuid);
        BiomeDictionary<IDocumentType> GetDocumentTypesByBonId(string _id);
        #endregion

        #region Settings

        BiomeDictionary<SettingType> GetSettingTypes();
        /// <summary>
        /// Takes a SystemUser, so the caller names the user whose effective settings are wanted
        /// rather than relying on the current login.
        /// </summary>
        BiomeDictionary<Setting> GetEffectiveSettings(SystemUser _systemUser);
        #endregion

        #region SystemUsers

        SystemUser GetSystemUser(Guid _systemUserGuid);
        BiomeDictionary<SystemUser> GetSystemUsers(string _systemUsername);
        #endregion

        #region Parties

        Party GetParty(Guid _partyGuid);
        #endregion

        #region BlobPointers

        /// <summary>
        /// BlobPointerToBytes returns the content as a byte array, while LoadBlob returns only a
        /// bool; its MediaReferenceType argument says how the media is to be referred to.
        /// </summary>
        byte[] BlobPointerToBytes(BlobPointer _pointer, ImageStoreFileType _fileType);
        bool LoadBlob(BlobPointer _blobPointer, ImageStoreFileType _blobType, MediaReferenceType _refType);
        #endregion

        #region QuestionTypes

        object GetObject(BiomeObjectTypeID _typeId, Guid _objectGuid);
        #endregion

        #region ListTypeGroups

        ListTypeGroup GetListTypeGroup(Guid _guid);
        Guid GetClientGuid();
        #endregion

        #region Child aggregation queries
        /// <summary>
        /// Returns a nullable double, so a caller must handle a missing sum as null rather than as
        /// zero.
        /// </summary>
        System.Nullable<double> GetChildDescriptorSum(Guid _parentGuid, Guid _typeGuid, int _descriptorNumber);
        #endregion

        #region DataObjects
        DataObject GetDataObjectUltraLite(Guid _Guid);
        #endregion
    }
}
