/*
 * A DevExpress combo box that lists a client's item types, each wrapped so the list shows its
 * name, and hands back the selected ItemType; loadClient fills the list and getSelectedItemType
 * reads the choice.
 */
using System.ComponentModel;
using NorreRex.Objects;
using DevExpress.XtraEditors;

namespace NorreRex.UI.InterfaceLayer
{
    public class ItemTypeComboBoxEdit : ComboBoxEdit
    {
        /// <summary>
        /// Wraps an ItemType so the combo box displays its Name through ToString while keeping the
        /// object for retrieval.
        /// </summary>
        public class ItemTypeWrapper
        {
            public ItemType ItemType { get; private set; }
 
            public ItemTypeWrapper(ItemType it)
            {
                ItemType = it;
            }

            public override string ToString()
            {
                return ItemType.Name;
            }
        }


        private IContainer components;


        public ItemTypeComboBoxEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Skips InitializeComponent, so components stays null and Dispose has nothing extra to
        /// release.
        /// </summary>
        public ItemTypeComboBoxEdit(Client client)
        {
            loadClient(client);
        }

        public void loadClient(Client client)
        {
            loadClient(client, false);
        }

        public void loadClient(Client client, bool loadInactives)
        {
            if (client != null)
            {
                // Inactive item types are skipped unless loadInactives is true; a null client
                // instead puts an error message in the edit text.
                foreach (ItemType itemType in client.ChildDocumentTypes.Values)
                {
                    //only load active item types, unless specified otherwise
                    if(itemType.Active || loadInactives)
                        Properties.Items.Add(new ItemTypeWrapper(itemType));
                }
            }
            else
            {
                Text = "Unable to load client data";
            }
        }

        public ItemType getSelectedItemType()
        {
            if (SelectedItem != null)
            {
                // The cast gives null when the selected item is not an ItemTypeWrapper, and the
                // method then returns null.
                ItemTypeWrapper itw = SelectedItem as ItemTypeWrapper;

                if (itw != null)
                    return itw.ItemType;
            }

            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
