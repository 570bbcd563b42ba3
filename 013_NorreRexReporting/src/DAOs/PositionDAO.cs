/*
 * Maps Position objects, GPS fixes with coordinates, dilution-of-precision figures, satellite
 * count, speed, heading and a UTC time, to and from the Position reporting table. The base DAO
 * calls GetTableSql to create the table, Populate to turn a fetched row into a Position, and
 * PersistWithResult to bind the values and hand the INSERT and UPDATE texts to InsertOrUpdate.
 * Measurements are stored as SQL float, which holds a .NET double without loss.
 */
using System.Data;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Objects;
using NorreRex.Reporting.Enums;
using NorreRex.Reporting.Managers;

namespace NorreRex.Reporting.DAOs
{
    /// <summary>
    /// The Position table: GPS fixes of documents (position, start, end, version start and end)
    /// and item positions. Positions carry no row version, so a stored fix is rewritten in place.
    /// </summary>
    internal class PositionDAO : AbstractReportingDAO<Position>
    {
        #region Constants...

        /// <summary>
        /// Only {0}, the identity type, is templated; no column uses the large-string type, so
        /// GetTableSql formats a single argument.
        /// </summary>
        private const string CREATE_TABLE = @"
            CREATE TABLE [Position] (
                [PositionID] {0},
                [Guid] uniqueidentifier NOT NULL,
                [RowVer] bigint NULL,
                [Active] bit,
                [DataSource] nvarchar(64),
                [Elevation] float,
                [Heading] float,
                [HorizontalDilutionOfPrecision] float,
                [Latitude] float,
                [Longitude] float,
                [NumberOfSatellites] int,
                [PseudoRangeRecordData] nvarchar(255),
                [Speed] float,
                [TimeDilutionOfPrecision] float,
                [PositionDilutionOfPrecision] float,
                [UTCDateTime] DateTime,
                [VerticalDilutionOfPrecision] float,
                [DeviceId] nvarchar(255))";

        private const string INSERT = @"
            INSERT INTO [Position] ([Guid], [RowVer], [Active], [DataSource], [Elevation], [Heading], [HorizontalDilutionOfPrecision],
                   [Latitude], [Longitude], [NumberOfSatellites], [Speed], [TimeDilutionOfPrecision], [PositionDilutionOfPrecision],
                   [UTCDateTime], [VerticalDilutionOfPrecision], [DeviceId])
            VALUES (@Guid, @RowVer, @Active, @DataSource, @Elevation, @Heading, @HorizontalDilutionOfPrecision,
                   @Latitude, @Longitude, @NumberOfSatellites, @Speed, @TimeDilutionOfPrecision, @PositionDilutionOfPrecision,
                   @UTCDateTime, @VerticalDilutionOfPrecision, @DeviceId)";

        /// <summary>
        /// Sets every bound column and matches on Guid; its parameter names are identical to those
        /// in INSERT, so one parameter list serves both.
        /// </summary>
        private const string UPDATE = @"
            UPDATE [Position]
            SET [RowVer] = @RowVer,
                [Active] = @Active,
                [DataSource] = @DataSource,
                [Elevation] = @Elevation,
                [Heading] = @Heading,
                [HorizontalDilutionOfPrecision] = @HorizontalDilutionOfPrecision,
                [Latitude] = @Latitude,
                [Longitude] = @Longitude,
                [NumberOfSatellites] = @NumberOfSatellites,
                [Speed] = @Speed,
                [TimeDilutionOfPrecision] = @TimeDilutionOfPrecision,
                [PositionDilutionOfPrecision] = @PositionDilutionOfPrecision,
                [UTCDateTime] = @UTCDateTime,
                [VerticalDilutionOfPrecision] = @VerticalDilutionOfPrecision,
                [DeviceId] = @DeviceId
            WHERE [Guid] = @Guid";

        #endregion

        public PositionDAO(ReportManager _manager, AbstractConnectionManager _connectionManager, DatabaseConfig _dbConfig, string _tableName)
            : base(_manager, _connectionManager, _dbConfig, _tableName) { }

        public override Position GetNewItem()
        {
            return new Position();
        }

        public override Position Populate(DataRow _dr)
        {
            Position pos = GetNewItem();
            // The numeric columns are read with GetDouble and GetInteger to match their float and
            // int SQL types; changing a column's SQL type needs the matching reader here.
            PopulateBase(pos, _dr);
            pos.Elevation = StaticRowHandler.GetDouble(_dr, "Elevation");
            pos.Heading = StaticRowHandler.GetDouble(_dr, "Heading");
            pos.HorizontalDilutionOfPrecision = StaticRowHandler.GetDouble(_dr, "HorizontalDilutionOfPrecision");
            pos.Latitude = StaticRowHandler.GetDouble(_dr, "Latitude");
            pos.Longitude = StaticRowHandler.GetDouble(_dr, "Longitude");
            pos.NumberOfSatellites = StaticRowHandler.GetInteger(_dr, "NumberOfSatellites");
            pos.Speed = StaticRowHandler.GetDouble(_dr, "Speed");
            pos.TimeDilutionOfPrecision = StaticRowHandler.GetDouble(_dr, "TimeDilutionOfPrecision");
            pos.PositionDilutionOfPrecision = StaticRowHandler.GetDouble(_dr, "PositionDilutionOfPrecision");
            // UTCDateTime is the one date column; it is read with GetDate and written through
            // GetQueryDate.
            pos.UTCDateTime = StaticRowHandler.GetDate(_dr, "UTCDateTime");
            pos.VerticalDilutionOfPrecision = StaticRowHandler.GetDouble(_dr, "VerticalDilutionOfPrecision");
            pos.DeviceId = StaticRowHandler.GetString(_dr, "DeviceId");
            return pos;
        }

        public override PersistResult PersistWithResult(IDbTransaction _transaction, Position _entity)
        {
            using (DBParameterList p = new DBParameterList(ParameterManager))
            {
                // Guid is bound as text of at most 50 characters; the standard 36-character form
                // fits, and UPDATE finds the row by it.
                p.Add("@Guid", 50, _entity.Guid.ToString());
                p.Add("@RowVer", DataType.BigInt, (long)_entity.RowVersion);
                p.Add("@Active", DataType.Boolean, _entity.Active);
                // DataSource is stored as the text that ToString gives, capped at 64 characters
                // like its column.
                p.Add("@DataSource", DataType.NVarChar, 64, _entity.DataSource.ToString());
                p.Add("@Elevation", DataType.Double, _entity.Elevation);
                p.Add("@Heading", DataType.Double, _entity.Heading);
                p.Add("@HorizontalDilutionOfPrecision", DataType.Double, _entity.HorizontalDilutionOfPrecision);
                p.Add("@Latitude", DataType.Double, _entity.Latitude);
                p.Add("@Longitude", DataType.Double, _entity.Longitude);
                // The satellite count is the only integer measurement; every other numeric value
                // is bound as Double to its float column.
                p.Add("@NumberOfSatellites", DataType.Integer, _entity.NumberOfSatellites);
                p.Add("@Speed", DataType.Double, _entity.Speed);
                p.Add("@TimeDilutionOfPrecision", DataType.Double, _entity.TimeDilutionOfPrecision);
                p.Add("@PositionDilutionOfPrecision", DataType.Double, _entity.PositionDilutionOfPrecision);
                p.Add("@UTCDateTime", DataType.DateTime, GetQueryDate(_entity.UTCDateTime));
                p.Add("@VerticalDilutionOfPrecision", DataType.Double, _entity.VerticalDilutionOfPrecision);
                // DeviceId is capped at 255 characters, the width of its column.
                p.Add("@DeviceId", DataType.NVarChar, 255, _entity.DeviceId);
                // InsertOrUpdate from the base class receives both statements together with this
                // one parameter list.
                return InsertOrUpdate(_transaction, _entity, INSERT, UPDATE, p);
            }
        }

        protected override string GetTableSql()
        {
            // A single argument fills {0}; adding a {1} to CREATE_TABLE would need a second
            // argument here, or string.Format throws a FormatException.
            return string.Format(CREATE_TABLE, DataLayer.GetIdentityDataType(false, true));
        }
    }
}
