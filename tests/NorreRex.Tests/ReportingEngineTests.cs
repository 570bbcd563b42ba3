/*
 * Drives the enterprise reporting engine against a SQLite file in a temp folder that belongs to
 * each test instance. One test persists an item type, an item, a deletion and a list value with
 * two blobs, then reads the reporting tables back through a separate data layer. The other test
 * checks that SQL Server style index and statistics statements still run on SQLite and keep their
 * meaning. xUnit makes a new class instance for each test, so each test gets its own folder, and
 * Dispose removes that folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NorreRex.Database;
using NorreRex.Database.Configuration;
using NorreRex.Enums;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Reporting.Controllers;
using Xunit;

namespace NorreRex.Tests
{
    public class ReportingEngineTests : IDisposable
    {
        /// <summary>
        /// The "N" format writes the Guid as 32 hex digits without hyphens, which gives each test
        /// instance its own folder and database file.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "reporting-" + Guid.NewGuid().ToString("N"));

        private DatabaseConfig NewConfig()
        {
            // Only the name, the SQLite file path and the layer type are filled in; the remaining
            // connection fields are empty and the last flag is false.
            return new DatabaseConfig("EnterpriseReporting", Path.Combine(m_folder, "report.db"), (int)DataLayerTypes.SQLite, "", "", "", "", false);
        }

        private static DataTable Select(DatabaseConfig _config, string _table, string _sql)
        {
            // Select builds a new data layer for the given table on every call instead of going
            // through the engine, and returns the first table of the result.
            AbstractDataLayer layer = DBFactory.GetDataLayer(DBFactory.GetConnectionManager(DataLayerTypes.SQLite), _config, _table);
            return layer.GetDataSet(_sql).Tables[0];
        }

        [Fact]
        public void EngineBuildsItsTablesAndPersistsTypeItemAndMedia()
        {
            DatabaseConfig config = NewConfig();
            Exception error;
            using (EnterpriseReportingEngine engine = new EnterpriseReportingEngine(config, Guid.NewGuid()))
            {
                ItemType itemType = new ItemType { Name = "Pole", ReportingName = "Poles", RowVersion = 4 };
                QuestionType height = new QuestionType { Name = "Height", BiomeDataType = new BiomeDataType(new NorreRex.Objects.InputMethods.TextInputMethod()) };
                // QuestionTypes is keyed by the question type's Guid, and the Question below is
                // built from that same Guid, which ties the answer "12" to the Height question.
                itemType.QuestionTypes.Add(height.Guid, height);
                engine.Persist(itemType, out error);
                Assert.Null(error);

                Item item = new Item { TypeGuid = itemType.Guid, TypeName = "Pole", RowVersion = 7 };
                Question question = new Question(height.Guid);
                question.Answers.Add(new Answer { Value = "12" });
                item.Questions.Add(question);
                engine.Persist(item, out error);
                Assert.Null(error);

                List<Guid> missing;
                // The out list of missing Guids is not checked; only the true result is asserted.
                Assert.True(engine.IsObjectInReporting(item, false, out missing));
                DataTable document = Select(config, "Document", "SELECT [TypeName], [InternalTypeName], [Question1], [Answer1] FROM [Document]");
                Assert.Equal(1, document.Rows.Count);
                // TypeName keeps the user's type name "Pole", while InternalTypeName records the
                // kind of object, and an Item lands as Asset.
                Assert.Equal("Asset", document.Rows[0]["InternalTypeName"]);
                // Question1 and Answer1 hold the first question slot on the document row, so the
                // question's name appears here rather than its Guid.
                Assert.Equal("Height", document.Rows[0]["Question1"]);
                Assert.Equal("12", Select(config, "Answer", "SELECT [Value] FROM [Answer]").Rows[0]["Value"]);
                Assert.Equal(1, Select(config, "QuestionType", "SELECT [Name] FROM [QuestionType]").Rows.Count);

                // A deleted asset keeps its row, marked inactive.
                engine.Persist(new DeletedObject { Guid = item.Guid, ObjectTypeID = BiomeObjectTypeID.DataCollection, RowVersion = 8 }, out error);
                // The DeletedObject carries only the Guid, the object type ID and a higher
                // RowVersion, and the single Document row is read back with Active false.
                Assert.False(Convert.ToBoolean(Select(config, "Document", "SELECT [Active] FROM [Document]").Rows[0]["Active"]));

                // A list value's active blob is queued, then its bytes land in the Media row.
                ListValue listValue = new ListValue { Value = "Red", RowVersion = 2 };
                // Size 3 matches the three bytes stored into this blob further down.
                BlobPointer pointer = new BlobPointer(MIMETypes.JPG) { FileBlobGuid = Guid.NewGuid(), Size = 3 };
                listValue.BlobPointers.Add(pointer.Guid, pointer);
                // Blobs over MaxReportingMediaRequestSize (100 MB) are logged as skipped, never requested.
                BlobPointer large = new BlobPointer(MIMETypes.JPG) { FileBlobGuid = Guid.NewGuid(), Size = 200L * 1024 * 1024 };
                listValue.BlobPointers.Add(large.Guid, large);
                engine.Persist(listValue, out error);
                List<ReportingMediaRequest> requests = engine.GetMediaRequests();
                // Only the 3-byte pointer produces a request, so its FileBlobGuid becomes the Guid
                // of the queued blob.
                Assert.Single(requests);
                Assert.Equal(pointer.FileBlobGuid, requests[0].DBBlob.Guid);

                // The request is filled the way a blob fetch would fill it, then persisted back.
                // That writes the Media row and empties the queue, and an empty queue makes
                // GetMediaRequests return null rather than an empty list.
                requests[0].DBBlob.BlobData = new byte[] { 1, 2, 3 };
                engine.Persist(requests[0], out error);
                Assert.Null(error);
                Assert.Null(engine.GetMediaRequests());
                DataTable media = Select(config, "Media", "SELECT [Media], [Type] FROM [Media]");
                Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])media.Rows[0]["Media"]);
                Assert.Equal("Blob", media.Rows[0]["Type"]);

                // ItemLastVersion is 7, the item's own RowVersion, even though the later deletion
                // carried 8.
                Assert.Equal(7UL, engine.GetCacheInfo(null).ItemLastVersion);
            }
        }

        [Fact]
        public void SQLiteRunsSQLServerIndexAndStatisticsStatements()
        {
            DatabaseConfig config = NewConfig();
            // This test opens the data layer directly, without an engine, so it creates the folder
            // itself.
            Directory.CreateDirectory(m_folder);
            AbstractDataLayer layer = DBFactory.GetDataLayer(DBFactory.GetConnectionManager(DataLayerTypes.SQLite), config, "T");
            layer.ExecuteSQL("CREATE TABLE [T] ([A] int, [B] int)");
            // The NONCLUSTERED keyword, the [dbo] schema, the WITH options and ON [PRIMARY] are
            // SQL Server syntax; the statement has to succeed on the SQLite layer anyway.
            layer.ExecuteSQL(@"CREATE UNIQUE NONCLUSTERED INDEX IX_T_A ON [dbo].[T] ([A] ASC)
                WITH (PAD_INDEX = OFF, ALLOW_ROW_LOCKS = ON) ON [PRIMARY]");
            layer.ExecuteSQL("CREATE STATISTICS [T_B_Stats] ON [dbo].[T]([B], [A])");

            // The index must appear in sqlite_master under its own name.
            DataTable index = layer.GetDataSet("SELECT [sql] FROM sqlite_master WHERE [name] = 'IX_T_A'").Tables[0];
            Assert.Equal(1, index.Rows.Count);
            layer.ExecuteSQL("INSERT INTO [T] ([A], [B]) VALUES (1, 1)");
            // A second row with A = 1 must be rejected, which shows that UNIQUE survived the
            // translation.
            Assert.ThrowsAny<Exception>(() => layer.ExecuteSQL("INSERT INTO [T] ([A], [B]) VALUES (1, 2)"));
        }

        public void Dispose()
        {
            if (Directory.Exists(m_folder))
            {
                // An IOException is swallowed, so a file that is still held open does not fail the
                // cleanup.
                try { Directory.Delete(m_folder, true); } catch (IOException) { }
            }
        }
    }
}
