/*
 * Builds the DataTables behind DevExpress grids that list a query's sort and filter criteria. Rows
 * from a parent query come first and are flagged as inherited, followed by the current query's own
 * rows. Each row keeps its Sort or Filter object in the TAG column, so a grid row can be traced
 * back to its criterion. Adding sort rows also writes sequence numbers into the Sort objects, and
 * SetSortSequences renumbers them from the table's current row order.
 */
using System;
using System.Data;
using System.Linq;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.UI.PresentationLayer;
using DevExpress.XtraGrid;

namespace Biome.meDataManager.PresentationLayer
{
    public class plQueryInfo: PresentationLayerBase
    {
		//static methods
		public static void PopulateSortGrid(GridControl _gcGrid, Query _qCurrent, Query _qParent)
		{
			DataTable dtTable = new DataTable("Query Sort");
			dtTable.Columns.Add("Question Name");
			dtTable.Columns.Add("Order");
			dtTable.Columns.Add("Sequence", typeof (int));
			dtTable.Columns.Add("TAG", typeof (object));
			dtTable.Columns.Add("INHERITED", typeof (bool));
			// The table is bound before it is filled; rows added afterwards go into the same bound
			// table.
			_gcGrid.DataSource = dtTable;
			// Parent criteria are added first, so inherited rows sit above the current query's
			// rows and take the lowest sequence numbers.
			if (_qParent != null)
			{
				foreach (Sort sItem in _qParent.SortCriteria)
				{
					AddSortRow(sItem, dtTable, true);
				}
			}
			foreach (Sort sItem in _qCurrent.SortCriteria)
			{
				AddSortRow(sItem, dtTable, false);
			}
		}
		public static void PopulateFilterGrid(GridControl _gcGrid, Query _qCurrent, Query _qParent)
		{
			DataTable dtTable = new DataTable("Query Filter");
			dtTable.Columns.Add("Question Name");
			dtTable.Columns.Add("Operator");
			dtTable.Columns.Add("Value");
			dtTable.Columns.Add("VALUE_OBJECT");
			dtTable.Columns.Add("TAG", typeof (object));
			dtTable.Columns.Add("INHERITED", typeof (bool));
			
			_gcGrid.DataSource = dtTable;
			if (_qParent != null)
			{
				foreach (Filter fItem in _qParent.FilterCriteria)
				{
					AddFilterRow(fItem, dtTable, true);
				}
			}
			foreach (Filter fItem in _qCurrent.FilterCriteria)
			{
				AddFilterRow(fItem, dtTable, false);
			}
		}
		/// <summary>
		/// Any value other than Ascending is shown as Descending.
		/// </summary>
		public static string SortOrderToString(SortOrder _soOrder)
		{
			if (_soOrder == SortOrder.Ascending)
			{
				return "Ascending";
			}
			return "Descending";
		}
		public static void AddSortRow(Sort _sSort, DataTable _dtTable, bool _inherited)
		{
			DataRow drRow = _dtTable.NewRow();
			// The sequence number comes from the row count at insertion and is written back into
			// the Sort object. For example, with two parent sorts already added, the first current
			// sort gets 3.
			_sSort.SequenceNumber = _dtTable.Rows.Count + 1;
			drRow["Question Name"] = _sSort.SortOn.Name;
			drRow["Order"] = SortOrderToString(_sSort.SortOrder);
			drRow["Sequence"] = _sSort.SequenceNumber;
			drRow["TAG"] = _sSort;
			drRow["INHERITED"] = _inherited;
			_dtTable.Rows.Add(drRow);
		}
		public static void AddFilterRow(Filter _fFilter, DataTable _dtTable, bool _inherited)
		{
			DataRow drRow = _dtTable.NewRow();
			PopulateFilterRow(_fFilter, drRow, _inherited);
            _dtTable.Rows.Add(drRow);
		}
		public static void PopulateFilterRow(Filter _fFilter, DataRow _drRow, bool _inherited)
		{
			string sValue = "";
			// For these filters only the first value's raw text is shown, and it stays empty when
			// there is no value or the value is null.
			if (_fFilter.EvaluateBon)
			{
                if (_fFilter.Values.Any() && _fFilter.Values[0] != null && _fFilter.Values[0].Value != null)
				{
					sValue = _fFilter.Values[0].Value.ToString();
				}
			}
			else if (_fFilter.FilterOn.BiomeDataType.InputMethod.AnswerType == "User")
			{
				// The User and Date\Time branches show only the first value, either as named
				// property text or in their own display form.
				if (_fFilter.Values[0].Value is NamedPropertyValues)
				{
					sValue = QuestionAnswerHelper.NamedPropertyValueToString((NamedPropertyValues) _fFilter.Values[0].Value);
				}
				else
				{
					// A value that is not a NamedPropertyValues is cast to a Guid and shown as
					// that user's full name.
					sValue = plUsers.GetUserFullName(((Guid) _fFilter.Values[0].Value));
				}
			}
			else if (_fFilter.FilterOn.BiomeDataType.InputMethod.AnswerType == "Date\\Time")
			{
				if (_fFilter.Values[0].Value is NamedPropertyValues)
				{
					sValue = QuestionAnswerHelper.NamedPropertyValueToString((NamedPropertyValues) _fFilter.Values[0].Value);
				}
				else
				{
					sValue = _fFilter.Values[0].GetValueForDisplay(_fFilter.FilterOn, false);
				}
			}
			
			else
			{
                // Null answers are skipped and the others are joined with ", ". For example,
                // values A, null, B give "A, B" once the trailing separator is trimmed.
                foreach (Answer anItem in _fFilter.Values.Where(a => a.Value != null))
				{
					sValue = sValue + anItem.GetValueForDisplay(_fFilter.FilterOn, false) + ", ";
				}
				if (sValue.EndsWith(", "))
				{
					sValue = sValue.Substring(0, sValue.Length - 2);
				}
			}
			_drRow["Question Name"] = _fFilter.FilterOn.Name;
			_drRow["Operator"] = GetOperator(_fFilter.Operator);
			_drRow["Value"] = sValue;
			// Holds the first raw value, or null when there is no first value.
			_drRow["VALUE_OBJECT"] = _fFilter.Values.Any() && _fFilter.Values[0] != null ? _fFilter.Values[0].Value : null;
			_drRow["TAG"] = _fFilter;
			_drRow["INHERITED"] = _inherited;
		}
		/// <summary>
		/// Numbers rows from 1 in their current table order and updates both the Sort in TAG and
		/// the Sequence column, so every TAG must hold a Sort.
		/// </summary>
		public static void SetSortSequences(DataTable _dtTable)
		{
			var iCount = 1;
			foreach (DataRow drRow in _dtTable.Rows)
			{
				((Sort) drRow["TAG"]).SequenceNumber = iCount;
				drRow["Sequence"] = iCount;
				iCount = iCount + 1;
			}
		}
		/// <summary>
		/// Operators not listed here show as an empty string.
		/// </summary>
		private static string GetOperator(FilterOperator filterOperator)
		{
			switch (filterOperator)
			{
				case FilterOperator.Equals:
					return "=";
				case FilterOperator.NotEquals:
					return "!=";
				case FilterOperator.GreaterThan:
					return ">";
				case FilterOperator.GreaterThanOrEqual:
					return ">=";
				case FilterOperator.LessThan:
					return "<";
				case FilterOperator.LessThanOrEqual:
					return "<=";
				case FilterOperator.IncludesAny:
					return "Includes (Any)";
				case FilterOperator.DoesNotInclude:
					return "Does not include";
				case FilterOperator.IncludesAll:
					return "Includes (All)";
				case FilterOperator.CannedListNotIn:
					return "Includes (Any)";
				case FilterOperator.Like:
					return "Like";
				case FilterOperator.NotLike:
					return "Not Like";
				default:
					return "";
			}
		}
	}
}
