/*
 * Keeps the key/value tags of any object in one ObjectTag table, tied to the owner by
 * ParentObjectGuid and labelled with an object type string. Tags are written by deleting the
 * owner's rows with DeleteByObjectGuid and then persisting each new tag, which always inserts;
 * both calls take the caller's transaction. Unlike the other reporting tables this one has no
 * RowVer or Active column. CreateIndexes adds an index on ParentObjectGuid on top of the base
 * indexes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The ObjectTag table: key/value identifiers of an object (for example a blob pointer's),
    /// replaced whole whenever the object is written.
    /// </summary>
    internal class ObjectTagDAO : AbstractReportingDAO<ObjectTagDAO.ObjectTag>
    {
        /// <summary>
        /// One tag row: a key and value belonging to ParentObjectGuid, an object of type ObjectType.
        /// </summary>
        public class ObjectTag : AbstractObject
        {
            public Guid ParentObjectGuid { get; set; }
            public string ObjectType { get; set; }
            public string TagKey { get; set; }
            public string TagValue { get; set; }

            public ObjectTag()
            {
            }

            /// <summary>
            /// Gives the tag a fresh Guid and copies the key and value, but leaves ParentObjectGuid
            /// at its default Guid.Empty; the caller must set it before persisting, or the tag is
            /// not tied to its owner.
            /// </summary>
            public ObjectTag(KeyValuePair<string, string> _tag, string _objectType)
            {
                Guid = Guid.NewGuid();
                TagKey = _tag.Key;
                TagValue = _tag.Value;
                ObjectType = _objectType;
            }
        }

        #region Constants...

        /// <summary>
        /// There are no RowVer or Active columns, which is why Populate reads every column itself
        /// instead of calling PopulateBase.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [ObjectTag] (
                [ObjectTagID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [ParentObjectGuid] uniqueidentifier,
                [ObjectType] nvarchar(64),
                [TagKey] nvarchar(255),
                [TagValue] {1})";

        private const string CREATE_PARENT_INDEX = @"
            CREATE NONCLUSTERED INDEX IX_ObjectTag_ParentObjectGuid ON [ObjectTag] ([ParentObjectGuid])";

        private const string INSERT = @"
            INSERT INTO [ObjectTag] ([Guid], [ParentObjectGuid], [ObjectType], [TagKey], [TagValue])
            VALUES (@Guid, @ParentObjectGuid, @ObjectType, @TagKey, @TagValue)";

        private const string DELETE_BY_OBJECT_GUID = @"
            DELETE FROM [ObjectTag]
            WHERE [ParentObjectGuid] = @ParentObjectGuid";

        #endregion

        public ObjectTagDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override ObjectTag GetNewItem()
        {
            return new ObjectTag();
        }

        public override ObjectTag Populate(DataRow _dr)
        {
            ObjectTag tag = GetNewItem();
            tag.Guid = StaticRowHandler.GetStringAsGuid(_dr, "Guid");
            tag.ParentObjectGuid = StaticRowHandler.GetStringAsGuid(_dr, "ParentObjectGuid");
            tag.ObjectType = StaticRowHandler.GetString(_dr, "ObjectType");
            tag.TagKey = StaticRowHandler.GetString(_dr, "TagKey");
            tag.TagValue = StaticRowHandler.GetString(_dr, "TagValue");
            return tag;
        }

        /// <summary>
        /// Tags are only ever added (after DeleteByObjectGuid cleared the object's old ones).
        /// </summary>
        public override PersistResult PersistWithResult(IDbTransaction _transaction, ObjectTag _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@ParentObjectGuid", 50, _entity.ParentObjectGuid.ToString());
                p.Add("@ObjectType", DataType.NVarChar, 64, _entity.ObjectType);
                p.Add("@TagKey", DataType.NVarChar, 255, _entity.TagKey);
                // TagValue goes through AddNullableString with no length cap, matching its
                // large-string column; TagKey is capped at 255 characters and ObjectType at 64,
                // like their columns.
                p.AddNullableString("@TagValue", _entity.TagValue);
                ExecuteSQL(_transaction, INSERT, p);
                // Returns the insert flags unconditionally: there is no UPDATE statement, so
                // persisting the same tag twice adds a second row.
                return PersistResult.Success | PersistResult.Insert;
            }
        }

        public void DeleteByObjectGuid(IDbTransaction _transaction, Guid _objectGuid)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                p.Add("@ParentObjectGuid", 50, _objectGuid.ToString());
                // Removes every tag of the object whatever its ObjectType; when the object has
                // none, the DELETE simply affects no rows.
                ExecuteSQL(_transaction, DELETE_BY_OBJECT_GUID, p);
            }
        }

        protected override string GetTableSql()
        {
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true), DataLayer.GetLargeStringDataType());
        }

        public override void CreateIndexes()
        {
            // The base indexes are created first; the extra index on ParentObjectGuid serves
            // DeleteByObjectGuid and any query for one object's tags.
            base.CreateIndexes();
            ExecuteSQL(CREATE_PARENT_INDEX);
        }
    }
}
