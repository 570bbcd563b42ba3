using System.Data;

namespace NorreRex.Helpers
{
    /// <summary>
    /// Provides break out of common DataTable operations
    /// </summary>
    public static class DataTableHelper
    {
        /// <summary>
        /// Provides an object typed based on the rowIndex, and columnIndex
        /// </summary>
        /// <typeparam name="T">The type we are looking for</typeparam>
        /// <param name="_dataTable">The table where the data resides</param>
        /// <param name="_rowIndex">The row index</param>
        /// <param name="_columnIndex">The column index</param>
        /// <returns></returns>
        public static T GetObjectAt<T>(DataTable _dataTable, int _rowIndex, int _columnIndex) where T : class
        {
            return GetObjectAt(_dataTable, _rowIndex, _columnIndex) as T;
        }

        /// <summary>
        /// Provides the object based on the rowIndex and columnIndex
        /// </summary>
        /// <param name="_dataTable">The table where the data resides</param>
        /// <param name="_rowIndex">The row index</param>
        /// <param name="_columnIndex">The column index</param>
        /// <returns>A valid System.Object if it exists or null otherwise</returns>
        public static object GetObjectAt(DataTable _dataTable, int _rowIndex, int _columnIndex) 
        {
            // Only upper bounds are checked; a negative index still throws. A null table throws
            // too.
            if (_dataTable.Rows.Count > _rowIndex && _dataTable.Rows[_rowIndex].ItemArray.Length > _columnIndex)
            {
                // A database null comes back as DBNull, not null, so the typed overload casts it
                // to null.
                return _dataTable.Rows[_rowIndex][_columnIndex];
            }
            return null;
        }

        /// <summary>
        /// Provides an object typed based on the rowIndex, and columnIndex
        /// </summary>
        /// <typeparam name="T">The type we are looking for</typeparam>
        /// <param name="_dataSet">The data set where data resides</param>
        /// <param name="_tableName">The name of the table</param>
        /// <param name="_rowIndex">The row index</param>
        /// <param name="_columnIndex">The column index</param>
        /// <returns></returns>
        public static T GetObjectAt<T>(DataSet _dataSet, string _tableName, int _rowIndex, int _columnIndex) where T : class
        {
            return GetObjectAt(_dataSet, _tableName, _rowIndex, _columnIndex) as T;
        }

        /// <summary>
        /// Provides the object based on the rowIndex and columnIndex
        /// </summary>
        /// <param name="_dataSet">The data set where data resides</param>
        /// <param name="_tableName">The name of the table</param>
        /// <param name="_rowIndex">The row index</param>
        /// <param name="_columnIndex">The column index</param>
        /// <returns>A valid System.Object if it exists or null otherwise</returns>
        public static object GetObjectAt(DataSet _dataSet, string _tableName, int _rowIndex, int _columnIndex)
        {
            // Contains compares names the same way the indexer looks them up, so a miss gives null
            // instead of an exception.
            if (_dataSet.Tables.Contains(_tableName))
            {
                return GetObjectAt(_dataSet.Tables[_tableName], _rowIndex, _columnIndex);
            }
            return null;
        }

        /// <summary>
        /// Changes the name of a column within the DataTable to a suitable text
        /// </summary>
        /// <param name="_dataTable">The table with column</param>
        /// <param name="_index">The in index position of the column</param>
        /// <param name="_columnName">The new name for it</param>
        public static void UpdateDataTableColumn(DataTable _dataTable, int _index, string _columnName)
        {
            // A negative index passes this check and then throws.
            if (_dataTable.Columns.Count > _index)
            {
                _dataTable.Columns[_index].ColumnName = _columnName;
            }
        }
    }
}
