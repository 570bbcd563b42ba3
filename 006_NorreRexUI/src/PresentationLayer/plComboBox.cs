using System;
using System.Collections.Generic;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Enums;
using NorreRex.Controllers;
using NorreRex.Helpers;
using DevExpress.XtraEditors;

namespace NorreRex.UI.PresentationLayer
{
	/// <summary>
	/// NorreRex Presenation Layer Class for Custom ComboBox work.
	/// </summary>
	public static class plComboBox
	{
		/// <summary>
		/// Method to setup the comboBox for Tristates - ViewState in the NorreRex.
		/// </summary>
		/// <param name="_comboBox">The comboBox to setup for Tristate.ViewState.</param>
		public static void SetupViewStateComboBox(ComboBoxEdit _comboBox)
		{
			// Items are appended without clearing, so calling this twice lists each state twice.
			List<NameValueParameter<Tristate>> list = new List<NameValueParameter<Tristate>>();
			list.Add(new NameValueParameter<Tristate>("Not Viewed", Tristate.False));
			list.Add(new NameValueParameter<Tristate>("Viewed", Tristate.True));
			_comboBox.Properties.Items.AddRange(list);
		}
		/// <summary>
		/// Method to setup the comboBox for Tristates - EditState in the NorreRex.
		/// </summary>
		/// <param name="_comboBox">The comboBox to setup for ObjectState.EditState.</param>
		public static void SetupEditStateComboBox(ComboBoxEdit _comboBox)
		{
			// Cleared first so repeated calls do not duplicate the entries.
			_comboBox.Properties.Items.Clear();
			List<NameValueParameter<ObjectState>> list = new List<NameValueParameter<ObjectState>>();
			list.Add(new NameValueParameter<ObjectState>("Creating", ObjectState.Creating));
			list.Add(new NameValueParameter<ObjectState>("Editing", ObjectState.Editing));
			_comboBox.Properties.Items.AddRange(list);
		}

		/// <summary>
		/// Method to check the Items collection of the comboBox against a value of T.
		/// Where the NameValueParameter<T>.Value == T, Set the SelectedItem of the comboBox.
		/// </summary>
		/// <typeparam name="T">The type of Value in the NameValueParameters.</typeparam>
		/// <param name="_comboBox">The comboBox to setup for default value T.</param>
		/// <param name="_value">The Value T to check and set.</param>
		public static void SetDefaultValue<T>(ComboBoxEdit _comboBox, T _value)
		{
			foreach (object obj in _comboBox.Properties.Items)
			{
				if (obj is NameValueParameter<T>)
				{
					NameValueParameter<T> nvp = obj as NameValueParameter<T>;
					// Throws if an item's Value is null, because Equals is called on it.
					if (nvp.Value.Equals(_value))
					{
						_comboBox.SelectedItem = nvp;
						return;
					}
				}
			}
			// With no matching item, the first item is selected.
			_comboBox.SelectedIndex = 0;
		}
	}//End of Class: plComboBox
}//End of Namespace: NorreRex.UI.PresentationLayer
