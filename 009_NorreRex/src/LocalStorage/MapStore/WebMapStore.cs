#region IMports

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.LocalStorage.LocalStorage;
using NorreRex.Objects;


#endregion

namespace NorreRex.LocalStorage.MapStore
{
    public class WebMapStore : AbstractMapStore
    {
        #region Constructors
        public WebMapStore(string archiveUrl)
        {
            Construct(archiveUrl);
        }
        public WebMapStore()
        {
            Construct(null);
        }
        private void Construct(string archiveUrl)
        {
            // An empty URL falls back to the MapStoreUrl setting. The tile timeout defaults to
            // 3000 when the MapTileTimeout setting is absent.
            if (string.IsNullOrEmpty(archiveUrl))
                archiveUrl = Config.GetSettingValue("MapStoreUrl");

            var _qs = "";
            var _timeout = Config.GetIntegerValue("MapTileTimeout", 3000);

            string _res = Config.GetSettingValue("MapResolution");
            // The MapResolution setting is passed on only when it is set, as the query string
            // "Res=<value>".
            if (!string.IsNullOrEmpty(_res))
                _qs = $"Res={_res}";

            MAsm = new WebStorageMedium { Url = archiveUrl, QueryString = _qs, Timeout = _timeout };
        }
        #endregion

        /// <summary>
        /// Add Tile implementation of the abstract class instance - note that
        /// this implementation of the AbstractMapStore class will not implement
        /// add tile.
        /// </summary>
        /// <param name="tileName">The name of the tile to be added.</param>
        /// <param name="tileImage">The bitmap of the image to add.  Note
        /// that the underlying web provider does not accept adding tiles.</param>
        public override void AddTile(string tileName, System.Drawing.Bitmap tileImage)
        {
            // Adding a tile to the web store always throws.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The web service store needs the .tile extension
        /// on the end of the received tile name to really get the tile.
        /// </summary>
        /// <param name="tileName">The original tile name.</param>
        /// <returns>Transformed tile name.</returns>
        protected override string AdjustTileName(string tileName)
        {
            // The suffix is added only to the lookup name; GetTile still uses the unsuffixed name
            // to decide the zoom level.
            return tileName + ".tile";
        }

        protected override int? GetMinZoom()
        {
            return 1;
        }

        protected override void SetMinZoom(int _nZoom)
        {
            // Every setter on this store throws, so the base property setters throw here after
            // their cache has already been updated.
            throw new System.NotSupportedException();
        }

        protected override int? GetMaxZoom()
        {
            // The zoom range is fixed at 1 to 16, so names longer than 16 characters are
            // approximated locally from their level-16 ancestor.
            return 16;
        }

        protected override void SetMaxZoom(int _nZoom)
        {
            throw new System.NotSupportedException();
        }

        protected override int? GetEPSGNumber()
        {
            // Returning null makes the base EPSGNumber log a failure and use 4326.
            return null;
        }

        protected override void SetEPSGNumber(int _nEPSG)
        {
            throw new System.NotSupportedException();
        }

        protected override TileType? GetTileType()
        {
            return TileType.RasterizedVector;
        }

        protected override void SetTileType(TileType _ttType)
        {
            throw new System.NotSupportedException();
        }

        protected override string GetStoreName()
        {
            return "Online Maps Beta (Connection Required)";
        }

        protected override void SetStoreName(string _strName)
        {
            throw new System.NotSupportedException();
        }

        protected override string GetOwner()
        {
            return "Northwind Cartography";
        }

        protected override void SetOwner(string _strName)
        {
            throw new System.NotSupportedException();
        }

        protected override Position GetCenter()
        {
            return null;
        }

        protected override void SetCenter(Position _position)
        {
            throw new System.NotSupportedException();
        }
    }
}
