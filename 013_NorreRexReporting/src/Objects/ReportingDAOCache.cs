/*
 * Caches reporting DAOs so each kind is built once and then reused. Fixed DAO types are keyed by
 * their .NET type and built through ReportingDAOFactory with a table name from the same factory.
 * Per-document-type DAOs for item and form types are keyed by type Guid and built on first
 * request, with their table name taken from the cached NonTableFunctionsDAO. Every DAO receives
 * the same report manager, connection manager and database config.
 */
namespace NorreRex.Reporting.Objects
{
using System;
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.Interfaces;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Reporting.DAOs;
using NorreRex.Reporting.Factories;
using NorreRex.Reporting.Managers;

public class ReportingDAOCache : TypedObjectCache<IPluggableDAO>
{
    private DatabaseConfig m_dbConfig;
    private AbstractConnectionManager m_connectionManager;
    private ReportManager m_manager;
    private Dictionary<Guid, DynamicAssetDAO> mDynamicAssetDAOs;
    private Dictionary<Guid, DynamicFormDAO> mDynamicFormDAOs;

    public DatabaseConfig Config
    {
        get { return m_dbConfig; }
    }

    public AbstractConnectionManager ConnectionManager
    {
        get { return m_connectionManager; }
    }

    /// <summary>
    /// The manager is stored before the null check, but a null config still throws, so no cache is
    /// built without one.
    /// </summary>
    public ReportingDAOCache(DatabaseConfig _databaseConfig, ReportManager _manager)
    {
        m_dbConfig = _databaseConfig;
        m_manager = _manager;
        if (m_dbConfig == null)
        {
            throw new Exception("Database not found in config file.");
        }
        m_connectionManager = DBFactory.GetConnectionManager((DataLayerTypes)m_dbConfig.DBType);
    }

    public N GetDAO<N>() where N : IPluggableDAO
    {
        // GetObject takes the same lock again; C# locks are re-entrant on one thread, so this
        // nesting does not deadlock.
        lock (this)
        {
            return (N)GetObject<N>();
        }
    }

    /// <summary>
    /// The first request for a type asks the factory for its table name and DAO and stores the
    /// result under that type. Later requests return the stored instance, so each DAO type has one
    /// instance per cache.
    /// </summary>
    public IPluggableDAO GetObject<U>() where U : IPluggableDAO
    {
        lock (this)
        {
            Type daoType = typeof(U);
            U dao;
            if (Objects.ContainsKey(daoType))
            {
                dao = (U)Objects[daoType];
            }
            else
            {
                string tableName = ReportingDAOFactory.GetReportingTableString(typeof(U));
                dao = (U)ReportingDAOFactory.GetReportingDAO(typeof(U), m_manager, m_connectionManager, m_dbConfig, tableName);
                Objects.Add(daoType, dao);
            }
            return dao;
        }
    }

    /// <summary>
    /// Created on first use, so callers never see a null dictionary.
    /// </summary>
    private Dictionary<Guid, DynamicAssetDAO> dynamicAssetDAOs
    {
        get
        {
            if (mDynamicAssetDAOs == null)
            {
                mDynamicAssetDAOs = new Dictionary<Guid, DynamicAssetDAO>();
            }
            return mDynamicAssetDAOs;
        }
    }

    private Dictionary<Guid, DynamicFormDAO> dynamicFormDAOs
    {
        get
        {
            if (mDynamicFormDAOs == null)
            {
                mDynamicFormDAOs = new Dictionary<Guid, DynamicFormDAO>();
            }
            return mDynamicFormDAOs;
        }
    }

    /// <summary>
    /// A cached DAO is returned when present. An unknown item type returns null and nothing is
    /// stored, so the next call looks it up again.
    /// </summary>
    internal DynamicAssetDAO GetDynamicAssetDAO(Guid itemTypeGuid)
    {
        if (dynamicAssetDAOs.ContainsKey(itemTypeGuid))
        {
            return dynamicAssetDAOs[itemTypeGuid];
        }
        ItemType itemType = m_manager.GetDocumentType<ItemType>(itemTypeGuid);
        if (itemType != null)
        {
            string tableName = GetDAO<NonTableFunctionsDAO>().GetTableName(null, itemType);
            DynamicAssetDAO assetDAO = new DynamicAssetDAO(itemType, m_manager, m_connectionManager, m_dbConfig, tableName);
            dynamicAssetDAOs.Add(itemTypeGuid, assetDAO);
            return assetDAO;
        }
        return null;
    }

    /// <summary>
    /// Same pattern as the asset lookup, but for form types and their own dictionary.
    /// </summary>
    internal DynamicFormDAO GetDynamicFormDAO(Guid _formTypeGuid)
    {
        if (dynamicFormDAOs.ContainsKey(_formTypeGuid))
        {
            return dynamicFormDAOs[_formTypeGuid];
        }
        FormType formType = m_manager.GetDocumentType<FormType>(_formTypeGuid);
        if (formType != null)
        {
            string tableName = GetDAO<NonTableFunctionsDAO>().GetTableName(null, formType);
            DynamicFormDAO formDAO = new DynamicFormDAO(formType, m_manager, m_connectionManager, m_dbConfig, tableName);
            dynamicFormDAOs.Add(_formTypeGuid, formDAO);
            return formDAO;
        }
        return null;
    }
}
} // end namespace
