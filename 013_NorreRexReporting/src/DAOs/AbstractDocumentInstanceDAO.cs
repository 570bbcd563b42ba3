/*
 * Saves and loads report documents in a single SQL table named Document, and creates that table,
 * its indexes, its statistics and a reporting view. PersistWithResult is the main path. It looks
 * up the stored row's id and row version, builds one parameter list from the entity, and copies up
 * to four answered, non-blob questions into flat Question/Answer columns. It then saves the linked
 * positions, inserts or updates the document row, and rebuilds the document's question, answer and
 * media rows in the same transaction. Persist and Get lock on the DAO instance, so calls on one
 * instance run one at a time. Subclasses supply SingleObjectName, which picks the kind of document
 * type to resolve and fills InternalTypeName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;
using NorreRex.Reporting.Objects;
using NorreRex.Enums;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// Generic base for the DAOs of each document kind. T must derive from AbstractDocument, which
    /// supplies the Guid, Questions, positions and audit fields read during persistence.
    /// </summary>
    internal abstract class AbstractDocumentInstanceDAO<T> : AbstractReportingDAO<T>
        where T : AbstractDocument
    {
        /// <summary>
        /// Table DDL with two format slots filled by GetTableSql: {0} is the identity type for
        /// DocumentID, and {1} is the large string type for the eight Question/Answer columns.
        /// Because it goes through string.Format, any literal brace added here would have to be
        /// doubled.
        /// </summary>
        private readonly string CREATE_TABLE = @"
            CREATE TABLE [Document] (
	            [Guid] uniqueidentifier  NOT NULL,
                [DocumentID] {0},
                [RowVer] bigint NULL,
                [Active] bit,
	            [LastModifiedBySystemUserGuid] uniqueidentifier,
                [Status] nvarchar(255),
                [ParentGuid] uniqueidentifier,
                [LastModifiedDateTime] DateTime,
                [TypeName] nvarchar(255),
                [VersionStartTime] datetime,
                [VersionEndTime] datetime,
                [VersionStartPositionGuid] uniqueidentifier,
                [VersionEndPositionGuid] uniqueidentifier,
                [DocumentTypeGuid] uniqueidentifier,
                [Question1] {1},
                [Answer1] {1},
                [Question2] {1},
                [Answer2] {1},
                [Question3] {1},
                [Answer3] {1},
                [Question4] {1},
                [Answer4] {1},
                [PositionGuid] uniqueidentifier,
                [CreatedBySystemUserGuid] uniqueidentifier,
                [CreatedDateTime] DateTime,
                [PrimaryImageGuid] uniqueidentifier,
                [StartDateTime] DateTime,
                [StartPositionGuid] uniqueidentifier,
                [CreatedByDeviceId] nvarchar(255) NULL,
                [LastModifiedByDeviceId] nvarchar(255) NULL,
                [EndDateTime] DateTime NULL,
                [EndPositionGuid] uniqueidentifier,
                [VersionNumber] int,
                [InternalTypeName] varchar(32)
                )";
        /// <summary>
        /// Non-unique index on the identity column, which GET and UPDATE use to find rows.
        /// </summary>
        private const string CREATE_ID_INDEX =
@"
            CREATE NONCLUSTERED INDEX Document_ID_Unique_Index ON [Document] ([DocumentID])";
        /// <summary>
        /// Unique index on Guid, so two document rows can never share a Guid.
        /// </summary>
        private const string CREATE_GUID_INDEX =
@"
            CREATE UNIQUE INDEX Document_GUID_Unique_Index ON [Document] ([Guid])";
        private const string CREATE_ACTIVE_PARENTGUID_INDEX =
@"
            CREATE INDEX IX_Document_Active_ParentGuid ON [Document] ([Active], [ParentGuid])";
        private const string CREATE_TYPE_NAME_INDEX =
@"
            CREATE INDEX Document_Type_Name_Index ON [Document] ([TypeName])";
        private const string CREATE_TYPE_GUID_INDEX =
@"
            CREATE INDEX [Document_DocumentTypeGuid_Index] ON [dbo].[Document]
            (
	            [DocumentTypeGuid] ASC
            )WITH (SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF) ON [PRIMARY]";
        /// <summary>
        /// Kind name given by the subclass. Persist matches it against "Asset" and "Inspection" to
        /// choose the document type lookup, and stores it in InternalTypeName, so it must fit in 32
        /// characters.
        /// </summary>
        protected abstract string SingleObjectName { get; }
        /// <summary>
        /// Covering index for lookups that filter on Guid, Active, ParentGuid and document type and
        /// read CreatedDateTime.
        /// </summary>
        private const string CREATE_IX_GUID_ACTIVE_PARENTGUID_DOCUMENTTYPEGUID_CREATEDDATETIME_INDEX =
@"               
            CREATE NONCLUSTERED INDEX IX_Guid_Active_ParentGuid_DocumentTypeGuid_CreatedDateTime ON [Document]
            (
            [Guid] ASC,
            [Active] ASC,
            [ParentGuid] ASC,
            [DocumentTypeGuid] ASC,
            [CreatedDateTime] ASC
            )
            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON,
            ALLOW_PAGE_LOCKS = ON)";
        private const string CREATE_IX_TYPENAME_DOCUMENTTYPEGUID_ACTIVE_PARENTGUID_GUID_INDEX =
@"
            CREATE NONCLUSTERED INDEX IX_TypeName_DocumentTypeGuid_Active_ParentGuid_Guid ON [Document]
            (
            [TypeName] ASC, 
            [DocumentTypeGuid] ASC, 
            [Active] ASC, 
            [ParentGuid] ASC, 
            [Guid] ASC
            )
            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, IGNORE_DUP_KEY = OFF) ON [PRIMARY]";
        /// <summary>
        /// Second unique index on Guid under another name. The CREATE UNIQUE statement fails if
        /// duplicate Guids already exist.
        /// </summary>
        private const string CREATE_IX_GUID_UNIQUE_INDEX =
@"
            CREATE UNIQUE NONCLUSTERED INDEX IX_GUID_Unique_Index ON [Document]
            (
            [Guid] ASC
            )
            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, IGNORE_DUP_KEY = OFF) ON [PRIMARY]";
        /// <summary>
        /// Unique index on DocumentID, which makes each identity value map to at most one row.
        /// </summary>
        private const string CREATE_IX_DOCUMENTID_UNIQUE_INDEX =
@"
            CREATE UNIQUE NONCLUSTERED INDEX IX_DocumentID_Unique_Index ON [Document]
            (
            [DocumentID] ASC
            )
            WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON, IGNORE_DUP_KEY = OFF) ON [PRIMARY]";
        /// <summary>
        /// Multi-column statistics on DocumentTypeGuid and Guid, giving the optimizer their
        /// combined distribution.
        /// </summary>
        private const string CREATE_TYPE_GUID_STATS =
@"
            CREATE STATISTICS [Document_DocumentTypeGuid_Stats] ON [dbo].[Document]([DocumentTypeGuid], [Guid])";
        private const string BASE_SELECT = @"
            SELECT [Guid], [Active], [ParentGuid], [LastModifiedBySystemUserGuid], [Status], [LastModifiedDateTime],
                   [TypeName], [VersionStartTime], [VersionEndTime], [VersionStartPositionGuid], [VersionEndPositionGuid], 
                   [Question1], [Answer1], [Question2], [Answer2],
                   [Question3], [Answer3], [Question4], [Answer4], [PositionGuid],
                   [CreatedBySystemUserGuid], [CreatedDateTime], [PrimaryImageGuid], [StartDateTime], [StartPositionGuid],
                   [CreatedByDeviceId], [LastModifiedByDeviceId], [EndDateTime], [EndPositionGuid], [VersionNumber], [InternalTypeName]
            FROM [Document]";
        /// <summary>
        /// Single-row read by identity. GetItem maps the selected columns to T.
        /// </summary>
        private const string GET = @"
            SELECT *
            FROM (
            SELECT [Guid], [Active], [ParentGuid], [LastModifiedBySystemUserGuid], [Status], [LastModifiedDateTime],
                   [TypeName], [VersionStartTime], [VersionEndTime], [VersionStartPositionGuid], [VersionEndPositionGuid], 
                   [Question1], [Answer1], [Question2], [Answer2],
                   [Question3], [Answer3], [Question4], [Answer4], [PositionGuid],
                   [CreatedBySystemUserGuid], [CreatedDateTime], [PrimaryImageGuid], [StartDateTime], [StartPositionGuid],
                   [CreatedByDeviceId], [LastModifiedByDeviceId], [EndDateTime], [EndPositionGuid], [VersionNumber], [InternalTypeName]
            FROM [Document]) base 
            WHERE [DocumentID] = @DocumentID";
        /// <summary>
        /// DocumentID is not listed because the identity column supplies it. DocumentTypeGuid is
        /// listed here and in UPDATE, although the select lists do not read it back.
        /// </summary>
        private const string INSERT = @"
            INSERT INTO Document([Guid], [Active], [RowVer], [ParentGuid], [LastModifiedBySystemUserGuid], [Status], [LastModifiedDateTime],
                   [TypeName],[DocumentTypeGuid], [VersionStartTime], [VersionEndTime], [VersionStartPositionGuid], [VersionEndPositionGuid], 
                   [Question1], [Answer1], [Question2], [Answer2],
                   [Question3], [Answer3], [Question4], [Answer4], [PositionGuid],
                   [CreatedBySystemUserGuid], [CreatedDateTime], [PrimaryImageGuid], [StartDateTime], [StartPositionGuid],
                   [CreatedByDeviceId], [LastModifiedByDeviceId], [EndDateTime], [EndPositionGuid], [VersionNumber], [InternalTypeName])
            VALUES (@Guid, @Active, @RowVer, @ParentGuid, @LastModifiedBySystemUserGuid, @Status, @LastModifiedDateTime,
                    @TypeName, @DocumentTypeGuid, @VersionStartTime, @VersionEndTime, @VersionStartPositionGuid, @VersionEndPositionGuid,
                    @Question1, @Answer1, @Question2, @Answer2,
                    @Question3, @Answer3, @Question4, @Answer4, @PositionGuid,
                    @CreatedBySystemUserGuid, @CreatedDateTime, @PrimaryImageGuid, @StartDateTime, @StartPositionGuid,
                    @CreatedByDeviceId, @LastModifiedByDeviceId, @EndDateTime, @EndPositionGuid, @VersionNumber, @InternalTypeName)";
        private const string UPDATE = @"
            UPDATE [Document]
            SET [Active] = @Active, 
                [ParentGuid] = @ParentGuid,
                [RowVer] = @RowVer,
                [LastModifiedBySystemUserGuid] = @LastModifiedBySystemUserGuid, 
                [Status] = @Status,
                [LastModifiedDateTime] = @LastModifiedDateTime,
                [TypeName] = @TypeName, 
                [DocumentTypeGuid] = @DocumentTypeGuid,
                [VersionStartTime] = @VersionStartTime,
                [VersionEndTime] = @VersionEndTime,
                [VersionStartPositionGuid] = @VersionStartPositionGuid,
                [VersionEndPositionGuid] = @VersionEndPositionGuid,
                [Question1] = @Question1, 
                [Answer1] = @Answer1, 
                [Question2] = @Question2, 
                [Answer2] = @Answer2,
                [Question3] = @Question3, 
                [Answer3] = @Answer3, 
                [Question4] = @Question4, 
                [Answer4] = @Answer4, 
                [PositionGuid] = @PositionGuid,
                [CreatedBySystemUserGuid] = @CreatedBySystemUserGuid, 
                [CreatedDateTime] = @CreatedDateTime, 
                [PrimaryImageGuid] = @PrimaryImageGuid,
                [StartDateTime] = @StartDateTime,
                [StartPositionGuid] = @StartPositionGuid,
                [CreatedByDeviceId] = @CreatedByDeviceId,
                [LastModifiedByDeviceId] = @LastModifiedByDeviceId,
                [EndDateTime] = @EndDateTime,
                [EndPositionGuid] = @EndPositionGuid,
                [VersionNumber] = @VersionNumber
            WHERE [DocumentID] = @DocumentID";
        /// <summary>
        /// Reporting view that flattens each document with its creator, its last modifier and two
        /// of its positions. The two Person joins are inner joins, so a document whose creator or
        /// last-modifier Guid has no Person row is left out of the view. The Position joins are
        /// outer joins, so missing positions just give null columns.
        /// </summary>
        private const string CREATE_VIEW = @"
            CREATE VIEW [All Document View] AS
            SELECT  [Document].[Guid],
                    [Document].[LastModifiedDateTime], 
                    [Document].[ParentGuid],
			        [Document].[TypeName], 
                    [Document].[Status],
			        [Document].[Question1], 
			        [Document].[Answer1], 
			        [Document].[Question2], 
                    [Document].[Answer2], 
			        [Document].[Question3], 
			        [Document].[Answer3], 
			        [Document].[Question4], 
			        [Document].[Answer4], 
			        [Document].[CreatedDateTime], 
                    [Document].[PrimaryImageGuid],
                    [Document].[StartDateTime],
                    [Document].[EndDateTime],
                    [Document].[InternalTypeName],
                    [Person].[FamilyName] AS [Created FamilyName], 
			        [Person].[GivenName] AS [Created GivenName], 
			        [Person].[Email] AS [Created Email], 
			        [Person].[Active] AS [Created Active], 
			        [Person].[JobTitle] AS [Created JobTitle], 
			        [Person].[MiddleName] AS [Created MiddleName], 
			        [Person].[NamePrefix] AS [Created NamePrefix], 
			        [Person].[NameSuffix] AS [Created NameSuffix], 
			        [Person].[Note] AS [Created Note], 
			        [Document].[Active], 
			        [LastModified].[FamilyName] AS [LastModified FamilyName], 
			        [LastModified].[GivenName] AS [LastModified GivenName], 
			        [LastModified].[Email] AS [LastModified Email], 
			        [LastModified].[Active] AS [LastModified Active], 
			        [LastModified].[JobTitle] AS [LastModified JobTitle], 
			        [LastModified].[MiddleName] AS [LastModified MiddleName], 
			        [LastModified].[NamePrefix] AS [LastModified NamePrefix], 
			        [LastModified].[NameSuffix] AS [LastModified NameSuffix], 
			        [LastModified].[Note] AS [LastModified Note], 
			        [P1].[DataSource] AS [Position DataSource], 
			        [P1].[Elevation] AS [Position Elevation], 
			        [P1].[Heading] AS [Position Heading], 
			        [P1].[HorizontalDilutionOfPrecision] AS [Position HorizontalDilutionOfPrecision], 
			        [P1].[Latitude] AS [Position Latitude], 
			        [P1].[Longitude] AS [Position Longitude], 
			        [P1].[NumberOfSatellites] AS [Position NumberOfSatellites], 
			        [P1].[PseudoRangeRecordData] AS [Position PseudoRangeRecordData], 
			        [P1].[Speed] AS [Position Speed], 
			        [P1].[TimeDilutionOfPrecision] AS [Position TimeDilutionOfPrecision], 
			        [P1].[PositionDilutionOfPrecision] AS [Position PositionDilutionOfPrecision], 
			        [P1].[UTCDateTime] AS [Position UTCDateTime], 
			        [P1].[VerticalDilutionOfPrecision] AS [Position VerticalDilutionOfPrecision],
                    [P2].[DataSource] AS [StartPosition DataSource], 
			        [P2].[Elevation] AS [StartPosition Elevation], 
			        [P2].[Heading] AS [StartPosition Heading], 
			        [P2].[HorizontalDilutionOfPrecision] AS [StartPosition HorizontalDilutionOfPrecision], 
			        [P2].[Latitude] AS [StartPosition Latitude], 
			        [P2].[Longitude] AS [StartPosition Longitude], 
			        [P2].[NumberOfSatellites] AS [StartPosition NumberOfSatellites], 
			        [P2].[PseudoRangeRecordData] AS [StartPosition PseudoRangeRecordData], 
			        [P2].[Speed] AS [StartPosition Speed], 
			        [P2].[TimeDilutionOfPrecision] AS [StartPosition TimeDilutionOfPrecision], 
			        [P2].[PositionDilutionOfPrecision] AS [StartPosition PositionDilutionOfPrecision], 
			        [P2].[UTCDateTime] AS [StartPosition UTCDateTime], 
			        [P2].[VerticalDilutionOfPrecision] AS [StartPosition VerticalDilutionOfPrecision]
            FROM    [Document] 
            INNER JOIN [Person] ON [Document].[CreatedBySystemUserGuid] = [Person].[Guid]
            INNER JOIN [Person] AS LastModified ON [Document].[LastModifiedBySystemUserGuid] = [LastModified].[Guid] 
            LEFT OUTER JOIN [Position] [P1] ON [Document].[PositionGuid] = [P1].[Guid]
            LEFT OUTER JOIN [Position] [P2] ON [Document].[StartPositionGuid] = [P2].[Guid]";

        /// <summary>
        /// Passes everything to the base DAO. _tableName becomes TableName, which also forms the id
        /// parameter name in Persist and Get.
        /// </summary>
        public AbstractDocumentInstanceDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName)
        {
        }

        /// <summary>
        /// Writes the document and all its child rows inside the caller's transaction and returns
        /// PersistResult flags. A new row gives Success, Insert and ObjectChanged. An existing row
        /// whose stored RowVer is lower than the entity's gives Success, Update and ObjectChanged.
        /// Otherwise the result is plain Success, plus whatever flags the question and answer DAOs
        /// OR in. Any exception is logged with the entity Guid and rethrown, so the caller decides
        /// whether to roll back.
        /// </summary>
        public override PersistResult PersistWithResult(IDbTransaction _transaction, T _entity)
        {
            // Default result. It stays like this for an existing row whose stored version is not
            // older than the entity's.
            PersistResult result = PersistResult.Success;

            // Created before the try so the finally block can always dispose it.
            DBParameterList p = new DBParameterList(ParameterManager);
            try
            {
                // Lock on this DAO instance, so concurrent persists or gets through the same
                // instance run one after another. The finally block releases it.
                Monitor.Enter(this);
                int Id;
                ulong RowVer;
                // Id comes back as 0 when no row has this Guid. That case selects INSERT below,
                // while a non-zero Id selects UPDATE. RowVer is the stored version and is compared
                // with the entity's further down.
                GetIdAndRowVer(_transaction, _entity.Guid, out Id, out RowVer);

                p.Add("@Guid", DataType.Guid, _entity.Guid.ToString());
                p.Add("@Active", DataType.Boolean, _entity.Active);
                p.Add("@RowVer", DataType.BigInt, _entity.RowVersion);
                p.Add("@ParentGuid", DataType.Guid, _entity.ParentObjectGuid.GetGuidOrNull());
                p.Add("@LastModifiedBySystemUserGuid", DataType.Guid, _entity.LastModifiedBySystemUserGuid);
                p.Add("@Status", DataType.NVarChar, 255, _entity.Status);
                // Audit dates go through GetQueryDate, while VersionStartTime and VersionEndTime
                // are passed unchanged.
                p.Add("@LastModifiedDateTime", DataType.DateTime, GetQueryDate(_entity.LastModifiedDateTime));
                p.Add("@TypeName", DataType.NVarChar, 255, _entity.TypeName);
                p.Add("@CreatedBySystemUserGuid", DataType.Guid, _entity.CreatedBySystemUserGuid);
                p.Add("@CreatedDateTime", DataType.DateTime, GetQueryDate(_entity.CreatedDateTime));
                p.Add("@VersionStartTime", DataType.DateTime, _entity.VersionStartTime);
                p.Add("@VersionEndTime", DataType.DateTime, _entity.VersionEndTime);
                // The nullable helper lets a document without a type store NULL instead of an
                // empty Guid.
                p.AddNullableGuid("@DocumentTypeGuid", _entity.TypeGuid);
                p.Add("@StartDateTime", DataType.DateTime, GetQueryDate(_entity.StartDateTime));

                p.Add("@CreatedByDeviceId", DataType.NVarChar, 255, _entity.CreatedByDeviceId);
                p.Add("@LastModifiedByDeviceId", DataType.NVarChar, 255, _entity.LastModifiedByDeviceId);
                p.Add("@EndDateTime", DataType.DateTimeNullable, _entity.EndDateTime);
                p.Add("@VersionNumber", DataType.Integer, _entity.VersionNumber);
                // The kind name, not TypeName, fills this column. Its length of 32 matches the
                // varchar(32) column.
                p.Add("@InternalTypeName", DataType.NVarChar, 32, this.SingleObjectName);

                // One enumerator is shared by all four getNextQuestion calls. Each call resumes
                // where the last one stopped, so no question fills two slots.
                var questions = _entity.Questions.GetIList().GetEnumerator();

                IDocumentType dt = null;
                // Resolves the document's type definition from the manager. "Asset" is looked up
                // as ItemType, "Inspection" as InspectionType, and any other kind as FormType. dt
                // can be null, and then all four slots below get empty strings.
                switch (this.SingleObjectName)
                {
                    case "Asset":
                        dt = m_manager.GetDocumentType<ItemType>(_entity.TypeGuid);
                        break;
                    case "Inspection":
                        dt = m_manager.GetDocumentType<InspectionType>(_entity.TypeGuid);
                        break;
                    default:
                        dt = m_manager.GetDocumentType<FormType>(_entity.TypeGuid);
                        break;
                }

                // Each slot takes the next answered, non-blob question. For example, with
                // questions A (text), B (unanswered), C (image), D, E and F (text), the slots get
                // A, D, E and F. When the enumerator runs out, or the question type is not found,
                // the slot is filled with empty strings.
                QuestionType qt = getNextQuestion(dt, questions);
                if (qt != null)
                {
                    p.Add("@Question1", DataType.NVarChar, 255, qt.Name);
                    // questions.Current is still the question whose type getNextQuestion just
                    // returned. getNextAnswer returns null if formatting the answers throws, which
                    // leaves the column NULL.
                    p.Add("@Answer1", DataType.NVarChar, 255,
                        getNextAnswer(qt, questions.Current));
                }
                else
                {
                    // Empty strings, not NULL, mark an unused slot.
                    p.Add("@Question1", DataType.NVarChar, 255, "");
                    p.Add("@Answer1", DataType.NVarChar, 255, "");
                }

                qt = getNextQuestion(dt, questions);
                if (qt != null)
                {
                    p.Add("@Question2", DataType.NVarChar, 255, qt.Name);
                    p.Add("@Answer2", DataType.NVarChar, 255,
                        getNextAnswer(qt, questions.Current));
                }
                else
                {
                    p.Add("@Question2", DataType.NVarChar, 255, "");
                    p.Add("@Answer2", DataType.NVarChar, 255, "");
                }

                qt = getNextQuestion(dt, questions);
                if (qt != null)
                {
                    p.Add("@Question3", DataType.NVarChar, 255, qt.Name);
                    p.Add("@Answer3", DataType.NVarChar, 255,
                        getNextAnswer(qt, questions.Current));
                }
                else
                {
                    p.Add("@Question3", DataType.NVarChar, 255, "");
                    p.Add("@Answer3", DataType.NVarChar, 255, "");
                }

                qt = getNextQuestion(dt, questions);
                if (qt != null)
                {
                    p.Add("@Question4", DataType.NVarChar, 255, qt.Name);
                    p.Add("@Answer4", DataType.NVarChar, 255,
                        getNextAnswer(qt, questions.Current));
                }
                else
                {
                    p.Add("@Question4", DataType.NVarChar, 255, "");
                    p.Add("@Answer4", DataType.NVarChar, 255, "");
                }

                // The descriptors are worked out from the document type and the entity. Only the
                // image Guid is used here, as the primary image column.
                ObjectDescriptors dtObjectDescriptors = ObjectDescriptorsHelper.GetObjectDescriptors((AbstractDocumentType)dt, _entity);
                p.AddNullableGuid("@PrimaryImageGuid", dtObjectDescriptors.ImageGuid);

                PositionDAO positionDAO = m_manager.DAOCache.GetDAO<PositionDAO>();
                // Only a SpatialObject of type Position is saved and linked. Any other spatial
                // object leaves PositionGuid NULL.
                if (_entity.SpatialObject is Position)
                {
                    Position pos = _entity.SpatialObject as Position;
                    // Each position is saved in the same transaction before the document row, so
                    // the Guids written into the document refer to rows persisted in this call.
                    positionDAO.Persist(_transaction, pos);
                    p.Add("@PositionGuid", DataType.Guid, pos.Guid.GetGuidOrNull());
                }
                else
                    p.Add("@PositionGuid", DataType.Guid, null);

                if (_entity.StartPosition != null)
                {
                    positionDAO.Persist(_transaction, _entity.StartPosition);
                    p.Add("@StartPositionGuid", DataType.Guid, _entity.StartPosition.Guid.GetGuidOrNull());
                }
                else
                    p.Add("@StartPositionGuid", DataType.Guid, null);

                if (_entity.EndPosition != null)
                {
                    positionDAO.Persist(_transaction, _entity.EndPosition);
                    p.Add("@EndPositionGuid", DataType.Guid, _entity.EndPosition.Guid.GetGuidOrNull());
                }
                else
                    p.Add("@EndPositionGuid", DataType.Guid, null);

                if (_entity.VersionStartPosition != null)
                {
                    positionDAO.Persist(_transaction, _entity.VersionStartPosition);
                    // The version positions pass their Guid directly. The positions above pass it
                    // through GetGuidOrNull.
                    p.Add("@VersionStartPositionGuid", DataType.Guid, _entity.VersionStartPosition.Guid);
                }
                else
                    p.Add("@VersionStartPositionGuid", DataType.Guid, null);

                if (_entity.VersionEndPosition != null)
                {
                    positionDAO.Persist(_transaction, _entity.VersionEndPosition);
                    p.Add("@VersionEndPositionGuid", DataType.Guid, _entity.VersionEndPosition.Guid);
                }
                else
                    p.Add("@VersionEndPositionGuid", DataType.Guid, null);


                // Id 0 means GetIdAndRowVer found no row with this Guid.
                if (Id == 0)
                {
                    DataLayer.ExecuteSQL(_transaction, INSERT, p);
                    result = PersistResult.Success;
                    result |= PersistResult.Insert | PersistResult.ObjectChanged;
                }
                else
                {
                    // UPDATE's WHERE clause uses @DocumentID, so this name matches it only when
                    // TableName is "Document".
                    p.Add("@" + TableName + "ID", DataType.Integer, Id);

                    // When m_processUpdates is false, the existing row is left as it is, but the
                    // version comparison below still reports whether the entity is newer.
                    if (m_processUpdates)
                    {
                        DataLayer.ExecuteSQL(_transaction, UPDATE, p);
                    }

                    // A stored RowVer lower than the entity's RowVersion counts as a change. Equal
                    // or higher stored versions leave the result as plain Success.
                    if (RowVer < _entity.RowVersion)
                    {
                        result = PersistResult.Success;
                        result |= PersistResult.Update | PersistResult.ObjectChanged;
                    }

                }

                QuestionDAO questionDAO = m_manager.DAOCache.GetDAO<QuestionDAO>();
                AnswerDAO answerDAO = m_manager.DAOCache.GetDAO<AnswerDAO>();
                MediaDAO mediaDAO = m_manager.DAOCache.GetDAO<MediaDAO>();

                // Child rows are replaced, not merged. All stored questions and answers for this
                // document are deleted first, then every current one is written again, so removed
                // questions do not linger.
                questionDAO.DeleteByDocument(_transaction, _entity.Guid);
                answerDAO.DeleteByDocument(_transaction, _entity.Guid);

                // Each question is written whatever the state of its type, and its flags are OR-ed
                // into the result.
                foreach (Question question in QuestionHelper.GetAllQuestions(_entity).Values)
                {
                    question.ParentDocumentGuid = _entity.Guid;
                    result |= questionDAO.PersistWithResult(_transaction, question);

                    // Answers are written only when the question's type is found on the document
                    // type and is active. Answers to unknown or inactive types are dropped,
                    // because their earlier rows were already deleted above. This cast assumes dt
                    // is not null.
                    QuestionType questionType = QuestionHelper.FindQuestionType((IQuestionTypeContainer)dt, question.QuestionTypeGuid);
                    if (questionType != null && questionType.Active)
                    {
                        foreach (Answer answer in question.Answers.Values)
                        {
                            answer.QuestionGuid = question.Guid;
                            answer.ParentDocumentGuid = _entity.Guid;
                            // The answer is stamped with its question, document and question type
                            // before it is saved, so its foreign keys match the rows written in
                            // this pass.
                            answer.QuestionTypeGuid = question.QuestionTypeGuid;

                            // Active blob answers have their media rows rebuilt. Old media tied to
                            // the answer Guid is deleted, then the server media record is written
                            // again. A file-bucket input method marks the media as video, and any
                            // other input method marks it as image.
                            if (answer.Value is BlobPointer && ((BlobPointer)answer.Value).Active)
                            {
                                mediaDAO.DeleteByParentGuid(_transaction, answer.Guid);

                                mediaDAO.UpdateServerMedia(_transaction, new BlobPointerWithParent()
                                {
                                    BlobPointer = answer.Value as BlobPointer,
                                    ParentGuid = answer.Guid,
                                    MediaType = questionType.BiomeDataType.InputMethod is FileBucketInputMethod ? MediaType.Video : MediaType.Image
                                });
                            }

                            result |= answerDAO.PersistWithResult(_transaction, answer);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The log keeps the table name, the entity Guid and the full exception text. The
                // bare throw then rethrows the original exception with its stack trace.
                TraceFileHelper.Warning(TableName + ".PersistWithResult failed for Guid {0}, \r\n{1}", _entity.Guid, e.ToString());
                throw;
            }
            finally
            {
                // Runs on success and failure. The parameter list is disposed before the lock is
                // released.
                p.Dispose();

                Monitor.Exit(this);
            }
            return result;
        }

        /// <summary>
        /// Moves the shared enumerator forward to the next question that has an answer and is not a
        /// blob answer, and returns that question's type from the document type. It returns null
        /// when the enumerator is used up or _documentType is null, in which case the enumerator is
        /// not moved at all. A found question whose type is missing also gives null, but the
        /// enumerator has still moved past it.
        /// </summary>
        private QuestionType getNextQuestion(IDocumentType _documentType, IEnumerator<Question> questions)
        {
            if (_documentType != null)
            {
                while (questions.MoveNext())
                {
                    Question question = questions.Current;
                    if (QuestionHelper.HasAnswer(question))
                    {
                        if (!QuestionHelper.HasBlobAnswer(question))
                        { 
                            return QuestionHelper.FindQuestionType((IQuestionTypeContainer)_documentType, question.QuestionTypeGuid);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns all of the question's answers into one string according to the type's data type.
        /// Any exception is logged and gives null, so one bad answer does not stop the persist.
        /// </summary>
        private string getNextAnswer(QuestionType questionType, Question question)
        {
            try
            {
                return QuestionAnswerHelper.AnswersToString(question.Answers, questionType.BiomeDataType);
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            return null;
        }

        /// <summary>
        /// Runs without a transaction by passing null.
        /// </summary>
        public override T Get(int _id)
        {
            return Get(null, _id);
        }

        /// <summary>
        /// Loads one document by its identity value under the same instance lock as persist. An id
        /// of 0 returns null without querying, because 0 is the "not found" value from
        /// GetIdAndRowVer. Errors are logged and rethrown.
        /// </summary>
        public override T Get(IDbTransaction _transaction, int _id)
        {
            DBParameterList p = new DBParameterList(ParameterManager);
            try
            {
                Monitor.Enter(this);
                if (_id == 0)
                {
                    return null;
                }

                // Built from TableName, so it must match the @DocumentID name used in GET.
                p.Add("@" + TableName + "ID", DataType.Integer, _id);

                T returnObject = GetItem(_transaction, GET, p);
                return returnObject; 
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
                throw;
            }
            finally
            {
                p.Dispose();

                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Fills the two slots in CREATE_TABLE with DataLayer's identity type and large string
        /// type, which keeps the DDL tied to the configured database.
        /// </summary>
        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }

        /// <summary>
        /// Runs the index and statistics statements one after another outside any transaction. If
        /// one throws, the later ones are not run, and earlier ones stay created, so running this
        /// again on a partly indexed table fails at the first index that already exists.
        /// </summary>
        public override void CreateIndexes()
        {
            DataLayer.ExecuteSQL(CREATE_GUID_INDEX);
            DataLayer.ExecuteSQL(CREATE_ID_INDEX);
            DataLayer.ExecuteSQL(CREATE_IX_GUID_ACTIVE_PARENTGUID_DOCUMENTTYPEGUID_CREATEDDATETIME_INDEX);
            DataLayer.ExecuteSQL(CREATE_IX_TYPENAME_DOCUMENTTYPEGUID_ACTIVE_PARENTGUID_GUID_INDEX);
            DataLayer.ExecuteSQL(CREATE_IX_GUID_UNIQUE_INDEX);
            DataLayer.ExecuteSQL(CREATE_IX_DOCUMENTID_UNIQUE_INDEX);
            DataLayer.ExecuteSQL(CREATE_TYPE_NAME_INDEX);
            DataLayer.ExecuteSQL(CREATE_ACTIVE_PARENTGUID_INDEX);
            DataLayer.ExecuteSQL(CREATE_TYPE_GUID_INDEX);
            DataLayer.ExecuteSQL(CREATE_TYPE_GUID_STATS);
        }

        /// <summary>
        /// Creates the reporting view only when DataLayer reports that no view named "DocumentView"
        /// exists. Any failure while checking or creating is logged as a warning and swallowed. The
        /// outer catch only rethrows errors raised outside that inner block, and the lock is
        /// released in finally.
        /// </summary>
        internal virtual void CreateViews()
        {
            try
            {
                Monitor.Enter(this);

                try
                {
                    if (!DataLayer.ViewExists("DocumentView"))
                    {
                        DataLayer.ExecuteSQL(CREATE_VIEW);
                    }
                }
                catch
                {
                    // Failures here are only logged, so startup continues without the view.
                    TraceFileHelper.Warning("Table does not exist, but view does database may be corrupt.");
                }
                return;
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex.ToString());
                throw;
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
    }
}
