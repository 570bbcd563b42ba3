using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using NorreRex.Database;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;

namespace NorreRex.LocalStorage.DAOs
{
	/// <summary>
	/// This DAO is used to create a table that can be used to
	/// query document instances.
	/// </summary>
	public class UserPropertiesQueryDAO : AbstractPluggableDAO<AbstractDocument>
	{
		/// <summary>The maximum number of question columns in the table.</summary>
		public const int MAX_COLUMNS = 250;

		#region SQL
		/// <summary>The get row count scalar.</summary>
		private const string GET_ROW_COUNT = @"
            SELECT COUNT(*)
            FROM ""{0}""
            WHERE DataObjectID = @DataObjectID";

		/// <summary>The create statement.</summary>
		private const string CREATE = @"
            CREATE TABLE [{0}] ( 
                DataObjectID BIGINT NOT NULL PRIMARY KEY{1}
                {2})";

		/// <summary>The alter stat.</summary>
		private const string ALTER_ADD = @"
            ALTER TABLE [{0}] 
            ADD {1}";

		/// <summary>The alter stat.</summary>
		private const string ALTER_REMOVE = @"
            ALTER TABLE [{0}] 
            DROP COLUMN {1}";

		/// <summary>The create column.</summary>
		private const string CREATE_COLUMN = @"
            [{0}] {1} NULL";

		/// <summary>The alter column.</summary>
		private const string ALTER_COLUMN = @"
            [{0}] {1} NULL";

		/// <summary>The insert statement.</summary>
		private const string INSERT = @"
            INSERT INTO ""{0}"" (DataObjectID{2} {1})
            VALUES (@DataObjectID{2} {3})";

		/// <summary>The update statement.</summary>
		private const string UPDATE = @"
            UPDATE ""{0}"" 
            SET {1}
            WHERE DataObjectID = @DataObjectID";

		// see http://stackoverflow.com/a/5404968/8707
		// and http://msdn.microsoft.com/en-us/library/ms175132%28v=sql.90%29.aspx
		/// <summary>The create index guid.</summary>
		private const string CREATE_INDEX_GUID = @"
            CREATE INDEX IX2_{0} ON {0} ([Guid] ASC)";

		/// <summary>The truncate statement.</summary>
		private const string TRUNCATE = @"
             DELETE FROM ""{0}""";

		#endregion

		#region Fields
		/// <summary>The m_doc type.</summary>
		private readonly AbstractDocumentType m_docType;

		/// <summary>The m_persistable columns.</summary>
		private List<DBColumn> m_persistableColumns;

		#endregion

		#region Methods
		/// <summary>Initializes a new instance of the <see cref="UserPropertiesQueryDAO"/> class.</summary>
		/// <param name="_dataLayer">The _data layer.</param>
		/// <param name="docType">The doc type.</param>
		public UserPropertiesQueryDAO(AbstractDataLayer _dataLayer, AbstractDocumentType docType)
			: base((AbstractConnectionManager)null, (NorreRex.Database.Configuration.DatabaseConfig)null, "", true)
		{
			// set flag to allow SqlConnection to be null because we will override 
			// this below by using the data layer that was injected and NOT what 
			// we create internally in the ConnectionManager
			m_docType = docType;


			// The base is given no connection manager or configuration, so every query goes
			// through this data layer.
			DataLayer = _dataLayer;
		}

		/// <summary>Initializes a new instance of the <see cref="UserPropertiesQueryDAO"/> class. 
		/// Initializes a new instance of the <see cref="UserPropertiesQueryDAO"/>.</summary>
		/// <param name="_dataLayer">The _data layer.</param>
		/// <param name="docType">The doc type.</param>
		/// <param name="_transaction">The _transaction.</param>
		public UserPropertiesQueryDAO(AbstractDataLayer _dataLayer, AbstractDocumentType docType, IDbTransaction _transaction)
			: base((AbstractConnectionManager)null, (NorreRex.Database.Configuration.DatabaseConfig)null, "", true)
		{
			// set flag to allow SqlConnection to be null because we will override 
			// this below by using the data layer that was injected and NOT what 
			// we create internally in the ConnectionManager
			m_docType = docType;


			// The transaction argument is not kept. Each method uses the transaction it is passed,
			// or none when that is null.
			DataLayer = _dataLayer;
		}

		/// <summary>The validate table.</summary>
		/// <param name="_transaction">The _transaction.</param>
		public void ValidateTable(IDbTransaction _transaction)
		{
			// An existing table has its columns brought in line with the queryable question types.
			// Otherwise the table is created from scratch.
			if (DataLayer.TableExists(_transaction, TableName))
			{
				AlterTable(_transaction);
			}
			else
			{
				BuildTable(_transaction);
			}
		}

		/// <summary>The get row count.</summary>
		/// <param name="_transaction">The _transaction.</param>
		/// <param name="_dataObjectID">The _data object id.</param>
		/// <returns>The <see cref="int"/>.</returns>
		private int GetRowCount(IDbTransaction _transaction, int _dataObjectID)
		{
			var parms = new DBParameterList(ParameterManager);

			try
			{
				parms.Add("@DataObjectID", DataType.Int, _dataObjectID);

				var sql = string.Format(GET_ROW_COUNT, TableName);

				int count;

				// A null transaction runs the query outside any transaction.
				if (_transaction != null)
				{
					count = Convert.ToInt32(DataLayer.GetScalarValue(_transaction, sql, parms));
				}
				else
				{
					count = Convert.ToInt32(DataLayer.GetScalarValue(sql, parms));
				}

				return count;
			}
			catch (Exception e)
			{
				TraceFileHelper.Exception(e);
				throw;
			}
			finally
			{
				parms.Dispose();
			}
		}

		/// <summary>The create indexes.</summary>
		public override void CreateIndexes()
		{
			return;
		}

		/// <summary>Rows are written by Persist(transaction, document, dataObjectID) and read by
		/// the query runners; documents are not loaded from this table.</summary>
		public override AbstractDocument Populate(DataRow _dr) { throw new NotSupportedException(); }
		public override int Persist(IDbTransaction _transaction, AbstractDocument _entity) { throw new NotSupportedException(); }
		public override AbstractDocument Get(int _id) { throw new NotSupportedException(); }
		public override AbstractDocument Get(IDbTransaction _transaction, int _id) { throw new NotSupportedException(); }
		public override AbstractDocument GetNewItem() { throw new NotSupportedException(); }

		/// <summary>The drop indexes.</summary>
		public override void DropIndexes()
		{
			return;
		}

		/// <summary>The truncate table.</summary>
		/// <param name="_transaction">The _transaction.</param>
		public void TruncateTable(IDbTransaction _transaction)
		{
			// soft-failure, if the table doesn't exist we don't have to do anything
			if (DataLayer.TableExists(TableName))
			{
				// Deletes every row but keeps the table and its columns.
				var sql = string.Format(TRUNCATE, TableName);

				if (_transaction != null)
				{
					DataLayer.ExecuteSQL(_transaction, sql);
				}
				else
				{
					DataLayer.ExecuteSQL(sql);
				}
			}
		}
		/// <summary>
		/// Gets a list of all question types that are missing as columns
		/// in the target table.
		/// </summary>
		/// <param name="_transaction">
		/// The _transaction.
		/// </param>
		/// <param name="_allQTypes">
		/// The _all query types.
		/// </param>
		/// <returns>
		/// The <see cref="List"/>.
		/// </returns>
		private List<QuestionType> GetMissingColumns(
			IDbTransaction _transaction,
			BiomeDictionary<QuestionType> _allQTypes)
		{
			var cols = GetColumns(_transaction);
			var missing = new List<QuestionType>();

			var qtypes = ListHelper.GetListSortedBySequence(_allQTypes);
			var currCount = cols.Count;

			foreach (var p in qtypes)
			{
				// the existing columns include the DataObjectID column
				if (currCount >= MAX_COLUMNS + 1)
				{
					TraceFileHelper.Warning("UserPropertiesQueryDAO exceeded maximum columns of {0} for table {1}. Will not add more columns.", MAX_COLUMNS, TableName);
					break;
				}

				if (p.Queryable)
				{
					// see if the column exists or not
					var dbCol = FindColumn(cols, p.Guid.ToString());

					if (dbCol == null)
					{
						missing.Add(p);
						currCount = currCount + 1;
					}
				}
			}

			return missing;
		}

		/// <summary>
		/// Gets a list of all columns that no longer match a queryable
		/// question type.
		/// </summary>
		/// <param name="_transaction">
		/// The _transaction.
		/// </param>
		/// <param name="_allQTypes">
		/// The _all query types.
		/// </param>
		/// <returns>
		/// The <see cref="List"/>.
		/// </returns>
		private List<DBColumn> GetRemoveColumns(
			IDbTransaction _transaction,
			BiomeDictionary<QuestionType> _allQTypes)
		{
			var cols = GetColumns(_transaction);
			var remove = new List<DBColumn>();

			foreach (var dbCol in cols)
			{
				// Only columns whose names parse as a non-empty guid are question columns.
				// DataObjectID fails the parse, so it is never dropped.
				var guid = GuidHelper.Parse(dbCol.Name);

				if (!GuidHelper.IsNullOrEmpty(guid))
				{
					if (!_allQTypes.ContainsKey(guid) || !_allQTypes[guid].Queryable)
					{
						remove.Add(dbCol);
					}
				}
			}

			return remove;
		}

		/// <summary>The find column.</summary>
		/// <param name="_columns">The _columns.</param>
		/// <param name="_name">The _name.</param>
		/// <returns>The <see cref="DBColumn"/>.</returns>
		private static DBColumn FindColumn(List<DBColumn> _columns, string _name)
		{
			foreach (var col in _columns)
			{
				if (col.Name == _name)
				{
					return col;
				}
			}

			return null;
		}

		/// <summary>The get columns.</summary>
		/// <param name="_transaction">The _transaction.</param>
		/// <returns>The <see cref="List"/>.</returns>
		private List<DBColumn> GetColumns(IDbTransaction _transaction)
		{
			// get existing columns
			var cols = DataLayer.GetColumns(_transaction, true, TableName);

			// build into list
			var list = new List<DBColumn>(cols.Count);
			foreach (var col in cols)
			{
				var c = new DBColumn { Name = col };

				list.Add(c);
			}

			return list;
		}

		/// <summary>The build table.</summary>
		/// <param name="_transaction">The _transaction.</param>
		private void BuildTable(IDbTransaction _transaction)
		{
			var tableName = TableName;

			var columns = new StringBuilder();

			// sort the question types by sequence
			var sortedQTypes = ListHelper.GetListSortedBySequence(
				m_docType.AllQuestionTypesCached);

			var currCols = 0;

			// iterate over them and create the column list
			foreach (var p in sortedQTypes)
			{
				// Question types are taken in sequence order, so the lowest-sequence queryable
				// questions get columns when the limit is reached.
				if (currCols >= MAX_COLUMNS)
				{
					TraceFileHelper.Warning(
						"UserPropertiesQueryDAO exceeded maximum columns of {0} for table {1}. Will not add more columns.",
						MAX_COLUMNS,
						TableName);

					break;
				}

				if (p.Queryable)
				{
					var column = GetCreateColumn(p);

					// Types with no column mapping return null and are skipped. They do not count
					// toward MAX_COLUMNS.
					if (!string.IsNullOrEmpty(column))
					{
						columns.Append(column);
						columns.Append(",");

						currCols = currCols + 1;
					}
				}
			}

			// Each column is followed by a comma, so the last one is trimmed. CREATE puts its own
			// comma after the key.
			if (columns.Length > 0)
			{
				// purge last comma
				columns.Remove(columns.Length - 1, 1);
			}

			if (columns.Length > 0)
			{
				// execute create without unique constraint so we can do refreshes
				// more efficiently
				var sql = string.Format(CREATE, tableName, ",", columns);
				if (_transaction != null)
				{
					DataLayer.ExecuteSQL(_transaction, sql);
				}
				else
				{
					DataLayer.ExecuteSQL(sql);
				}
			}
			else
			{
				// execute create without unique constraint so we can do refreshes
				// more efficiently
				var sql = string.Format(CREATE, tableName, "", "");
				if (_transaction != null)
				{
					DataLayer.ExecuteSQL(_transaction, sql);
				}
				else
				{
					DataLayer.ExecuteSQL(sql);
				}
			}

			// Clearing the cache makes the next Persist read the column set of the new table.
			m_persistableColumns = null;
		}

		/// <summary>The get create column.</summary>
		/// <param name="_parameterType">The _parameter type.</param>
		/// <returns>The <see cref="string"/>.</returns>
		private string GetCreateColumn(QuestionType _parameterType)
		{
			var t = _parameterType.BiomeDataType.DataType.Type;

			if (t == typeof(Tristate))
			{
				return string.Format(CREATE_COLUMN, _parameterType.Guid, DataLayer.GetTinyInt());
			}
			if (t == typeof(string))
			{
				return string.Format(CREATE_COLUMN, _parameterType.Guid, "nvarchar(255)");
			}
			if (t == typeof(double))
			{
				return string.Format(CREATE_COLUMN, _parameterType.Guid, "float");
			}
			if (t == typeof(int))
			{
				return string.Format(CREATE_COLUMN, _parameterType.Guid, "int");
			}
			if (t == typeof(bool))
			{
				return string.Format(CREATE_COLUMN, _parameterType.Guid, DataLayer.GetTinyInt());
			}
			if (t == typeof(long))
			{
				return string.Format(CREATE_COLUMN, _parameterType.Guid, "bigint");
			}
			if (t == typeof(DateTime))
			{
				return string.Format(CREATE_COLUMN, _parameterType.Guid, "datetime");
			}

			return null;
		}

		/// <summary>The get column name.</summary>
		/// <param name="_parameterType">The _parameter type.</param>
		/// <returns>The <see cref="string"/>.</returns>
		private static string GetColumnName(QuestionType _parameterType)
		{
			var t = _parameterType.BiomeDataType.DataType.Type;

			if (t == typeof(string)
				|| t == typeof(double) || t == typeof(int)
				|| t == typeof(long) || t == typeof(DateTime)
				|| t == typeof(Tristate) || t == typeof(bool))
			{
				return _parameterType.Guid.ToString();
			}

			return null;
		}

		/// <summary>The get alter column.</summary>
		/// <param name="_parameterType">The _parameter type.</param>
		/// <returns>The <see cref="string"/>.</returns>
		private string GetAlterColumn(QuestionType _parameterType)
		{
			var t = _parameterType.BiomeDataType.DataType.Type;

			if (t == typeof(string))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, "nvarchar(255)");
			}
			// Guid has an add-column mapping but no create-column mapping, so Guid columns appear
			// only when added to an existing table.
			if (t == typeof(Guid))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, "nvarchar(50)");
			}
			if (t == typeof(double))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, "float");
			}
			if (t == typeof(int))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, "int");
			}
			if (t == typeof(bool))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, DataLayer.GetTinyInt());
			}
			if (t == typeof(long))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, "bigint");
			}
			if (t == typeof(DateTime))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, "datetime");
			}
			if (t == typeof(Tristate))
			{
				return string.Format(ALTER_COLUMN, _parameterType.Guid, DataLayer.GetTinyInt());
			}
			

			return null;
		}
		/// <summary>
		/// Remove the columns specified from the table
		/// </summary>
		/// <param name="_removeColumns">
		/// The _remove columns.
		/// </param>
		/// <param name="_transaction">
		/// The _transaction.
		/// </param>
		private void RemoveColumns(List<DBColumn> _removeColumns, IDbTransaction _transaction)
		{
			foreach (var col in _removeColumns)
			{
				try
				{
					var sql = string.Format(ALTER_REMOVE, TableName, AddIdentifierDelimiters(col.Name));

					if (_transaction != null)
					{
						DataLayer.ExecuteSQL(_transaction, sql);
					}
					else
					{
						DataLayer.ExecuteSQL(sql);
					}
					
				}
				catch (Exception e)
				{
					TraceFileHelper.Exception(e);
				}
			}
		}
		/// <summary>The add column.</summary>
		/// <param name="_transaction">The _transaction.</param>
		/// <param name="_missingColumns">The _missing columns.</param>
		private void AddColumns(IDbTransaction _transaction, List<QuestionType> _missingColumns)
		{
			foreach (var p in _missingColumns)
			{
				var col = GetAlterColumn(p);
				if (!string.IsNullOrEmpty(col))
				{
					var sql = string.Format(ALTER_ADD, TableName, col);
					// add column to current table
					TraceFileHelper.SQL(sql);

					if (_transaction != null)
					{
						DataLayer.ExecuteSQL(_transaction, sql);
					}
					else
					{
						DataLayer.ExecuteSQL(sql);
					}
				}
			}
		}

		/// <summary>
		/// Check to see if the table needs to be altered due to a change (addition) of
		/// query types on the doc type.
		/// </summary>
		/// <param name="_transaction"></param>
		private void AlterTable(IDbTransaction _transaction)
		{
			var allQTypes = m_docType.AllQuestionTypesCached;

			// Columns are dropped only when the data layer is not SQL Server Compact. On Compact,
			// stale columns stay in the table and are filled with null on writes.
			if (DataLayer.DataLayerType != DataLayerTypes.SQLServerCe)
			{
				var removeColumns = GetRemoveColumns(_transaction, allQTypes);
				RemoveColumns(removeColumns, _transaction);
			}

			// Removal runs first, so any columns it freed count toward the limit before missing
			// columns are chosen.
			var missingColumns = GetMissingColumns(_transaction, allQTypes);
			
			AddColumns(_transaction, missingColumns);

			// Clearing the cache makes the next Persist read the changed column set again.
			m_persistableColumns = null;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the name of the table for this query list.
		/// </summary>
		public string TableName
		{
			get
			{
				// The table is named after the document type guid, so each document type has its
				// own table.
				return m_docType != null ? m_docType.Guid.ToString() : null;
			}
		}
		#endregion

		/// <summary>
		/// Persists the answers for the document.
		/// </summary>
		/// <param name="_transaction"></param>
		/// <param name="_entity"></param>
		/// <param name="_dataObjectID"></param>
		public void Persist(IDbTransaction _transaction, AbstractDocument _entity, int _dataObjectID)
		{
			try
			{
				// The columns must be loaded before the statement is built, since both insert and
				// update skip questions without a column.
				SetPersistableColumns(_transaction);

				// check to see if we need to insert or update
				if (GetRowCount(_transaction, _dataObjectID) == 0)
				{
					Insert(_transaction, _dataObjectID, _entity);
				}
				else
				{
					Update(_transaction, _dataObjectID, _entity);
				}
			}
			catch (Exception e)
			{
				// The document is named in the log, and the exception is then rethrown so the
				// caller's transaction can fail.
				TraceFileHelper.Exception("Failed to Persist UserPropertiesQueryDAO for document type {0} and instance {1}", _entity.TypeGuid, _entity.Guid);
				TraceFileHelper.Exception(e);
				throw;
			}
		}

		/// <summary>The update.</summary>
		/// <param name="_transaction">The _transaction.</param>
		/// <param name="_dataObjectID">The _data object id.</param>
		/// <param name="_entity">The _entity.</param>
		private void Update(IDbTransaction _transaction, int _dataObjectID, AbstractDocument _entity)
		{
			var parms = new DBParameterList(ParameterManager);
			string updateColumns = null;
			try
			{
				// if we don't have query capable parameters, we shouldn't even hit here
				if (m_docType.QuestionTypes.Count > 0 || m_docType.QuestionTypeGroups.Count > 0)
				{
					// build update statement
					updateColumns = GetUpdateColumns(_entity);

					// A null result means no column could be set, so no UPDATE is issued.
					if (updateColumns != null)
					{
						parms.Add("@DataObjectID", DataType.Int, _dataObjectID);

						var sql = string.Format(
							UPDATE,
							TableName,
							updateColumns);

						if (_transaction != null)
						{
							DataLayer.ExecuteSQL(_transaction, sql, parms);
						}
						else
						{
							DataLayer.ExecuteSQL(sql, parms);
						}
					}
				}
			}
			catch (Exception e)
			{
				TraceFileHelper.Exception(e);
				throw;
			}
			finally
			{
				parms.Dispose();
			}
		}

		/// <summary>The insert.</summary>
		/// <param name="_transaction">The _transaction.</param>
		/// <param name="_dataObjectID">The _data object id.</param>
		/// <param name="_entity">The _entity.</param>
		private void Insert(IDbTransaction _transaction, int _dataObjectID, AbstractDocument _entity)
		{
			var parms = new DBParameterList(ParameterManager);
			try
			{
				string columns; // no quotes, this may be null
				string values; // no quotes, this may be null

				// build the insert clause
				GetInsertColumns(out columns, out values, _entity);

				parms.Add("@DataObjectID", DataType.Int, _dataObjectID);

				string sql;
				// When there are no columns, the empty pieces reduce the insert to DataObjectID
				// alone.
				if (columns != null)
				{
					sql = string.Format(
						INSERT,
						TableName,
						columns,
						",",
						values);
				}
				else
				{
					sql = string.Format(
						INSERT,
						TableName,
						"",
						"",
						"");
				}

				if (_transaction != null)
				{
					DataLayer.ExecuteSQL(_transaction, sql, parms);
				}
				else
				{
					DataLayer.ExecuteSQL(sql, parms);
				}
			}
			catch (Exception e)
			{
				TraceFileHelper.Exception(e);
				throw;
			}
			finally
			{
				parms.Dispose();
			}
		}

		/// <summary>The get value.</summary>
		/// <param name="_parameterType">The _parameter type.</param>
		/// <param name="_questions">The _questions.</param>
		/// <returns>The <see cref="string"/>.</returns>
		private string GetValue(QuestionType _parameterType, BiomeDictionary<Question> _questions)
		{
			// first build the index for the key
			if (_questions.AlternativeGuidIndexProperty == null)
			{
				// NOTE: we assume there will not be multiple parameters with the same type
				_questions.SetAlternativeKeyIndex("QuestionTypeGuid", false);
			}

			// find the subset of parameters that have this type guid
			var question = _questions.GetByAlternativeKey(_parameterType.Guid);

			if (question != null)
			{
				if (question.Answers != null)
				{
					var answers = question.Answers.GetList();

					if (answers != null && answers.Count > 0)
					{
						// The first answer decides whether any value is written. If its Value is
						// null, nothing is stored even when later answers hold values.
						var sdp = answers[0];

						if (sdp != null)
						{
							var type = _parameterType.BiomeDataType.DataType.Type;
							if (type != null)
							{
								if (sdp.Value != null)
								{
									if (type == typeof(string) || type == typeof(Guid))
									{
										// NOTE: multi-values that are not List types (e.g. DropDown or ComboBox) will create an answer for
										// each value. We will need to concatenate them so they can be queried.

										var sb = new StringBuilder();

										foreach (var ans in answers)
										{
                                            // Only active answers with a non-empty value are
                                            // joined. For example, answers "a", "", "b" give
                                            // 'a,b'. For user-list question types the list value
                                            // guid is stored instead of the display value.
                                            if (ans.Active && ans.Value != null && !string.IsNullOrEmpty(ans.Value.ToString()))
                                            {
                                                if (sb.Length > 0)
                                                { 
                                                    sb.Append(",");
                                                }

                                                if (_parameterType.ListTypeGuid == GuidConstants.USER_LIST_TYPE)
                                                {
                                                    sb.Append(ans.ListValueGuid);
                                                }
                                                else
                                                {
                                                    sb.Append(ans.Value.ToString());
                                                }
                                            }
                                        }

										if (sb.Length > 255)
										{
											// Values are written straight into the SQL text, so
											// each single quote is doubled to keep the literal
											// closed. The 255-character cut is made before
											// escaping, matching the nvarchar(255) column; the
											// escaped text can then run past 255 characters.
											return "'" + sb.ToString(0, 255).Replace("'", "''") + "'";
										}
										else
										{
											return "'" + sb.ToString().Replace("'", "''") + "'";
										}
									}

									if (type == typeof(double))
									{
										// account for invalid numbers in dB
										if (IsInvalid((double)sdp.Value))
										{
											return null;
										}
										else
										{
											return sdp.Value.ToString();
										}
									}
									if (type == typeof(int))
									{
										return sdp.Value.ToString();
									}
									if (type == typeof(long))
									{
										return sdp.Value.ToString();
									}
									if (type == typeof(DateTime))
									{
										// Dates are converted by the shared query-filter helper
										// and then formatted by the data layer, so stored values
										// and filter values follow the same rule. A null result is
										// stored as SQL null.
										var now = DateTimeHelper.ConvertAnswerToQueryFilterValue(sdp, false, _parameterType.BiomeDataType.InputMethod);
										
										if (now.HasValue)
										{
											return DataLayer.GetDateTimeString(now.Value);
										}
										return null;
									}
									if (type == typeof(Tristate))
									{
										// The Tristate is written as its integer value, into the
										// tiny-int column made by GetCreateColumn and
										// GetAlterColumn.
										return ((int)sdp.Value).ToString();
									}
									if (type == typeof(bool))
									{
										// True is stored as "0" and false as "1". Any filter on
										// this column has to use the same mapping.
										if ((bool)sdp.Value)
										{
											return "0";
										}
										else
										{
											return "1";
										}
									}
								}
							}
						}
					}
				}
			}

			return null;
		}

		// see http://stackoverflow.com/questions/1967837/c-sharp-try-catch-on-double-returns-infinity-which-doesnt-exist-in-sql
		/// <summary>The is invalid.</summary>
		/// <param name="_num">The _num.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		private bool IsInvalid(double _num)
		{
			if (double.IsInfinity(_num) || double.IsNaN(_num))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// SqlDateTime overflow because value was either too large or too small for the valid range of SqlDateTime.
		/// </summary>
		/// <param name="_dt"></param>
		/// <returns></returns>
		private bool IsInvalid(DateTime _dt)
		{
			if (System.Data.SqlTypes.SqlDateTime.MinValue.Value > _dt)
			{
				return true;
			}

			if (System.Data.SqlTypes.SqlDateTime.MaxValue.Value < _dt)
			{
				return true;
			}

			return false;
		}

		/// <summary>The set persistable columns.</summary>
		/// <param name="_transaction">The _transaction.</param>
		private void SetPersistableColumns(IDbTransaction _transaction)
		{
			if (m_persistableColumns == null)
			{
				// The column list is read once and cached until BuildTable or AlterTable clears
				// it. Any change to the table made elsewhere is not seen until then.
				m_persistableColumns = GetColumns(_transaction);
			}
		}

		/// <summary>The is column persistable.</summary>
		/// <param name="_name">The _name.</param>
		/// <returns>The <see cref="bool"/>.</returns>
		private bool IsColumnPersistable(string _name)
		{
			if (m_persistableColumns != null)
			{
				// Names are compared ignoring case, while FindColumn compares exactly. The guid
				// text format therefore matters only in FindColumn.
				foreach (var col in m_persistableColumns)
				{
					if (col.Name.Equals(_name, StringComparison.InvariantCultureIgnoreCase))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>The get insert columns.</summary>
		/// <param name="_insert">The _insert.</param>
		/// <param name="_data">The _data.</param>
		/// <param name="_entity">The _entity.</param>
		private void GetInsertColumns(out string _insert, out string _data, AbstractDocument _entity)
		{
			if (m_docType != null)
			{
				if (m_docType.QuestionTypes.Count > 0 || m_docType.QuestionTypeGroups.Count > 0)
				{
					var insert = new StringBuilder();
					var data = new StringBuilder();

					var pars = _entity.AllQuestions;

					// build a list of valid insert columns
					var currCols = 0;

					foreach (var p in m_docType.AllQuestionTypesCached.Values)
					{
						// This counts written columns in dictionary order, not sequence order, and
						// stops at MAX_COLUMNS like the table build.
						if (currCols >= MAX_COLUMNS)
						{
							break;
						}

						var type = p.BiomeDataType.DataType.Type;

						if (p.Queryable)
						{
							if (IsColumnPersistable(p.Guid.ToString()) == false)
							{
								// skip it silently because it may always not exist because SQL CE
								continue;
							}

							// NOTE: only check on the clr type as opposed to the media type
							// because the media type descriptor is used for the DTC, not for this
							// static value mapping from clr types to column types
							if (type == typeof(string) || type == typeof(double) || type == typeof(int)
								|| type == typeof(long) || type == typeof(DateTime)
								|| type == typeof(Tristate) || type == typeof(bool)
								|| type == typeof(Guid))
							{
								// get the name for the column, may return null to signify that q can't
								// be persisted for some reason
								var colName = GetColumnName(p);

								if (colName != null)
								{
									insert.Append("\"");
									insert.Append(p.Guid.ToString());
									insert.Append("\",");

									var datm = GetValue(p, pars);
									if (datm == null)
									{
										// A missing answer is written as SQL null, so each name in
										// the column list keeps a matching value.
										datm = "null";
									}

									data.Append(datm);
									data.Append(",");

									currCols++;
								}
							}
						}
					}

					if (insert.Length > 0)
					{
						// trim the last comma
						insert.Remove(insert.Length - 1, 1);
						_insert = insert.ToString();
					}
					else
					{
						_insert = null;
					}

					if (data.Length > 0)
					{
						// trim the last comma
						data.Remove(data.Length - 1, 1);
						_data = data.ToString();
					}
					else
					{
						_data = null;
					}
					// Either output may be null when no queryable column could be written. Insert
					// then stores only DataObjectID.
					return;
				}
			}

			_insert = null;
			_data = null;
		}

		/// <summary>The get update columns.</summary>
		/// <param name="_entity">The _entity.</param>
		/// <returns>The <see cref="string"/>.</returns>
		private string GetUpdateColumns(IQuestionContainer _entity)
		{
			var update = new StringBuilder();

			var pars = _entity.AllQuestions;

			// build a list of valid update columns
			var currCols = 0;

			foreach (var p in m_docType.AllQuestionTypesCached.Values)
			{
				if (currCols >= MAX_COLUMNS)
				{
					break;
				}

				var type = p.BiomeDataType.DataType.Type;

				if (p.Queryable)
				{
					if (IsColumnPersistable(p.Guid.ToString()) == false)
					{
						// skip it silently because it may always not exist because SQL CE
						continue;
					}

					// NOTE: only check on the clr type as opposed to the media type
					// because the media type descriptor is used for the DTC, not for this
					// static value mapping from clr types to column types
					if (type == typeof(string) || type == typeof(double) || type == typeof(int)
						|| type == typeof(long) || type == typeof(DateTime)
						|| type == typeof(Tristate) || type == typeof(bool)
						|| type == typeof(Guid))
					{
						update.Append("\"");
						update.Append(p.Guid.ToString());
						update.Append("\" = ");

						var datm = GetValue(p, pars);
						if (datm == null)
						{
							datm = "null";
						}

						update.Append(datm);
						update.Append(",");

						currCols = currCols + 1;
					}
				}
			}

			if (update.Length > 0)
			{
				update.Remove(update.Length - 1, 1);
				return update.ToString();
			}

			return null;
		}

		/// <summary>
		/// Wrapper for column names.
		/// </summary>
		private class DBColumn
		{
			/// <summary>Gets or sets the name.</summary>
			public string Name { get; set; }
		}
	}
}
