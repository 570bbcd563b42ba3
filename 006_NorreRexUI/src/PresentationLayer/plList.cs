using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using NorreRex.Helpers;
using NorreRex.Managers;
using NorreRex.Objects;
using NorreRex.Objects.InputMethods;
using NorreRex.UI.ControlLayer.EventArgs;
using NorreRex.Controllers;
using System.ComponentModel;

namespace NorreRex.UI.PresentationLayer
{
	public static class plList
	{
		public static event EventHandler<ListValueUpdatedEventArgs> ListValueUpdated;
	    public static event EventHandler<ListValueUpdatingEventArgs> ListValueUpdating;
		public static event EventHandler<ListValueMergedEventArgs> ListValueMerged;
		public static event EventHandler<CancelEventArgs> ListValueMerging;
		public static event EventHandler<ListTypeUpdatedEventArgs> ListTypeUpdated;

	    /// <summary>
	    /// Format placeholder gets the one-based column position, which is the sequence number plus
	    /// one.
	    /// </summary>
	    public const string DEFAULT_COLUMN_NAME = "Column{0}";

		public static ListManager GetListManager()
		{
			return MobileCoreController.GetInstance().ListManager;
		}

		public static ListType GetListType(Guid _listTypeGuid)
		{
			return GetListManager().GetListType(_listTypeGuid);
		}

		/// <summary>
		/// Returns an empty string when the value has no list type or the type has no such column.
		/// </summary>
		public static string GetListColumn(ListValue _listValue)
		{
			string result = string.Empty;
			if (_listValue.ListTypeGuid != null)
			{
				var listType = GetListManager().GetListType(_listValue.ListTypeGuid.Value);
				if (listType.Columns.ContainsKey(_listValue.ListColumnGuid))
				{
					result = listType.Columns[_listValue.ListColumnGuid].Name;
				}
			}
			return result;
		}

		/// <summary>
		/// Saves a value, or merges it into an active value with the same text under the same
		/// parent and returns that value. Returns null for null input or when a ListValueMerging
		/// listener cancels; a cancelled merge persists nothing.
		/// </summary>
		public static ListValue SaveListValue(ListValue _listValue)
		{
			if (_listValue != null)
			{
				var dupValue = FindDuplicateListValueUnderParent(_listValue);
				if (dupValue == null)
				{
                    GetListManager().Persist(_listValue);

				    // The parent is flagged so it no longer counts as a leaf in the leaf-only
				    // lists.
				    if (!_listValue.ParentObjectGuid.IsNullOrEmpty())
				    {
				        var parentValue = GetListManager().GetListValueByGuid(_listValue.ParentObjectGuid.Value);
				        parentValue.HasChildren = true;
				        GetListManager().Persist(parentValue);
				    }

				    OnListValueUpdated(_listValue);
					return _listValue;
				}
				else
				{
					if (!OnListValueMerging())
					{
						// Merge step: each child is moved under the surviving value and saved
						// through this method again, so children that clash with ones already
						// there merge too, recursively.
						BiomeDictionary<ListValue> childValues = GetListManager().GetListValuesByParentAndType(_listValue.Guid, _listValue.ListTypeGuid.Value);
						foreach (ListValue childValue in childValues.Values)
						{
							childValue.ParentObjectGuid = dupValue.Guid;
							SaveListValue(childValue); 
						}
                        // The merged-away value is kept but marked inactive rather than deleted;
                        // the setup methods below skip inactive values.
                        _listValue.Active = false;
						GetListManager().Persist(_listValue);

					    OnListValueMerged(dupValue, _listValue);
						return dupValue;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Single pick with a stopping column lists that column's values; single pick without one
		/// and multi pick list leaf values; any other input method lists root values.
		/// </summary>
		public static IEnumerable<ListValue> GetListValuesForInput(Guid _listTypeGuid, AbstractInputMethod _inputMethod)
		{
			if (_inputMethod is HeirarchicalSinglePickListInputMethod)
			{
				HeirarchicalSinglePickListInputMethod singlePickList = _inputMethod as HeirarchicalSinglePickListInputMethod;
				if (singlePickList.StoppingColumnGuid != null)
				{
					return GetListManager().GetListValuesByColumn(singlePickList.StoppingColumnGuid.Value).Values;
				}
				else
				{
					return GetListValuesByTypeWithNoChildren(_listTypeGuid);
				}

			}
			else if (_inputMethod is HeirarchicalMultiPickListInputMethod)
			{
				return GetListValuesByTypeWithNoChildren(_listTypeGuid);
			}
			else
			{
				return GetRootListValues(_listTypeGuid).Values;
			}
		}

		/// <summary>
		/// Items are appended, never cleared, and inactive values are skipped. The default is
		/// matched by the text of its value, so if several items match, the last one stays
		/// selected.
		/// </summary>
		public static void SetupComboBoxWithListValuesForInput(ComboBoxEdit _cmbEdit, Guid _listTypeGuid, AbstractInputMethod _inputMethod, Answer _defaultValue)
		{
			foreach (var listValue in GetListValuesForInput(_listTypeGuid, _inputMethod))
			{
				if (listValue.Active)
				{
					var addedIndex = _cmbEdit.Properties.Items.Add(new NameValueParameter<ListValue>(listValue.Value.ToString(), listValue));
					if (_defaultValue != null && _defaultValue.Value.ToString() == listValue.Value.ToString())
					{
						_cmbEdit.SelectedIndex = addedIndex;
					}
				} 
			}
		}

		/// <summary>
		/// This is exclusively a 'single pick list' method
		/// This will load up a combo box with all leaf list values for a given type
		/// </summary>
		/// <param name="_cmbEdit">The combo box to populate</param>
		/// <param name="_listTypeGuid">The type guid</param>
		/// <param name="_selectedValue">If supplied, will default the combo box with the supplied answer</param>
		public static void SetupComboBoxWithLeafListValues(ComboBoxEdit _cmbEdit, Guid _listTypeGuid, Answer _selectedValue)
		{
			List<ListValue> listValues = GetListValuesByTypeWithNoChildren(_listTypeGuid);
			foreach (ListValue listValue in listValues)
			{
				if (listValue.Active)
				{
					var addedIndex = _cmbEdit.Properties.Items.Add(new NameValueParameter<ListValue>(listValue.Value.ToString(), listValue));
					if (_selectedValue != null && _selectedValue.Value.ToString() == listValue.Value.ToString())
					{
						_cmbEdit.SelectedIndex = addedIndex;
					}
                }
			}
		}

		public static void SetupComboBoxWithDefaultValues(ComboBoxEdit _cmbEdit, Guid _listTypeGuid, Guid? _listColumnGuid, Answer _seletedAnswer)
		{
			// A column Guid limits the choices to that column; without one the combo falls back to
			// leaf values of the type.
			if (_listColumnGuid != null)
			{
				BiomeDictionary<ListValue> listValues = GetListManager().GetListValuesByColumn(_listColumnGuid.Value);
				foreach (ListValue listValue in listValues.Values)
				{
					if (listValue.Active)
					{
						var addedIndex = _cmbEdit.Properties.Items.Add(new NameValueParameter<ListValue>(listValue.Value.ToString(), listValue));
						// Unlike the other setup methods, an answer whose value is null is ignored
						// here rather than compared.
						if (_seletedAnswer != null && _seletedAnswer.Value != null && _seletedAnswer.Value.ToString() == listValue.Value.ToString())
						{
							_cmbEdit.SelectedIndex = addedIndex;
						}
					}
				}
			}
			else
			{ 
				SetupComboBoxWithLeafListValues(_cmbEdit, _listTypeGuid, _seletedAnswer);
			}
		}

		/// <summary>
		/// This is exclusively a 'single pick list' method
		/// This will load up a combo box with the children of a parent list value
		/// </summary>
		/// <param name="_cmbEdit">The combo box to populate</param>
		/// <param name="_listTypeGuid">The type of the list values to display</param>
		/// <param name="_parentListValue">The guid of the parent list value. When this value is null it 
		/// specifies the root list values must be displayed</param>
		/// <param name="_selectedValue">If supplied, will default the combo box with the supplied answer</param>
		public static void SetupComboBoxListValues(ComboBoxEdit _cmbEdit, Guid _listTypeGuid, Guid? _parentListValue, Answer _selectedValue)
		{
			BiomeDictionary<ListValue> listValues = GetListManager().GetListValuesByParentAndType(_parentListValue, _listTypeGuid);
			foreach (ListValue listValue in listValues.Values)
			{
				if (listValue.Active)
				{
					int addedIndex = _cmbEdit.Properties.Items.Add(new NameValueParameter<ListValue>(listValue.Value.ToString(), listValue));
					if (_selectedValue != null && _selectedValue.Value.ToString() == listValue.Value.ToString())
					{
						_cmbEdit.SelectedIndex = addedIndex;
					}
                }
			}
		}

		/// <summary>
		/// This is exclusively a 'multi pick list' method. This will load a check combo box with children of a list type
		/// </summary>
		/// <param name="_chkEdit">The combo edit control to populate</param>
		/// <param name="_listTypeGuid">The guid of the list type whose values to display</param>
		/// <param name="_defaultAnswers">The default selected list values to display</param>
		public static void SetupCheckComboBoxListValues(CheckedComboBoxEdit _chkEdit, Guid _listTypeGuid, BiomeDictionary<Answer> _defaultAnswers, AbstractInputMethod _inputMethod)
		{
			IEnumerable<ListValue> listValues = GetListValuesForInput(_listTypeGuid, _inputMethod);
			foreach (ListValue listValue in listValues)
			{
				if (listValue.Active)
				{
					System.Windows.Forms.CheckState checkState = System.Windows.Forms.CheckState.Unchecked;
					// An entry starts checked when the answers are keyed by that list value's
					// Guid.
					if (_defaultAnswers.ContainsKey(listValue.Guid))
					{
						checkState = System.Windows.Forms.CheckState.Checked;
					}
					_chkEdit.Properties.Items.Add(new NameValueParameter<ListValue>(listValue.Value.ToString(), listValue), checkState);
				}
			}
		}

		/// <summary>
		/// Only checked items that wrap a list value are collected; other items are ignored.
		/// </summary>
		public static BiomeDictionary<Answer> GetCheckedComboBoxValues(CheckedComboBoxEdit _chkEdit)
		{
			BiomeDictionary<Answer> answers = new BiomeDictionary<Answer>();
			foreach (var item in _chkEdit.Properties.Items)
			{
				var checkedItem = item as DevExpress.XtraEditors.Controls.CheckedListBoxItem;
				if (checkedItem.CheckState == System.Windows.Forms.CheckState.Checked)
				{
					var nameValue = checkedItem.Value as NameValueParameter<ListValue>;
					if (nameValue != null)
					{
						answers.Add(nameValue.Value);
					}
				}
			}
			return answers;
		}

		/// <summary>
		/// Returns null when nothing is selected or the selected item wraps another type.
		/// </summary>
		public static T GetSelectedAnswerFromComboBox<T>(ComboBoxEdit _cmbEdit) where T : class
		{
			if (_cmbEdit.SelectedItem is NameValueParameter<T>)
			{
				return ((NameValueParameter<T>)_cmbEdit.SelectedItem).Value;
			}
			return null;
		}

		/// <summary>
		/// Returns only 'leaf' list values, meaning, only values that have no children
		/// </summary>
		/// <param name="_listTypeGuid">The type of the list values to display</param>
		/// <returns>A list of all leaf list values</returns>
		public static List<ListValue> GetListValuesByTypeWithNoChildren(Guid _listTypeGuid)
		{
			return GetListManager().GetListValuesByTypeWithNoChildren(_listTypeGuid);
		}

		/// <summary>
		/// Will return all root level list values for a givin list type
		/// </summary>
		/// <param name="_listTypeGuid">The guid of the list type to get list values for</param>
		/// <returns>A list of list values</returns>
		public static BiomeDictionary<ListValue> GetRootListValues(Guid _listTypeGuid)
		{
			// A null parent selects the values at the top level of the type.
			return GetListManager().GetListValuesByParentAndType(null, _listTypeGuid);
		}

		/// <summary>
		/// Only active string values with non-empty text can match; any other value type never
		/// counts as a duplicate. The value never matches itself because equal Guids are excluded.
		/// ListTypeGuid must be set, or .Value throws.
		/// </summary>
		public static ListValue FindDuplicateListValueUnderParent(ListValue _listValue)
		{
			var values = GetListManager().GetListValuesByParentAndType(_listValue.ParentObjectGuid, _listValue.ListTypeGuid.Value);
			foreach (var listValue in values.Values)
			{
				if (listValue.Active &&
                    listValue.Guid != _listValue.Guid && 
                    listValue.Value != null &&
                    _listValue.Value != null &&
                    !string.IsNullOrEmpty(listValue.Value as string) &&
                    !string.IsNullOrEmpty(_listValue.Value as string) &&
                    listValue.Value.ToString() == _listValue.Value.ToString())
				{
					return listValue;
				}
			}
			return null;
		}

		/// <summary>
		/// Given a list of list values, returns a generic list of name value pairs. The key is the display text
		/// </summary>
		/// <param name="_listValues">The list values to convert to name value pairs</param>
		/// <returns>A generic list of name value pairs</returns>
		public static ICollection GetNamedList(IEnumerable<ListValue> _listValues)
		{
			var namedList = new List<NameValueParameter<ListValue>>();
			foreach (var listValue in _listValues)
			{
				namedList.Add(new NameValueParameter<ListValue>(listValue.Value.ToString(), listValue));
			}
			return namedList;
		}

		private static void OnListValueUpdated(ListValue _listValue)
		{
			if (ListValueUpdated != null)
			{
				// The class is static, so these events are raised with a null sender.
				ListValueUpdated(null, new ListValueUpdatedEventArgs(_listValue));
			}
		}
		
		private static void OnListValueMerged(ListValue _primaryListValue, ListValue _secondaryListValue)
		{
			if (ListValueMerged != null)
			{
				ListValueMerged(null, new ListValueMergedEventArgs(_primaryListValue, _secondaryListValue));
			}
		}

		public static void OnListTypeUpdated(object sender, ListType _listType)
		{
			if (ListTypeUpdated != null)
			{
				ListTypeUpdated(sender, new ListTypeUpdatedEventArgs(_listType));
			}
		}

		/// <summary>
		/// Returns true when a listener cancelled; with no listeners the merge always goes ahead.
		/// </summary>
		private static bool OnListValueMerging()
		{
			if (ListValueMerging != null)
			{
				var arg = new CancelEventArgs();
				ListValueMerging(null, arg);
				return arg.Cancel;
			}
			return false;
		}

		public static BiomeDictionary<ListValue> GetAllListValues(Guid _listTypeGuid)
		{
			return GetListManager().GetListValuesByType(_listTypeGuid);
		}

		/// <summary>
		/// Returns the column after _searchGuid by SequenceNumber. With no search Guid it returns
		/// the first column in dictionary order, unsorted. When the search Guid is the last column
		/// or is absent, it builds a new column that is not added to _columns.
		/// </summary>
		public static ListTypeColumn GetNextListTypeColumn(BiomeDictionary<ListTypeColumn> _columns, Guid? _searchGuid)
		{
			bool foundSearchGuid = false;
			int lastSequenceNumber = -1;
			if (_searchGuid.IsNullOrEmpty() && _columns.Count > 0)
			{
				return _columns.GetList()[0];
			}
			foreach (var listTypeColumn in ListHelper.GetListSortedBySequence(_columns))
			{
				lastSequenceNumber = listTypeColumn.SequenceNumber;
				if (foundSearchGuid)
				{
					return listTypeColumn;
				}
				if (listTypeColumn.Guid == _searchGuid)
				{
					foundSearchGuid = true;
				}
			}
			// Sequences 0,1,2 give a new column with sequence 3 named "Column4"; with no columns
			// it is sequence 0, "Column1".
			int newSequenceNumber = lastSequenceNumber + 1;
			var newListTypeColumn = new ListTypeColumn
										{
											Name = string.Format(DEFAULT_COLUMN_NAME, newSequenceNumber + 1),
											SequenceNumber = newSequenceNumber
										};
			return newListTypeColumn;
		}
	}
}
