/*
 * Wraps a given BiomeTable as a pluggable DAO over BiomeRow, creating the database table at
 * construction when the data layer reports it missing; it supplies empty table SQL and no-op index
 * methods.
 */
using System;
using NorreRex.Exceptions;
using NorreRex.Database;
using NorreRex.Objects;
using NorreRex.Database.Configuration;

namespace NorreRex.LocalStorage.DAOs
{
    public partial class BiomeTableDAO : AbstractPluggableDAO<BiomeRow>
    {
        public BiomeTableDAO(AbstractDataLayer _dataLayer, BiomeTable _biomeTable)
            : base(null, null, "BiomeTable", true)
        {
            // Set first, because the existence check below calls TableExists on it.
            DataLayer = _dataLayer;
            lock (this)
            {
                BiomeTable = _biomeTable;
                if (!DataLayer.TableExists())
                    CreateDatabaseTable();
            }
        }
        public BiomeTable BiomeTable { get; set; }
        protected override string GetTableSql() { return String.Empty; }
        public override void DropIndexes() { }
        public override void CreateIndexes() { }
    }
}
