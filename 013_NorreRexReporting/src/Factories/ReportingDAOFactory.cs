/*
 * Maps a reporting DAO type to a new instance built from a manager, connection manager, config and
 * table name, and separately to the reporting table name for that type. Both methods compare the
 * Type by exact equality, so a subclass of a listed DAO is not matched. Both throw
 * TypeLoadException for any unlisted type. The two lists must be kept in step: a DAO added to only
 * one of them can be created but given no table, or the reverse.
 */
using NorreRex.Interfaces;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Reporting.Managers;
using NorreRex.Reporting.DAOs;
using System;

namespace NorreRex.Reporting.Factories
{
    internal class ReportingDAOFactory
    {
        /// <summary>
        /// Each call builds a new DAO. The table name is passed through as given and never checked
        /// against GetReportingTableString, so the caller decides whether the two agree.
        /// </summary>
        public static IPluggableDAO GetReportingDAO(Type _type, ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, String _tableName)
        {
            if (_type == typeof(AllAssetDAO))
                return new AllAssetDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(AllInspectionDAO))
                return new AllInspectionDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(AllFormDAO))
                return new AllFormDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(ListTypeDAO))
                return new ListTypeDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(LookUpDAO))
                return new LookUpDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(MediaDAO))
                return new MediaDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(PartyDAO))
                return new PartyDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(PersonDAO))
                return new PersonDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(PositionDAO))
                return new PositionDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(ReportingListValueDAO))
                return new ReportingListValueDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(SettingDAO))
                return new SettingDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(SettingTypeDAO))
                return new SettingTypeDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(NonTableFunctionsDAO))
                return new NonTableFunctionsDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(ItemTypeDAO))
                return new ItemTypeDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(InspectionTypeDAO))
                return new InspectionTypeDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(FormTypeDAO))
                return new FormTypeDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(QuestionTypeDAO))
                return new QuestionTypeDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(QuestionDAO))
                return new QuestionDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(AnswerDAO))
                return new AnswerDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(ObjectTagDAO))
                return new ObjectTagDAO(_manager, _connectionManager, _dbConfig, _tableName);
            if (_type == typeof(DocumentTypeGroupDAO))
                return new DocumentTypeGroupDAO(_manager, _connectionManager, _dbConfig, _tableName);
            // A null _type matches no branch and fails here in ToString with a
            // NullReferenceException rather than a TypeLoadException.
            throw new TypeLoadException(String.Format("Reporting DAO Factory does not contain {0}", _type.ToString()));
        }

        /// <summary>
        /// Several DAO types return the same name, so one table can be served by more than one DAO.
        /// </summary>
        public static string GetReportingTableString(Type _type)
        {
            // Asset, inspection and form DAOs all return Document, so those three share one table.
            if (_type == typeof(AllAssetDAO))
                return "Document";
            if (_type == typeof(AllInspectionDAO))
                return "Document";
            if (_type == typeof(AllFormDAO))
                return "Document";
            if (_type == typeof(ListTypeDAO))
                return "ListTypes";
            if (_type == typeof(LookUpDAO))
                return "LookUp";
            if (_type == typeof(MediaDAO))
                return "Media";
            if (_type == typeof(PartyDAO))
                return "Party";
            if (_type == typeof(PersonDAO))
                return "Person";
            if (_type == typeof(PositionDAO))
                return "Position";
            if (_type == typeof(ReportingListValueDAO))
                return "ListValues";
            if (_type == typeof(SettingDAO))
                return "Setting";
            if (_type == typeof(SettingTypeDAO))
                return "SettingType";
            if (_type == typeof(NonTableFunctionsDAO))
                return "NonTableFunctions";
            // Item, inspection and form type DAOs likewise share DocumentType.
            if (_type == typeof(ItemTypeDAO))
                return "DocumentType";
            if (_type == typeof(InspectionTypeDAO))
                return "DocumentType";
            if (_type == typeof(FormTypeDAO))
                return "DocumentType";
            if (_type == typeof(QuestionTypeDAO))
                return "QuestionType";
            if (_type == typeof(QuestionDAO))
                return "Question";
            if (_type == typeof(AnswerDAO))
                return "Answer";
            if (_type == typeof(ObjectTagDAO))
                return "ObjectTag";
            if (_type == typeof(DocumentTypeGroupDAO))
                return "DocumentTypeGroup";
            // Unlisted and null types fail here in the same way as in GetReportingDAO.
            throw new TypeLoadException(String.Format("Reporting DAO Factory does not contain {0}", _type.ToString()));
        }
    }
}
