using System.Collections.Generic;

namespace NorreRex.UI.InterfaceLayer.GridView
{
    public class AssetType
    {
        /// <summary>
        /// Name of the asset type
        /// </summary>
        public string name { get; private set; }

        /// <summary>
        /// List of the child asset types of this asset type
        /// </summary>
        public List<AssetType> children { get; set; }

        /// <summary>
        /// Number of assets of this asset type
        /// </summary>
        public int numberOfAssets;

        /// <summary>
        /// List of the inspections related to this asset type
        /// </summary>
        public List<InspectionInstance> inspections { get; private set; }

        public AssetType(string _name)
        {
            name = _name;
            // Every new type reports 32 assets until this public field is overwritten.
            numberOfAssets = 32;
            // Both lists start empty, so callers can add without null checks; children may be
            // replaced later, inspections cannot.
            children = new List<AssetType>();
            inspections = new List<InspectionInstance>();
        }
    }
}
