/*
 * Holds one grid row for an asset type and inspection with create, edit, view and selected flags,
 * showing the type name tagged with its parent when one is set.
 */
namespace NorreRex.UI.InterfaceLayer.GridView
{
    public class flatData
    {
        public string AssetType
        {
            get 
            {
                if (parent == "") return _assetType;
                // With _assetType "Pump" and parent "Station", this returns "Pump (Child of
                // Station)".
                return string.Format("{0} (Child of {1})", _assetType, parent);
            }
            set { _assetType = value; }
        }
        private string _assetType;
        
        public bool create { get; set; }
        public bool edit { get; set; }
        public bool view { get; set; }
        public string inspectionName { get; set; }
        public bool selected { get; set; }

        private int numAssets { get; set; }

        private string parent { get; set; }

        public flatData()
        {
            create = false;
            edit = false;
            view = false;
            // An empty parent marks a top-level row, so AssetType returns the bare name.
            parent = "";
        }

        public flatData(string _parent)
            : this()
        {
            parent = _parent;
        }
    }
}
