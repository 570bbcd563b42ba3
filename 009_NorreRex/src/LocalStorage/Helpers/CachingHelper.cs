/*
 * Stores cached objects in the local DataCacheManager and builds the RequestFilter lists that name
 * which object types a request covers. Each Cache overload and SaveLastCacheVer turns an object's
 * QueuedObject into bytes with SerializeToBytes(true), wraps them in a DataObject keyed by a Guid,
 * and hands it to Persist. GetLastCacheVer reads back the entry that SaveLastCacheVer writes under
 * GuidConstants.LastCacheVer. The filter builders return a new list on every call, so a caller can
 * add to the result without changing what other callers get. GetDocIdentifiers turns a document's
 * searchable answers into DocumentIdentifier rows that hold each answer's text.
 */
#region

using System;
using System.Collections.Generic;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.LocalStorage.DataCache;
using NorreRex.LocalStorage.Managers;
using NorreRex.Objects;
using NorreRex.Objects.Constants;

#endregion

namespace NorreRex.LocalStorage.Helpers
{
    public static class CachingHelper
    {
        public const int CHECK_QUEUE_INTERVAL = 10;

        /// <summary>
        /// Returns true only when object and type belong together: an Item with an ItemType, an
        /// Inspection with an InspectionType, or a Form with a FormType. A mismatched pair, such as
        /// an Item with a FormType, gives false. Any other object kind gives false. A null in
        /// either argument fails every is test and also gives false.
        /// </summary>
        public static bool IsDocumentIndexNeeded(IQueueSerializable _serializableObject, AbstractObject _typeObject)
        {
            if ((_serializableObject is Item && _typeObject is ItemType) ||
                (_serializableObject is Inspection && _typeObject is InspectionType) ||
                (_serializableObject is Form && _typeObject is FormType))
                return true;
            return false;
        }

        /// <summary>
        /// Writes the cache version record under the fixed GuidConstants.LastCacheVer key, the same
        /// key GetLastCacheVer reads from.
        /// </summary>
        public static void SaveLastCacheVer(LastCacheVer _cacheVer, DataCacheManager _dcm)
        {
            // A null version or a null manager makes the call do nothing rather than throw.
            if (_cacheVer != null && _dcm != null)
            {
                var dataObject = new DataObject
                    {
                        Guid = GuidConstants.LastCacheVer,
                        DateTimeStamp = DateTime.Now,
                        DataObjectType = typeof (LastCacheVer),
                        Data = _cacheVer.GetQueuedObject().SerializeToBytes(true)
                    };
                _dcm.Persist(dataObject);
            }
        }

        /// <summary>
        /// Unlike SaveLastCacheVer, this overload does not check its arguments, so a null manager
        /// or settings object throws. The caller supplies the Guid, so several settings records can
        /// be stored side by side.
        /// </summary>
        public static void Cache(DataCacheManager _cacheManager, CachedUserSettings _cachedUserSettings, Guid _cachedUserSettingsGuid)
        {
            QueuedObject cUq = _cachedUserSettings.GetQueuedObject();
            byte[] cUb = null;
            // When GetQueuedObject returns null, Data stays null and the DataObject is still
            // persisted, so the entry exists with no payload.
            if (cUq != null)
                cUb = cUq.SerializeToBytes(true);

            var dataObject = new DataObject
                {
                    Data = cUb,
                    DataObjectType = typeof (CachedUserSettings),
                    DateTimeStamp = DateTime.UtcNow,
                    Guid = _cachedUserSettingsGuid
                };
            _cacheManager.Persist(dataObject);
            TraceFileHelper.Verbose(string.Format("UserSetting cached. (Guid - {0})", dataObject.Guid));
        }

        /// <summary>
        /// A missing or empty record comes back as a new LastCacheVer rather than null, because
        /// this overload passes false.
        /// </summary>
        public static LastCacheVer GetLastCacheVer(DataCacheManager _dataCacheManager)
        {
            return GetLastCacheVer(_dataCacheManager, false);
        }

        /// <summary>
        /// Looks up the entry under GuidConstants.LastCacheVer and deserializes it with GetObject.
        /// A missing entry, or one whose data is zero bytes long, counts as not found. With
        /// nullIfNotFound false the caller gets a new empty LastCacheVer; with true it gets null,
        /// so the caller can tell a stored version from none.
        /// </summary>
        public static LastCacheVer GetLastCacheVer(DataCacheManager _dataCacheManager, bool nullIfNotFound)
        {
            LastCacheVer cache;
            DataObject dataObject = _dataCacheManager.GetDataObject(GuidConstants.LastCacheVer,
                                                                    NorreRex.LocalStorage.DAOs.DataObjectGetType.Normal);
            if (dataObject != null && dataObject.Data.Length != 0)
                cache = dataObject.GetObject<LastCacheVer>();
            else if (nullIfNotFound)
                cache = null;
            else
                cache = new LastCacheVer();
            return cache;
        }

        /// <summary>
        /// Stores a recently viewed queue under a Guid the caller chooses, so separate lists each
        /// keep their own entry. As in the settings overload, a null queued object is persisted
        /// with null Data.
        /// </summary>
        public static void Cache(DataCacheManager _cacheManager, BiomeQueue<RecentlyViewedObject> _recentlyViewedObjects, Guid _recentListType)
        {
            byte[] rvb = null;
            QueuedObject rvq = _recentlyViewedObjects.GetQueuedObject();
            if (rvq != null)
                rvb = rvq.SerializeToBytes(true);

            var dataObject = new DataObject
                {
                    Data = rvb,
                    DataObjectType = typeof (BiomeQueue<RecentlyViewedObject>),
                    DateTimeStamp = DateTime.UtcNow,
                    Guid = _recentListType
                };

            _cacheManager.Persist(dataObject);
            TraceFileHelper.Verbose(string.Format("Recent Inspections Cached cached. (Guid - {0})", dataObject.Guid));
        }

        /// <summary>
        /// Lists 21 object types with no version argument. GetFilters pairs the same 21 types with
        /// a version taken from CacheInfo.
        /// </summary>
        public static List<RequestFilter> GetDefaultFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.Client),
                    new RequestFilter(BiomeObjectTypeID.ItemType),
                    new RequestFilter(BiomeObjectTypeID.InspectionType),
                    new RequestFilter(BiomeObjectTypeID.DocumentTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.FormType),
                    new RequestFilter(BiomeObjectTypeID.Party),
                    new RequestFilter(BiomeObjectTypeID.SystemUser),
                    new RequestFilter(BiomeObjectTypeID.Setting),
                    new RequestFilter(BiomeObjectTypeID.Item),
                    new RequestFilter(BiomeObjectTypeID.Inspection),
                    new RequestFilter(BiomeObjectTypeID.Form),
                    new RequestFilter(BiomeObjectTypeID.ListType),
                    new RequestFilter(BiomeObjectTypeID.ListTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.ListValue),
                    new RequestFilter(BiomeObjectTypeID.SettingType),
                    new RequestFilter(BiomeObjectTypeID.SystemSetting),
                    new RequestFilter(BiomeObjectTypeID.InstantiationGroup),
                    new RequestFilter(BiomeObjectTypeID.InstantiationMap),
                    new RequestFilter(BiomeObjectTypeID.ReportTrigger),
                    new RequestFilter(BiomeObjectTypeID.WorkflowType),
                    new RequestFilter(BiomeObjectTypeID.ReportRenderRequest)
                };
        }

        /// <summary>
        /// Starts from the 21 versioned filters of GetFilters and appends a FileEntryVersion filter
        /// carrying _cacheInfo.FileEntryVersion, giving 22 entries. GetFilters builds a new list,
        /// so this Add does not alter any other caller's list.
        /// </summary>
        public static List<RequestFilter> GetFiltersForVersionRollback(CacheInfo _cacheInfo)
        {
            var filters = GetFilters(_cacheInfo);
            filters.Add(new RequestFilter(BiomeObjectTypeID.FileEntryVersion, _cacheInfo.FileEntryVersion));
            return filters;
        }

        /// <summary>
        /// Pairs each object type with the version recorded for it in CacheInfo. The types match
        /// those of GetDefaultFilters, though the order differs. DocumentTypeGroup takes its
        /// version from FormTypeGroupLastVersion. A type added here also needs a matching CacheInfo
        /// field, and the default list should gain it too if the two lists are to stay alike.
        /// </summary>
        public static List<RequestFilter> GetFilters(CacheInfo _cacheInfo)
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.SystemSetting, _cacheInfo.SystemLastVersion),
                    new RequestFilter(BiomeObjectTypeID.Setting, _cacheInfo.ApplicationLastVersion),
                    new RequestFilter(BiomeObjectTypeID.Client, _cacheInfo.ClientLastVersion),
                    new RequestFilter(BiomeObjectTypeID.ReportTrigger, _cacheInfo.ReportTriggerLastVersion),
                    new RequestFilter(BiomeObjectTypeID.ItemType, _cacheInfo.ItemTypeLastVersion),
                    new RequestFilter(BiomeObjectTypeID.InspectionType, _cacheInfo.InspectionTypeLastVersion),
                    new RequestFilter(BiomeObjectTypeID.DocumentTypeGroup, _cacheInfo.FormTypeGroupLastVersion),
                    new RequestFilter(BiomeObjectTypeID.FormType, _cacheInfo.FormTypeLastVersion),
                    new RequestFilter(BiomeObjectTypeID.Item, _cacheInfo.ItemLastVersion),
                    new RequestFilter(BiomeObjectTypeID.Inspection, _cacheInfo.InspectionLastVersion),
                    new RequestFilter(BiomeObjectTypeID.Form, _cacheInfo.FormLastVersion),
                    new RequestFilter(BiomeObjectTypeID.ListTypeGroup, _cacheInfo.ListTypeGroupLastVersion),
                    new RequestFilter(BiomeObjectTypeID.ListType, _cacheInfo.ListTypeLastVersion),
                    new RequestFilter(BiomeObjectTypeID.Party, _cacheInfo.PartyLastVersion),
                    new RequestFilter(BiomeObjectTypeID.SettingType, _cacheInfo.SettingTypeLastVersion),
                    new RequestFilter(BiomeObjectTypeID.SystemUser, _cacheInfo.SystemUsersLastVersion),
                    new RequestFilter(BiomeObjectTypeID.ListValue, _cacheInfo.ListValueLastVersion),
                    new RequestFilter(BiomeObjectTypeID.InstantiationGroup, _cacheInfo.InstantiationGroupVersion),
                    new RequestFilter(BiomeObjectTypeID.InstantiationMap, _cacheInfo.InstantiationMapVersion),
                    new RequestFilter(BiomeObjectTypeID.WorkflowType, _cacheInfo.WorkflowTypeLastVersion),
                    new RequestFilter(BiomeObjectTypeID.ReportRenderRequest, _cacheInfo.ReportRenderRequestVersion)
                };
        }

        /// <summary>
        /// Holds only the four client and setting types, with no instances and no type definitions.
        /// </summary>
        public static List<RequestFilter> GetDefaultNoInstanceFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.Client),
                    new RequestFilter(BiomeObjectTypeID.Setting),
                    new RequestFilter(BiomeObjectTypeID.SettingType),
                    new RequestFilter(BiomeObjectTypeID.SystemSetting)
                };
        }

        /// <summary>
        /// The 21 default types minus Setting, SystemSetting and ReportTrigger, which leaves 18.
        /// </summary>
        public static List<RequestFilter> GetDefaultCopyFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.Client),
                    new RequestFilter(BiomeObjectTypeID.ItemType),
                    new RequestFilter(BiomeObjectTypeID.InspectionType),
                    new RequestFilter(BiomeObjectTypeID.DocumentTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.FormType),
                    new RequestFilter(BiomeObjectTypeID.Party),
                    new RequestFilter(BiomeObjectTypeID.SystemUser),
                    new RequestFilter(BiomeObjectTypeID.Item),
                    new RequestFilter(BiomeObjectTypeID.Inspection),
                    new RequestFilter(BiomeObjectTypeID.Form),
                    new RequestFilter(BiomeObjectTypeID.ListType),
                    new RequestFilter(BiomeObjectTypeID.ListTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.ListValue),
                    new RequestFilter(BiomeObjectTypeID.SettingType),
                    new RequestFilter(BiomeObjectTypeID.InstantiationGroup),
                    new RequestFilter(BiomeObjectTypeID.InstantiationMap),
                    new RequestFilter(BiomeObjectTypeID.WorkflowType),
                    new RequestFilter(BiomeObjectTypeID.ReportRenderRequest)
                };
        }

        /// <summary>
        /// The 18 copy types minus Item, Inspection, Form and ReportRenderRequest, which leaves 14.
        /// </summary>
        public static List<RequestFilter> GetDefaultCopyNoInstanceFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.Client),
                    new RequestFilter(BiomeObjectTypeID.ItemType),
                    new RequestFilter(BiomeObjectTypeID.InspectionType),
                    new RequestFilter(BiomeObjectTypeID.DocumentTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.FormType),
                    new RequestFilter(BiomeObjectTypeID.Party),
                    new RequestFilter(BiomeObjectTypeID.SystemUser),
                    new RequestFilter(BiomeObjectTypeID.ListType),
                    new RequestFilter(BiomeObjectTypeID.ListTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.ListValue),
                    new RequestFilter(BiomeObjectTypeID.SettingType),
                    new RequestFilter(BiomeObjectTypeID.InstantiationGroup),
                    new RequestFilter(BiomeObjectTypeID.InstantiationMap),
                    new RequestFilter(BiomeObjectTypeID.WorkflowType)
                };
        }

        /// <summary>
        /// The three instance kinds, the same three that IsDocumentIndexNeeded pairs with their
        /// type definitions.
        /// </summary>
        public static List<RequestFilter> GetInstanceFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.Item),
                    new RequestFilter(BiomeObjectTypeID.Inspection),
                    new RequestFilter(BiomeObjectTypeID.Form)
                };
        }

        /// <summary>
        /// Only the type definitions, with DocumentTypeGroup alongside ItemType, InspectionType and
        /// FormType, as in the larger lists.
        /// </summary>
        public static List<RequestFilter> GetTypeFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.ItemType),
                    new RequestFilter(BiomeObjectTypeID.InspectionType),
                    new RequestFilter(BiomeObjectTypeID.DocumentTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.FormType)
                };
        }

        public static List<RequestFilter> GetWorkflowFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.WorkflowType)
                };
        }

        public static List<RequestFilter> GetListFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.ListType),
                    new RequestFilter(BiomeObjectTypeID.ListTypeGroup),
                    new RequestFilter(BiomeObjectTypeID.ListValue)
                };
        }

        public static List<RequestFilter> GetBaseExportFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.Client),
                    new RequestFilter(BiomeObjectTypeID.SettingType)
                };
        }

        public static List<RequestFilter> GetSystemUserFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.SystemUser)
                };
        }

        public static List<RequestFilter> GetPartyFilters()
        {
            return new List<RequestFilter>
                {
                    new RequestFilter(BiomeObjectTypeID.Party)
                };
        }

        /// <summary>
        /// Builds one DocumentIdentifier for each active, searchable question type that has a
        /// non-empty answer in the document. Question types come from the cached collection of
        /// AbstractDocumentType, so a _docType of any other class makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static List<DocumentIdentifier> GetDocIdentifiers(IDocument _doc, IDocumentType _docType)
        {
            var answers = new List<DocumentIdentifier>();
            var questions = _doc.AllQuestions;
            // Indexes the document's questions by QuestionTypeGuid, so each question type below
            // can find its answer by Guid. ContainsAlternativeKey and GetByAlternativeKey depend
            // on this call coming first.
            questions.SetAlternativeKeyIndex("QuestionTypeGuid", false);
            foreach (QuestionType q in ((AbstractDocumentType)_docType).AllQuestionTypesCached.Values)
            {
                if (q.Active && q.Searchable)
                {
                    // A searchable type with no matching question in this document is skipped. So
                    // is one whose question has no answer or whose answer formats to an empty
                    // string.
                    if (questions.ContainsAlternativeKey(q.Guid))
                    {
                        Question qu = questions.GetByAlternativeKey(q.Guid);
                        if (QuestionHelper.HasAnswer(qu))
                        {
                            string answer = QuestionHelper.QuestionToString(q, qu, ",");
                            if (!string.IsNullOrEmpty(answer))
                            {
                                // Answers are capped at 255 characters: a 300-character answer
                                // keeps its first 255, and one of 255 or fewer is kept whole.
                                if (answer.Length > 255)
                                    answer = answer.Substring(0, 255);

                                // Each row gets a new random Guid, so two calls for the same
                                // document yield rows with different Guids. The type name comes
                                // from the document's runtime type, not from _docType.
                                answers.Add(new DocumentIdentifier
                                    {
                                        DataObjectGuid = _doc.Guid,
                                        QuestionTypeGuid = q.Guid,
                                        Active = true,
                                        DocumentIdentifierType = XmlSerializationHelper.GetPortableTypeName(_doc.GetType()),
                                        Guid = Guid.NewGuid(),
                                        Value = answer
                                    });
                            }
                        }
                    }
                }
            }
            return answers;
        }

        /// <summary>
        /// Returns the active, searchable question types themselves, using the same test as the
        /// overload above. It reads AllQuestionTypes rather than the cached collection and needs no
        /// document.
        /// </summary>
        public static List<QuestionType> GetDocIdentifiers(IDocumentType _docType)
        {
            var identifiers = new List<QuestionType>();
            foreach (QuestionType q in _docType.AllQuestionTypes.Values)
            {
                if (q.Active && q.Searchable)
                {
                    identifiers.Add(q);
                }
            }
            return identifiers;
        }

        /// <summary>
        /// Stores a query under its own Guid and attaches a DataKey of type "Name" holding the
        /// query's name. This gives the stored object a second lookup value besides its Guid.
        /// </summary>
        public static void Cache(DataCacheManager _cacheManager, NorreRex.Objects.Query _query)
        {
            byte[] byteData = null;
            QueuedObject queuedObject = _query.GetQueuedObject();
            if (queuedObject != null)
                byteData = queuedObject.SerializeToBytes(true);

            var dataObject = new DataObject
                {
                    Data = byteData,
                    DataObjectType = typeof (NorreRex.Objects.Query),
                    DateTimeStamp = DateTime.UtcNow,
                    Guid = _query.Guid
                };

            var dataKey = new DataKey
            {
                DataKeyType = "Name",
                DataObjectGuid = dataObject.Guid,
                Value = _query.Name
            };

            // The key is added before Persist, so it is part of the object handed over to be
            // stored.
            dataObject.Keys.Add(dataKey);

            _cacheManager.Persist(dataObject);
            TraceFileHelper.Verbose(string.Format("Query cached. (Guid - {0})", dataObject.Guid));
        }

        /// <summary>
        /// Removes the query's entry by Guid inside the caller's transaction, so the delete is
        /// committed or rolled back together with the caller's other work.
        /// </summary>
        public static void Delete(System.Data.IDbTransaction _transaction, DataCacheManager _cacheManager, NorreRex.Objects.Query _query)
        {
            _cacheManager.Delete(_transaction, _query.Guid, false);
            TraceFileHelper.Verbose(string.Format("Query deleted. (Guid - {0})", _query.Guid));
        }
    }
}
