/*
 * Extension helpers for DevExpress ComboBoxEdit controls whose items are NameValueParameter
 * wrappers. AddNameValueParameter fills the list, the SetSelected methods scan Properties.Items
 * for a matching wrapper, and the getters unwrap SelectedItem back to its Value.
 */
namespace NorreRex.UI.Helpers
{
    public static class ComboBoxHelper
    {
        /// <summary>
        /// Returns default(T) when nothing is selected, because a null SelectedItem fails the is
        /// test, and also when the selection is of another type.
        /// </summary>
        public static T GetSelectedValue<T>(DevExpress.XtraEditors.ComboBoxEdit _comboBox)
        {
            if (_comboBox.SelectedItem is T)
                return (T)_comboBox.SelectedItem;

            return default(T);
        }

        public static T GetSelectedNameValueParametersValue<T>(this DevExpress.XtraEditors.ComboBoxEdit _comboBox)
        {
            NorreRex.Objects.NameValueParameter<T> nvp;

            nvp = GetSelectedValue<NorreRex.Objects.NameValueParameter<T>>(_comboBox);

            if (nvp != null)
                return nvp.Value;

            return default(T);
        }

        public static void AddNameValueParameter<T>(this DevExpress.XtraEditors.ComboBoxEdit _comboBoxEdit, T _value)
            where T : NorreRex.Interfaces.INamedObject
        {
            NorreRex.Objects.NameValueParameter<T> nvp;
            // The wrapper pairs the object's Name with the object itself, which the getters later
            // hand back as Value.
            nvp = new NorreRex.Objects.NameValueParameter<T>(_value.Name, _value);
            _comboBoxEdit.Properties.Items.Add(nvp);
        }
        public static void SetSelectedNameValueParamertsValueByGuid<T>(this DevExpress.XtraEditors.ComboBoxEdit _comboBox, T _value)
            where T : NorreRex.Interfaces.IBiomeObject
        {
            // Items are checked in list order, and only the first wrapper with a matching Guid is
            // selected. If none match, the current selection is left unchanged.
            foreach (object obj in _comboBox.Properties.Items)
            {
                if (obj is NorreRex.Objects.NameValueParameter<T>)
                {
                    NorreRex.Objects.NameValueParameter<T> nvp = (NorreRex.Objects.NameValueParameter<T>)obj; // typed for compiler
                    if (nvp.Value.Guid == _value.Guid)
                    {
                        _comboBox.SelectedItem = nvp;
                        return;
                    }
                }
            }
        }
        public static void SetSelectedNameValueParamertsValueByValue<T>(this DevExpress.XtraEditors.ComboBoxEdit _comboBox, T _value)
        {
            foreach (object obj in _comboBox.Properties.Items)
            {
                if (obj is NorreRex.Objects.NameValueParameter<T>)
                {
                    NorreRex.Objects.NameValueParameter<T> nvp = (NorreRex.Objects.NameValueParameter<T>)obj; // typed for compiler
                    // Matching uses the value's Equals, so for a class without an override this
                    // compares references rather than contents.
                    if (nvp.Value.Equals(_value))
                    {
                        _comboBox.SelectedItem = nvp;
                        return;
                    }

                }
            }
        }

        public static void SetupComboBox(this DevExpress.XtraEditors.ComboBoxEdit _comboBoxEdit)
        {
            // DisableTextEditor blocks typed input, so the value can only come from picking an
            // item in the list.
            _comboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
        }
    }

}
