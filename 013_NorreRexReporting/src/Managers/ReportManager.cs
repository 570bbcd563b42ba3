/*
 * Writes domain objects into a reporting database for one keyset and answers lookups against it.
 * Persist checks the runtime type of each object and hands it to the matching DAO. DAOs come from
 * a ReportingDAOCache that is built lazily and dropped when the database is cleaned. Document
 * types read through GetDocumentType are kept in a private MemoryCache keyed by GUID string;
 * ProcessDocType evicts an entry before saving, and both hold a lock on the instance. Saves of
 * items, inspections, parties and users raise the matching events, and Dispose frees the cache and
 * detaches every handler.
 */
using System;
using System.Data;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Reporting.DAOs;
using NorreRex.Reporting.Objects;
using NorreRex.Reporting.Enums;
using Enums = NorreRex.Reporting.Enums;
using NorreRex.Helpers;
using System.Collections.Generic;
using NorreRex.Reporting.Helpers;
using System.Linq;
using NorreRex.Enums;
using System.Runtime.Caching;
using System.Collections.Specialized;
using NorreRex.Database.Configuration;
using NorreRex.Configuration;

namespace NorreRex.Reporting.Managers
{
    using Constants = NorreRex.Objects.Constants;

    public class ReportManager : IDisposable
    {
        private Guid m_keysetGuid = Guid.Empty;
        
        #region Events

        public event System.EventHandler ItemUpdated;
        public event System.EventHandler InspectionUpdated;
        public event System.EventHandler PartyUpdated;
        public event EventHandler SystemUserUpdated;

        #endregion

        /// <summary>
        /// Created on first use through the DAOCache property and set back to null by ClearDatabase
        /// and Dispose, so the next access builds a fresh one.
        /// </summary>
        private ReportingDAOCache mDAOCache;
        
        private DatabaseConfig m_databaseConfig;
        /// <summary>
        /// Holds loaded document types keyed by their GUID string; each instance owns its own cache
        /// and frees it in Dispose.
        /// </summary>
        private MemoryCache m_docTypeCache;

        private bool m_bDisposed;

        #region Constructor/Dispose
            
        /// <summary>
        /// Only stores the config and keyset and sets up the cache; no DAO is created until one is
        /// first needed.
        /// </summary>
        public ReportManager(DatabaseConfig _databaseConfig, Guid _keysetGuid)
        {
            this.m_databaseConfig = _databaseConfig;
            this.m_keysetGuid = _keysetGuid;
            if (m_docTypeCache != null)
            {
                this.m_docTypeCache.Dispose();
            }

            NameValueCollection _params = new NameValueCollection();
            // Memory use is checked every minute, and the cache is trimmed past 20 percent of
            // physical memory or 200 megabytes.
            _params.Add("pollingInterval", "00:01:00");
            _params.Add("physicalMemoryLimitPercentage", "20");
            _params.Add("cacheMemoryLimitMegabytes", "200");

            this.m_docTypeCache = new MemoryCache("ReportingDTCache", _params);        
        }

        public void Dispose()
        {
            if (!m_bDisposed)
            {
                // The flag is set first, so a second Dispose call does nothing.
                m_bDisposed = true;
                if (m_docTypeCache != null)
                {
                    m_docTypeCache.Dispose();
                    m_docTypeCache = null;
                }
                // Dropping the DAO cache here means a later DAOCache access would build a new one.
                this.mDAOCache = null;

                if (this.ItemUpdated != null)
                {
                    // GetInvocationList returns a copy of the handler list, so removing handlers
                    // while looping over it is allowed; once all are removed the event is null.
                    foreach (System.Delegate d in this.ItemUpdated.GetInvocationList())
                    {
                        ItemUpdated -= (EventHandler)d;
                    }
                }
                if (this.InspectionUpdated != null)
                {
                    foreach (System.Delegate d in this.InspectionUpdated.GetInvocationList())
                    {
                        InspectionUpdated -= (EventHandler)d;
                    }
                }
                if (this.PartyUpdated != null)
                {
                    foreach (System.Delegate d in this.PartyUpdated.GetInvocationList())
                    {
                        PartyUpdated -= (EventHandler)d;
                    }
                }
                if (this.SystemUserUpdated != null)
                {
                    foreach (System.Delegate d in this.SystemUserUpdated.GetInvocationList())
                    {
                        SystemUserUpdated -= (EventHandler)d;
                    }
                }
            }
        }

        #endregion

        public ReportingDAOCache DAOCache
        {
            get
            {
                if (mDAOCache == null)
                {
                    mDAOCache = new ReportingDAOCache(m_databaseConfig, this);
                }

                return mDAOCache;
            }
        }


        public int GetID(AbstractObject obj)
        {
            int id = 0;
            // Only positions have an ID lookup here; any other object returns 0 without touching
            // the database.
            if (obj is Position || obj is ItemPosition)
            {
                PositionDAO posDAO = this.DAOCache.GetDAO<PositionDAO>();
                id  = posDAO.GetID(obj.Guid);
            }
            return id;
        }

        public int ClearAllData()
        {
            AllAssetDAO dao = this.DAOCache.GetDAO<AllAssetDAO>();
            return dao.ClearAllData();
        }
        public int getLookUpCountByName(IDbTransaction transaction,string name,Guid parentGuid) 
        {
            var dao = this.DAOCache.GetDAO<LookUpDAO>();
            return dao.GetCountByName(transaction,name, parentGuid);
        }
        public List<TableAndReferences> GetAllTablesAndViews()
        {
            List<TableAndReferences> retList = new List<TableAndReferences>();

            NonTableFunctionsDAO dao = this.DAOCache.GetDAO<NonTableFunctionsDAO>();
            // Asset table names come first in the list, then form table names.
            retList.AddRange(dao.GetAssetTableNames());
            retList.AddRange(dao.GetFormTableNames());

            return retList;
        }


        public bool IsUserInReportDatabase(Guid _userGuid)
        {
            // A user counts as present when the person DAO returns any record for the GUID.
            SystemUser user = this.DAOCache.GetDAO<PersonDAO>().Get(_userGuid);

            if (user != null)
            {
                return true;
            }

            return false;
        }

        public Guid? GetUserGuidIfInDatabase(Guid _userGuid)
        {
            // Returns the input GUID unchanged when the user exists, otherwise null.
            if (IsUserInReportDatabase(_userGuid))
            {
                return _userGuid;
            }
            else
            {
                return null;
            }
        }
        
        //Special order for handling syncing so the tables with more dependencies are handeled last.
        //Currently the app errors out if a asset is persisted before type because of foreign key constraints
        public List<Type> GetOrderedTypesToGet()
        {
            // Parents come before dependants: Client and Party before users, and each document
            // type before its documents, e.g. ItemType before Item and FormType before Form.
            return new List<Type>{ typeof(Client),
                                   typeof(Party),
                                   typeof(SystemUser),
                                   typeof(ItemType),
                                   typeof(Item),
                                   typeof(InspectionType),
                                   typeof(Inspection),
                                   typeof(FormType),
                                   typeof(Form),
                                   typeof(ListType)};
        }

        public NorreRex.Objects.BiomeDictionary<NorreRex.Objects.ListValue> GetDynamicParam(NorreRex.Objects.ReportDynamicParameter _param)
        {
            PartyDAO dao = this.DAOCache.GetDAO<PartyDAO>();
            // Runs without a transaction and goes through PartyDAO whatever the parameter refers
            // to.
            return dao.GetDynamicParam(null, _param);

        }


        public PersistResult Persist(BlobPointerWithParent _bp)
        {
            // Starts as Failure, so a null pointer returns Failure without a DAO call.
            PersistResult _result = PersistResult.Failure;

            if (_bp != null)
            {
                MediaDAO dao = this.DAOCache.GetDAO<MediaDAO>();
                _result = dao.PersistWithResult(_bp);
            }

            return _result;
        }

        public PersistResult Persist(AbstractObject val)
        {
            // Starts as Success. Only the Item, Form and document-type branches, the DBBlob early
            // return and the catch below change the outcome.
            PersistResult result = PersistResult.Success;

            if (val == null)
            {
                return PersistResult.Failure;
            }

            TraceFileHelper.Info("Persisting " + val + " with Guid " + val.Guid + ".");
            // The type checks below are independent ifs, not an else chain. An object matching
            // several types is sent to each matching DAO, and a later assignment to result
            // overwrites an earlier one.
            try
            {
                // This is somewhat flawed because Client is derrived from Party and therefore many of the same properties/rows are
                // don't exist in Client but they do in Party.  Ex. SecondaryIdentifier doesn't exist in the Client table, only the
                // the Party table and NOT the Client table.
                if (val is Client)
                {
                    // Clients are saved through the party DAO as a Party and raise PartyUpdated,
                    // the same as plain parties.
                    PartyDAO partyDAO = this.DAOCache.GetDAO<PartyDAO>();
                    partyDAO.Persist((Party)val);

                    EventHelper.CallEvent(this.PartyUpdated);
                }
                // This must be after the Client because Client inherits from Party so if you check if it's a party first all clients
                // will be caught in the if statement and no client handling will ever hit
                else if (val is Party)
                {
                    PartyDAO partyDAO = this.DAOCache.GetDAO<PartyDAO>();
                    partyDAO.Persist((Party)val);

                    EventHelper.CallEvent(this.PartyUpdated);
                }


                if (val is Setting)
                {
                    Setting setting = val as Setting;
                    // A failed setting is only logged; it does not turn the overall result into
                    // Failure.
                    try
                    {
                        SettingItem settingItem = new SettingItem(setting, setting.CreatedBySystemUserGuid);
                        SettingTypeDAO settingTypeDAO = this.DAOCache.GetDAO<SettingTypeDAO>();

                        // check that the type exists
                        if (settingTypeDAO.Exists(setting.SettingTypeGuid))
                        {
                            // A setting whose type is not yet in the reporting database is skipped
                            // with no log entry, leaving result as it was.
                            SettingDAO dao = this.DAOCache.GetDAO<SettingDAO>();
                            dao.Persist(settingItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceFileHelper.Verbose("REPORTING: Failed to Add setting {0} of Type {1}", setting.Guid, setting.SettingTypeGuid);
                        TraceFileHelper.Exception(ex);
                    }             
                }
                
                if (val is SystemUser)
                {
                    SystemUser user = val as SystemUser;
                    PersonDAO personDAO = this.DAOCache.GetDAO<PersonDAO>();
                    personDAO.Persist(user);

                    EventHelper.CallEvent(this.SystemUserUpdated);
                }

                // ItemPosition is tested first; both branches persist through the same DAO as a
                // Position.
                if (val is ItemPosition)
                {
                    PositionDAO posDAO = this.DAOCache.GetDAO<PositionDAO>();
                    posDAO.Persist((Position)val);
                }
                else if (val is Position)
                {
                    PositionDAO posDAO = this.DAOCache.GetDAO<PositionDAO>();
                    posDAO.Persist((Position)val);
                }

                if (val is Item)
                {
                    Item item = val as Item;
                    // The result comes from the asset DAO; ProcessItem raises ItemUpdated after
                    // the save.
                    result = this.ProcessItem(item);
                }

                if (val is Inspection)
                {
                    // Inspections raise InspectionUpdated, but the inspection DAO's outcome is not
                    // kept in result.
                    Inspection inspection = (Inspection)val;
                    AllInspectionDAO inspectionDAO = this.DAOCache.GetDAO<AllInspectionDAO>();
                    inspectionDAO.Persist(inspection);
                   
                    EventHelper.CallEvent(this.InspectionUpdated);
                }

                if (val is Form)
                {
                    AllFormDAO formDAO = this.DAOCache.GetDAO<AllFormDAO>();
                    // The form DAO's own result becomes the method result; no event is raised for
                    // forms.
                    result = formDAO.PersistWithResult((Form)val);
                }

                if (val is IDocumentType)
                {
                    // Document types go through ProcessDocType so the cached copy is evicted
                    // before the save.
                    result = this.ProcessDocType(val);
                }
                if (val is DocumentTypeGroup)
                {
                    DocumentTypeGroup grp = (DocumentTypeGroup)val;
                    DocumentTypeGroupDAO dao = this.DAOCache.GetDAO<DocumentTypeGroupDAO>();
                    // The group's persist result is not kept, so result stays whatever earlier
                    // branches set.
                    dao.PersistWithResult(grp);
                }


                if (val is ListType)
                {
                    ListType lt = (ListType)val;
                    ListTypeDAO ltDAO = this.DAOCache.GetDAO<ListTypeDAO>();
                    ltDAO.Persist(lt);
                }

                if (val is ListValue)
                {
                    ListValue lv = (ListValue)val;
                    ReportingListValueDAO lvDAO = this.DAOCache.GetDAO<ReportingListValueDAO>();
                    lvDAO.Persist(lv);

                    MediaDAO mediaDAO = this.DAOCache.GetDAO<MediaDAO>();

                    // Only active blob pointers are pushed to server media, each tagged with the
                    // list value's GUID as parent and Blob as media type.
                    var bps = ((ListValue)val).BlobPointers.Values.Where(p => p.Active == true);
                    foreach(var bp in bps)
                    {
                        BlobPointerWithParent bpwp = new BlobPointerWithParent
                        {
                            BlobPointer = bp,
                            ParentGuid = val.Guid, 
                            MediaType = NorreRex.Enums.MediaType.Blob
                        };

                        // Each update is made with a null transaction, separate from the list
                        // value persist above.
                        mediaDAO.UpdateServerMedia(null, bpwp);
                    }
                }

                if (val is DBBlob)
                {
                    DBBlob blob = val as DBBlob;

                    BlobPointerWithParent pwp = new BlobPointerWithParent();
                    pwp.DbBlob = blob;
                    // Returns at once with the media result, so the DeletedObject check below is
                    // never reached for a blob.
                    return this.DAOCache.GetDAO<MediaDAO>().PersistWithResult(pwp);

                }

                if (val is DeletedObject)
                {
                    // Deletions are applied through HandleDeletedObject, which marks rows inactive
                    // and drops views for document types.
                    this.HandleDeletedObject(val);
                }
                
            }
            catch (Exception ex)
            {
                // Any exception from a DAO is logged and turns the result into Failure. Earlier
                // branches that already saved are not undone here.
                TraceFileHelper.Exception(ex);
                result = PersistResult.Failure;
            }

            return result;
            
        }

        public T GetDocumentType<T>(Guid _docTypeGuid) where T : AbstractDocumentType
        {
            // Uses the same lock as ProcessDocType, so a read cannot put an old copy back into the
            // cache between an eviction and its save.
            lock (this)
            {
                T docType = default(T);
                // Keys are plain GUID strings shared by all three document types. A cached entry
                // is cast to T, so it must have been stored as that type.
                if (m_docTypeCache.Contains(_docTypeGuid.ToString()))
                {
                    return (T)m_docTypeCache.Get(_docTypeGuid.ToString());
                }
                else
                {
                    // Any T other than ItemType or InspectionType is read through the form type
                    // DAO.
                    if (typeof(T) == typeof(ItemType))
                    {
                        docType = (T)(object)this.DAOCache.GetDAO<ItemTypeDAO>().GetByGuid(null, _docTypeGuid);
                    }
                    else if (typeof(T) == typeof(InspectionType))
                    {
                        docType = (T)(object)this.DAOCache.GetDAO<InspectionTypeDAO>().GetByGuid(null, _docTypeGuid);
                    }
                    else
                    {
                        docType = (T)(object)this.DAOCache.GetDAO<FormTypeDAO>().GetByGuid(null, _docTypeGuid);
                    }

                    // A missing type is not cached, so a later call queries the database again. A
                    // default CacheItemPolicy sets no expiry, so entries stay until ProcessDocType
                    // evicts them or the memory limits trim them.
                    if (docType != null)
                    {
                        m_docTypeCache.Add(_docTypeGuid.ToString(), docType, new CacheItemPolicy());
                    }
                    return docType;
                }
            }
        }

        private PersistResult ProcessDocType(AbstractObject _abstractObject)
        {
            lock (this)
            {

                PersistResult result = PersistResult.Success;
                

                // Evicting before the save means the next GetDocumentType reloads the type from
                // the database instead of returning the old copy.
                if (m_docTypeCache.Contains(_abstractObject.Guid.ToString()))
                {
                    m_docTypeCache.Remove(_abstractObject.Guid.ToString());
                }
                // An IDocumentType that is none of these three leaves result as Success without
                // saving.
                if (_abstractObject is ItemType)
                {
                    result = this.DAOCache.GetDAO<ItemTypeDAO>().PersistWithResult((_abstractObject as ItemType));                    
                }
                else if (_abstractObject is InspectionType)
                {
                    result = this.DAOCache.GetDAO<InspectionTypeDAO>().PersistWithResult((_abstractObject as InspectionType));   
                }
                else if (_abstractObject is FormType)
                {
                    result = this.DAOCache.GetDAO<FormTypeDAO>().PersistWithResult((_abstractObject as FormType));                       
                }

                
                return result;
            }
        }

        private PersistResult ProcessItem(Item item)
        {
            AllAssetDAO dao = this.DAOCache.GetDAO<AllAssetDAO>();
            PersistResult result = dao.PersistWithResult(item);

            // The event fires after the save whether the DAO reported success or failure.
            EventHelper.CallEvent(this.ItemUpdated);
            return result;
        }

        public void CreateNonDynamicTables()
        {
            // Each count result is discarded; the method only depends on each DAO being fetched
            // and queried once, in this order.
            this.DAOCache.GetDAO<PartyDAO>().GetCount();
            this.DAOCache.GetDAO<PersonDAO>().GetCount();
            this.DAOCache.GetDAO<PositionDAO>().GetCount();
            this.DAOCache.GetDAO<AllAssetDAO>().GetCount();
            this.DAOCache.GetDAO<AllInspectionDAO>().GetCount();
            this.DAOCache.GetDAO<AllFormDAO>().GetCount();
            this.DAOCache.GetDAO<ItemTypeDAO>().GetCount();
            this.DAOCache.GetDAO<InspectionTypeDAO>().GetCount();
            this.DAOCache.GetDAO<FormTypeDAO>().GetCount();
            this.DAOCache.GetDAO<QuestionDAO>().GetCount();
            this.DAOCache.GetDAO<AnswerDAO>().GetCount();
        }

        public void CreateViews()
        {
            this.DAOCache.GetDAO<AllAssetDAO>().CreateViews(); 
        }

        public void CreateFunctions()
        {
            this.DAOCache.GetDAO<NonTableFunctionsDAO>().CreateFunctions();
        }

        public void ClearDatabase()
        {
            this.DAOCache.GetDAO<NonTableFunctionsDAO>().CleanDatabase();

            //clears out the dao cache so that if a db is reloaded that the datalayer objects are reset and there are
            //not errors with connections being closed
            this.mDAOCache = null;                      
        }

        public void HandleDeletedObject(AbstractObject _deletedObject)
        {
            DeletedObject delObj = _deletedObject as DeletedObject;
            // A DeletedObject carries the type ID of what was deleted; for any other object, the
            // ID comes from its runtime type.
            Constants.BiomeObjectTypeID objType = delObj != null ? delObj.ObjectTypeID : _deletedObject.GetType().GetBiomeObjectTypeID();

            switch (objType)
            {
                // For item types, the view is dropped using the stored type, then the type and its
                // question types are marked inactive.
                case Constants.BiomeObjectTypeID.ItemType:
                case Constants.BiomeObjectTypeID.OverviewItemType:
                    {
                        ItemTypeDAO itDAO = this.DAOCache.GetDAO<ItemTypeDAO>();
                        AbstractDocumentType docType = itDAO.GetByGuid(null, _deletedObject.Guid);
                        itDAO.DropView(docType);
                        itDAO.SetActive(_deletedObject.Guid, false);
                        this.DAOCache.GetDAO<QuestionTypeDAO>().SetActiveByDocType(_deletedObject.Guid, false);
                    }
                    break;
                // For inspection types, the stored type is fetched and its view dropped through
                // the item type DAO, then the inspection type and its question types are marked
                // inactive.
                case Constants.BiomeObjectTypeID.InspectionType:
                    {
                        ItemTypeDAO itDAO = this.DAOCache.GetDAO<ItemTypeDAO>();
                        AbstractDocumentType docType = itDAO.GetByGuid(null, _deletedObject.Guid);
                        itDAO.DropView(docType);
                        this.DAOCache.GetDAO<InspectionTypeDAO>().SetActive(_deletedObject.Guid, false);
                        this.DAOCache.GetDAO<QuestionTypeDAO>().SetActiveByDocType(_deletedObject.Guid, false);
                    }
                    break;
                case Constants.BiomeObjectTypeID.DataCollection:
                    // DataCollection deletions deactivate the row held by the all-asset DAO.
                    this.DAOCache.GetDAO<AllAssetDAO>().SetActive(_deletedObject.Guid, false);
                    break;
                case Constants.BiomeObjectTypeID.Inspection:
                    this.DAOCache.GetDAO<AllInspectionDAO>().SetActive(_deletedObject.Guid, false);
                    break;
                case Constants.BiomeObjectTypeID.Form:
                    this.DAOCache.GetDAO<AllFormDAO>().SetActive(_deletedObject.Guid, false);
                    break;
                // Client deletions deactivate the party row.
                case Constants.BiomeObjectTypeID.Client:
                    this.DAOCache.GetDAO<PartyDAO>().SetActive(_deletedObject.Guid, false);
                    break;
                case Constants.BiomeObjectTypeID.SystemUser:
                    this.DAOCache.GetDAO<PersonDAO>().SetActive(_deletedObject.Guid, false);
                    break;
                // A list type and all its list values are deactivated together.
                case Constants.BiomeObjectTypeID.ListType:
                    {
                        ListTypeDAO ltDAO = this.DAOCache.GetDAO<ListTypeDAO>();
                        ltDAO.SetActive(_deletedObject.Guid, false);

                        ReportingListValueDAO lvDAO = this.DAOCache.GetDAO<ReportingListValueDAO>();
                        lvDAO.SetActiveByListTypeGuid(_deletedObject.Guid, false);
                    }
                    break;
                case Constants.BiomeObjectTypeID.ListValue:
                    this.DAOCache.GetDAO<ReportingListValueDAO>().SetActive(_deletedObject.Guid, false);
                    break;
                // Any other type ID is ignored.
                default:
                    break;
            }
        }

        public bool IsClientLoaded(Guid _clientGuid)
        {
            PartyDAO dao = this.DAOCache.GetDAO<PartyDAO>();
            // A client counts as loaded when the party DAO returns a non-zero ID for it.
            if (dao.GetID(_clientGuid) != 0)
            {
                return true;
            }
            return false;           
        }    
    }
}

namespace NorreRex.Reporting.Helpers
{
    public static class EventHelper
    {
        /// <summary>
        /// Raises an event with a null sender and empty arguments, and does nothing when no handler
        /// is attached.
        /// </summary>
        public static void CallEvent(EventHandler eventHandler)
        {
            if (eventHandler != null)
            {
                eventHandler(null, new EventArgs());
            }
        }
    }
}
