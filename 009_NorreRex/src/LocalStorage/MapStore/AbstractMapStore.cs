#region Imports
using System;
using System.Drawing;

using NorreRex.Helpers;
using NorreRex.Enums;
using NorreRex.LocalStorage.LocalStorage;
using NorreRex.Objects;
#endregion

namespace NorreRex.LocalStorage.MapStore
{
    /// <summary>
    /// Abstract class implementing map store defined types.
    /// </summary>
    public abstract class AbstractMapStore : IDisposable
    {

        #region Methods

        /// <summary>
        /// Returns the requested tile from the map store.
        /// </summary>
        /// <param name="_tileName">The name of the requested file.</param>
        /// <returns>A bitmap of the requested tile.</returns>
        public virtual Bitmap GetTile(string _tileName)
        {
            // A null name drops through every branch and returns null, so no lookup or artificial
            // tile is attempted.
            if (_tileName != null)
            {
                string _requestedName = _tileName;
                // The name length is used as the zoom level, one character per level, so a name no
                // longer than MaxZoom is read directly from the store.
                if (_tileName.Length <= MaxZoom)
                {
                    // The adjusted name is used only for the store lookup; _requestedName keeps
                    // the caller's length for the check below.
                    _tileName = AdjustTileName(_tileName);
                    Bitmap _tile = MAsm.GetBitmap(_tileName);
                    if (_tile != null)
                    {
                        // A 1x1 bitmap stands for a solid-colour tile and is stretched to a full
                        // TILE_WIDTH by TILE_HEIGHT tile of that pixel's colour.
                        if (_tile.Height == 1 && _tile.Width == 1)
                        {
                            var _color = _tile.GetPixel(0, 0);
                            return FoundationImageHelper.CreateBitmap(GeoHelper.TILE_WIDTH, GeoHelper.TILE_HEIGHT, _color.ToArgb());
                        }
                        else
                            return _tile;
                    }
                }
                // Names deeper than the store's maximum zoom are approximated from their stored
                // ancestor. MaxZoom is -1 when there is no medium, which fails this test.
                if (MaxZoom > 0 && _requestedName.Length > MaxZoom)
                {
                    return GenerateArtificialTile(_tileName);
                }
            }
            return null;
        }

        /// <summary>
        /// Adjust the tilename for access to the internal map store.
        /// </summary>
        /// <param name="_tileName">Requested tile name with respect to store.</param>
        /// <returns>Adjusted tile name with respect to the internal store.</returns>
        protected virtual string AdjustTileName(string _tileName)
        {
            return _tileName;
        }

        /// <summary>
        /// Generate an artificial tile from the maximum resolution of the store and
        /// a string.
        /// </summary>
        /// <param name="_tileName">Long tilename to generate an artificial tile for.</param>
        /// <returns>A new tile that approximates the true tile.</returns>
        protected Bitmap GenerateArtificialTile(string _tileName)
        {
            Rectangle _destRect;
            try
            {
                // A name of one character has no parent to crop from, so it falls through to null.
                if (!String.IsNullOrEmpty(_tileName) && _tileName.Length > 1)
                {
                    // The parent is the prefix at the deepest stored zoom. For example, with
                    // MaxZoom 3 the name "0213" has the parent "021".
                    var _length = _tileName.Length > MaxZoom ? MaxZoom : _tileName.Length;
                    var _parentName = _tileName.Substring(0, _length);
                    // The parent tile is disposed after it is copied into the new bitmap, so the
                    // returned tile never shares the parent's image.
                    using (Bitmap _parentTile = GetTile(_parentName))
                    {
                        if (_parentTile != null)
                        {
                            var _sourceRect = new Rectangle(0, 0, _parentTile.Width, _parentTile.Height);
                            _destRect = new Rectangle(0, 0, _parentTile.Width, _parentTile.Height);
                            var _index = MaxZoom;
                            // Each character past MaxZoom picks one quarter of the current source
                            // rectangle: 0 is top-left, 1 top-right, 2 bottom-left and 3
                            // bottom-right. For a 256x256 parent, "1" then "2" gives a 128x128
                            // crop at (128,0) and then a 64x64 crop at (128,64).
                            while (_index < _tileName.Length)
                            {
                                switch (_tileName[_index])
                                {
                                    case '0':
                                        _sourceRect = new Rectangle(_sourceRect.X, _sourceRect.Y, _sourceRect.Width / 2, _sourceRect.Height / 2);
                                        break;

                                    case '1':
                                        _sourceRect = new Rectangle(_sourceRect.X + _sourceRect.Width / 2, _sourceRect.Y, _sourceRect.Width / 2,
                                            _sourceRect.Height / 2);
                                        break;

                                    case '2':
                                        _sourceRect = new Rectangle(_sourceRect.X, _sourceRect.Y + _sourceRect.Height / 2, _sourceRect.Width / 2,
                                            _sourceRect.Height / 2);
                                        break;

                                    case '3':
                                        _sourceRect = new Rectangle(_sourceRect.X + _sourceRect.Width / 2, _sourceRect.Y + _sourceRect.Height / 2,
                                            _sourceRect.Width / 2, _sourceRect.Height / 2);
                                        break;

                                    default:
                                        // Any character other than 0 to 3 aborts the crop; the
                                        // catch logs it and the method returns null.
                                        throw new Exception("Unknown tile name format: " + _tileName);
                                }
                                _index += 1;
                            }
                            var _tile = FoundationImageHelper.CreateBitmap(_parentTile.Width, _parentTile.Height);
                            // The chosen crop is scaled up to fill the whole parent-sized tile.
                            FoundationImageHelper.DrawImage(_parentTile, _tile, _sourceRect, _destRect);
                            return _tile;
                        }
                    }
                }
            }
            catch (Exception _exc)
            {
                // Failures are logged and swallowed, so callers only ever see a null tile.
                TraceFileHelper.Exception(_exc);
            }
            return null;
        }

        #endregion

        #region Fields

        private int? m_EPSGNumber;
        private string m_Name;
        private string m_Owner;
        private TileType? m_TileType;
        private int? m_MinZoom;
        private int? m_MaxZoom;
        private bool m_Disposed;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the GetMinZoom immplementation of the abstract class instance.
        /// </summary>
        /// <returns>The min zoom property.</returns>
        protected abstract int? GetMinZoom();
        /// <summary>
        /// Sets the SetMinZoom immplementation of the abstract class instance.
        /// </summary>
        /// <param name="_nZoom">The min zoom level.</param>
        protected abstract void SetMinZoom(int _nZoom);

        /// <summary>
        /// Gets the GetMaxZoom immplementation of the abstract class instance.
        /// </summary>
        /// <returns>The max zoom property.</returns>
        protected abstract int? GetMaxZoom();
        /// <summary>
        /// Sets the SetMaxZoom immplementation of the abstract class instance.  Note that this is
        /// not normally used by applications.
        /// </summary>
        /// <param name="_nZoom">The max zoom level.</param>
        protected abstract void SetMaxZoom(int _nZoom);

        /// <summary>
        /// Gets the Geographical center.
        /// </summary>
        /// <returns>The position of the center of the map store.</returns>
        protected abstract Position GetCenter();

        /// <summary>
        /// Sets the Geographical center.
        /// </summary>
        protected abstract void SetCenter(Position _position);

        /// <summary>
        /// Gets the GetEPSGNumber immplementation of the abstract class instance.
        /// </summary>
        /// <returns>The EPSG number property.</returns>
        protected abstract int? GetEPSGNumber();
        /// <summary>
        /// Sets the SetEPSGNumber immplementation of the abstract class instance.  Note that this is
        /// not normally used by applications.
        /// </summary>
        /// <param name="_nEPSG">The EPSG number.</param>
        protected abstract void SetEPSGNumber(int _nEPSG);

        /// <summary>
        /// Gets the GetTileType immplementation of the abstract class instance.
        /// </summary>
        /// <returns>The tile type property.</returns>
        protected abstract TileType? GetTileType();
        /// <summary>
        /// Sets the SetTileType immplementation of the abstract class instance.  Note that this is
        /// not normally used by applications.
        /// </summary>
        /// <param name="_ttType">The tile type.</param>
        protected abstract void SetTileType(TileType _ttType);

        /// <summary>
        /// Gets the store name.
        /// </summary>
        /// <returns>The stored proper store name.</returns>
        protected abstract string GetStoreName();
        /// <summary>
        /// Sets the store name.
        /// </summary>
        /// <param name="_strName">The store name.</param>
        protected abstract void SetStoreName(string _strName);

        /// <summary>
        /// Gets the store owner
        /// </summary>
        /// <returns>The stored proper store owner.</returns>
        protected abstract string GetOwner();
        /// <summary>
        /// Sets the store owner
        /// </summary>
        /// <param name="_strName">The store owner.</param>
        protected abstract void SetOwner(string _strName);
        #endregion

        #region Fields
        protected AbstractStorageMedium MAsm;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the cached zoom levels as unknown.
        /// </summary>
        internal AbstractMapStore()
        {
            // A null value means the level has not been read yet, so the first get reads it from
            // the store.
            m_MinZoom = null;
            m_MaxZoom = null;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Implementation of minimum zoom level.
        /// </summary>
        public virtual int MinZoom
        {
            // The value is read from the store once and then cached. It is -1 when there is no
            // medium, and falls back to 1 if the store has no value.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_MinZoom == null)
                {
                    m_MinZoom = GetMinZoom();
                    if (m_MinZoom == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get min zoom level from the map store."));
                        m_MinZoom = 1;
                    }
                }
                return (int)m_MinZoom;
            }
            // The cache is set before the store write, so the cache keeps the new value even if
            // the write throws.
            set
            {
                m_MinZoom = value;
                SetMinZoom(value);
            }
        }

        /// <summary>
        /// Implemented maximum zoom property
        /// </summary>
        public virtual int MaxZoom
        {
            // The value is cached like MinZoom. GetTile treats it as the deepest stored zoom, so
            // the fallback of 1 sends every longer name to approximation.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_MaxZoom == null)
                {
                    m_MaxZoom = GetMaxZoom();
                    if (m_MaxZoom == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get max zoom level from the map store."));
                        m_MaxZoom = 1;
                    }
                }
                return (int)m_MaxZoom;
            }
            set
            {
                m_MaxZoom = value;
                SetMaxZoom(value);
            }
        }

        /// <summary>
        /// Geographical center (Position)
        /// </summary>
        public virtual Position MapCenter
        {
            get { return GetCenter(); }
            set { SetCenter(value); }
        }

        /// <summary>
        /// Implemented EPSG number property.
        /// </summary>
        public virtual int EPSGNumber
        {
            // The value is read from the store once and cached. It is 4326 when the store gives
            // none and -1 when there is no medium.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_EPSGNumber == null)
                {
                    m_EPSGNumber = GetEPSGNumber();
                    if (m_EPSGNumber == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get EPSG Number the map store.  Assuming 4326."));
                        m_EPSGNumber = 4326;
                    }
                }
                return (int)m_EPSGNumber;
            }
            set
            {
                m_EPSGNumber = value;
                SetEPSGNumber(value);
            }
        }

        /// <summary>
        /// Implemented TileType
        /// </summary>
        public virtual TileType TileType
        {
            // RasterizedVector is returned both with no medium and when the store gives no value.
            get
            {
                if (MAsm == null)
                    return TileType.RasterizedVector;

                if (m_TileType == null)
                {
                    TileType? _tilereturn = GetTileType();
                    if (_tilereturn == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get TileType the map store.  Assuming Rasterized Vector."));
                        m_TileType = TileType.RasterizedVector;
                    }
                    else
                        m_TileType = _tilereturn;
                }
                return (TileType)m_TileType;
            }
            set
            {
                m_TileType = value;
                SetTileType(value);
            }
        }

        /// <summary>
        /// Implement Map store name.
        /// </summary>
        public virtual string Name
        {
            // A null name is not cached, so the store is asked again on each get until it returns
            // a value.
            get
            {
                if (MAsm == null)
                    return null;

                if (m_Name == null)
                {
                    m_Name = GetStoreName();
                }
                return m_Name;
            }
            set
            {
                m_Name = value;
                SetStoreName(value);
            }
        }

        /// <summary>
        /// Implemented Map owner property.
        /// </summary>
        public virtual string Owner
        {
            get
            {
                if (MAsm == null)
                    return null;

                if (m_Owner == null)
                {
                    m_Owner = GetOwner();
                }
                return m_Owner;
            }
            set
            {
                m_Owner = value;
                SetOwner(value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Disposed implementation.
        /// </summary>
        public void Dispose()
        {
            // The flag makes a second Dispose a no-op. MAsm must be set by then, because it is
            // dereferenced without a check.
            if (!m_Disposed)
            {
                m_Disposed = true;
                MAsm.Dispose();
            }
        }

        /// <summary>
        /// Abstract implementation of AddTile for abstract class instance.
        /// </summary>
        public abstract void AddTile(string _tileName, Bitmap _tileImage);

        #endregion
    }
}
