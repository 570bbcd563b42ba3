#region Imports

using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using NorreRex.Helpers;
using NorreRex.Enums;
using NorreRex.LocalStorage.LocalStorage;
using NorreRex.Objects;
using NorreRex.Security;

#endregion

namespace NorreRex.LocalStorage.MapStore
{
    /// <summary>
    /// Implementation of the AbstractMapStore for Biome archive based
    /// map stores.
    /// </summary>
    public class ArchiveMapStore : AbstractMapStore
    {
        #region Constructors
        public ArchiveMapStore(string _archivePath)
        {
            Construct(_archivePath, false);
        }
        public ArchiveMapStore(string _archivePath, bool _forceInsertMode)
        {
            Construct(_archivePath, _forceInsertMode);
        }
        public ArchiveMapStore()
        {
            Construct(null, false);
        }

        /// <summary>
        /// With no path, the directory and file name come from the MapStorePath and
        /// MapStoreFileName settings. A relative directory is then rooted at the application path.
        /// </summary>
        private void Construct(string _archivePath, bool _forceInsertMode)
        {
            string _path;
            string _filename;

            if (string.IsNullOrEmpty(_archivePath))
            {
                _path = Path.Combine(FileSystem.GetApplicationPath(), Config.GetSettingValue("MapStorePath"));
                _filename = Config.GetSettingValue("MapStoreFileName");
            }
            else
            {
                _path = Path.GetDirectoryName(_archivePath);
                _filename = Path.GetFileName(_archivePath);
            }

            if (!Path.IsPathRooted(_path))
                _path = Path.Combine(FileSystem.GetApplicationPath(), _path);

            // Existence is checked before the medium is created, so the result reflects the disk
            // before this store touches the file.
            var _fileexists = File.Exists(Path.Combine(_path, _filename));
            MAsm = new BiomeArchiveStorageMedium {RepositoryDirectory = _path, RepositoryFileName = _filename, CompressionLevel = 0, ForceInsert = _forceInsertMode};
            // A new archive gets one filler entry so the file exists before any metadata is
            // written to it.
            if (!_fileexists)
            {
                // Ensure at least one file in archive.  This Garbage ensures
                // that the archive gets created .. to set properties.
                var _data = RandomString.getRandomArray(1000);
                MAsm.PersistData(_data, "__Garbage__");
            }
            Filename = _filename;
        }
        #endregion

        #region Properties
        public string Filename { get; private set; }

        /// <summary>
        /// Gets or sets whether the underlying archive is read-only.
        /// </summary>
        public bool Readonly
        {
            // Readonly casts MAsm, so it only works while the medium is a
            // BiomeArchiveStorageMedium.
            get { return ((BiomeArchiveStorageMedium)MAsm).Readonly; }
            set { ((BiomeArchiveStorageMedium)MAsm).Readonly = value; }
        }

        /// <summary>
        /// Tile names are derived from the Microsoft algorithm
        /// </summary>
        /// <param name="_tileName">The name of the tile to be saved.</param>
        /// <param name="_color">The solid color tile.</param>
        public void AddTile(string _tileName, Color _color)
        {
            // A colour tile is stored as the 4 bytes of its ARGB value, not as an image. GetTile
            // turns these bytes back into a filled bitmap.
            var _pixel = System.BitConverter.GetBytes(_color.ToArgb());
            MAsm.PersistFile(_pixel, _tileName, BiomeArchive.FileType.ColorBytes, DateTime.Now);
        }

        /// <summary>
        /// Add Tile implementation of the abstract class instance.  This should save the
        /// file to the repository.
        /// </summary>
        /// <param name="_tileName">Name of tile to be added.</param>
        /// <param name="_tileImage">Tile image to be archived.</param>
        public override void AddTile(string _tileName, Bitmap _tileImage)
        {
            using (var _stream = new MemoryStream())
            {
                FoundationImageHelper.SaveToStream(_tileImage, _stream);
                MAsm.PersistFile(_stream, _tileName, BiomeArchive.FileType.MapTile, DateTime.Now);
            }
        }

        /// <summary>
        /// Add Tile implementation of the abstract class instance.  This should save the
        /// file to the repository.
        /// </summary>
        /// <param name="_tileImage">Tile image to be archived.</param>
        /// <param name="_tileName">Name of tile to be added.</param>
        /// <param name="_imageFormat">The requested image format for the tile.</param>
        public void AddTile(string _tileName, Bitmap _tileImage, NorreRex.Helpers.ImageFormat _imageFormat)
        {
            using (var _stream = new MemoryStream())
            {
                // The tile is saved in the given format with a quality argument of 100, rather
                // than the default used by the other overload.
                FoundationImageHelper.SaveToStream(_tileImage, _stream, _imageFormat, 100);
                MAsm.PersistFile(_stream, _tileName, BiomeArchive.FileType.MapTile, DateTime.Now);
            }
        }

        /// <summary>
        /// If the Map was indexed in reverse, this function will sort it in
        /// reverse, fixing the indexes.
        /// </summary>
        public void Sort()
        {
            if (MAsm != null)
            {
                MAsm.Sort();
            }
        }

        /// <summary>
        /// These fields are caches and follow the same rule as the base class: null means the value
        /// has not been read yet.
        /// </summary>
        private double? m_MinimumY;
        private double? m_MaximumY;
        private double? m_MinimumX;
        private double? m_MaximumX;
        private double? m_MaximumZoomLevelResolution;
        private Position m_Center;

        private const string STORE_EPSG_NUMBER = "MAP_EPSG_NUMBER";
        private const string STORE_NAME = "MAP_NAME";
        private const string STORE_OWNER = "MAP_OWNER";
        private const string STORE_TYPE = "MAP_TYPE";
        private const string STORE_MIN_ZOOM = "MIN_MAP_ZOOM";
        private const string STORE_MAX_ZOOM = "MAX_MAP_ZOOM";
        private const string STORE_MIN_X = "MAP_MIN_X";
        private const string STORE_MAX_X = "MAP_MAX_X";
        private const string STORE_MIN_Y = "MAP_MIN_Y";
        private const string STORE_MAX_Y = "MAP_MAX_Y";
        private const string STORE_MAX_ZOOM_RESOLUTION = "MAP_MAX_ZOOM_RESOLUTION";
        private const string STORE_CENTER_X = "MAP_CENTER_X";
        private const string STORE_CENTER_Y = "MAP_CENTER_Y";

        /// <summary>
        /// Implemented MinimumX property for implementation of Maps.
        /// </summary>
        public virtual double MinimumX
        {
            // The value falls back to -180 when there is no stored value. The logged message
            // mentions the max zoom level even though this is the X bound.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_MinimumX == null)
                {
                    m_MinimumX = MAsm.getDouble(STORE_MIN_X);
                    if (m_MinimumX == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get max zoom level from the map store."));
                        m_MinimumX = -180;
                    }
                }
                return (double)m_MinimumX;
            }
            set
            {
                m_MinimumX = value;
                this.MAsm.persistDouble(value, STORE_MIN_X);
            }
        }

        /// <summary>
        /// Implemented maximum zoom level resolution property for implementation of Maps.
        /// </summary>
        public virtual double MaxZoomLevelResolution
        {
            // The value falls back to 0 when there is no stored value.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_MaximumZoomLevelResolution == null)
                {
                    m_MaximumZoomLevelResolution = GetMaxZoomLevelResolution();
                    if (m_MaximumZoomLevelResolution == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get Max Zoom Level Resolution the map store.  Assuming 4326."));
                        m_MaximumZoomLevelResolution = 0;
                    }
                }
                return (double)m_MaximumZoomLevelResolution;
            }
            set
            {
                m_MaximumZoomLevelResolution = value;
                SetMaxZoomLevelResolution(value);
            }
        }

        /// <summary>
        /// Implemented MaximumX property for implementation of Map.
        /// </summary>
        public virtual double MaximumX
        {
            // The value falls back to 180 when there is no stored value.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_MaximumX == null)
                {
                    m_MaximumX = MAsm.getDouble(STORE_MAX_X);
                    if (m_MaximumX == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get max zoom level from the map store."));
                        m_MaximumX = 180;
                    }
                }
                return (double)m_MaximumX;
            }
            set
            {
                m_MaximumX = value;
                this.MAsm.persistDouble(value, STORE_MAX_X);
            }
        }

        /// <summary>
        /// Implemented MinimumY property to the Map object.
        /// </summary>
        public virtual double MinimumY
        {
            // The value falls back to -90 when there is no stored value.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_MinimumY == null)
                {
                    m_MinimumY = MAsm.getDouble(STORE_MIN_Y);
                    if (m_MinimumY == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get max zoom level from the map store."));
                        m_MinimumY = -90;
                    }
                }
                return (double)m_MinimumY;
            }
            set
            {
                m_MinimumY = value;
                this.MAsm.persistDouble(value, STORE_MIN_Y);
            }
        }

        /// <summary>
        /// Implemented MaximumY property the Map object.
        /// </summary>
        public virtual double MaximumY
        {
            // The value falls back to 90 when there is no stored value.
            get
            {
                if (MAsm == null)
                    return -1;

                if (m_MaximumY == null)
                {
                    m_MaximumY = MAsm.getDouble(STORE_MAX_Y);
                    if (m_MaximumY == null)
                    {
                        TraceFileHelper.Exception(new Exception("Failed to Get max zoom level from the map store."));
                        m_MaximumY = 90;
                    }
                }
                return (double)m_MaximumY;
            }
            set
            {
                m_MaximumY = value;
                this.MAsm.persistDouble(value, STORE_MAX_Y);
            }
        }

        /// <summary>
        /// Get the minimum zoom level from the archive.
        /// </summary>
        /// <returns>Minimum Zoom Level as found in the "min_map_zoom" entry
        /// within the archive.</returns>
        protected override int? GetMinZoom()
        {
            return MAsm.getInt(STORE_MIN_ZOOM);
        }

        /// <summary>
        /// Sets the minimum zoom level of a valid tile within the map?
        /// </summary>
        /// <param name="_nZoom">Minimum Zoom Level as found in the "min_map_zoom" entry
        /// within the archive.</param>
        protected override void SetMinZoom(int _nZoom)
        {
            MAsm.persistInt(_nZoom, STORE_MIN_ZOOM);
        }

        /// <summary>
        /// Get the maximum zoom level from the archive.
        /// </summary>
        /// <returns>Maximum Zoom Level as found in the "max_map_zoom" entry
        /// within the archive.</returns>
        protected override int? GetMaxZoom()
        {
            return MAsm.getInt(STORE_MAX_ZOOM);
        }

        /// <summary>
        /// Sets the maximum zoom level of a valid tile within the map.
        /// </summary>
        /// <param name="_nZoom">Maximum Zoom Level as found in the "max_map_zoom" entry
        /// within the archive.</param>
        protected override void SetMaxZoom(int _nZoom)
        {
            MAsm.persistInt(_nZoom, STORE_MAX_ZOOM);
        }

        /// <summary>
        /// Store the Maximum Resolution in Degrees of the map archive.
        /// </summary>
        /// <returns>The Max Zoom Level resolution.</returns>
        protected double? GetMaxZoomLevelResolution()
        {
            return MAsm.getDouble(STORE_MAX_ZOOM_RESOLUTION);
        }
        /// <summary>
        /// Sets the Max Zoom Level Resolution information in the .fat
        /// archive and internal variable.
        /// </summary>
        /// <param name="_resolution">The resolution in degrees.</param>
        protected void SetMaxZoomLevelResolution(double _resolution)
        {
            MAsm.persistDouble(_resolution, STORE_MAX_ZOOM_RESOLUTION);
        }

        /// <summary>
        /// Get the center of the archive if available.
        /// </summary>
        /// <returns>Center position if available.  If not, null.</returns>
        protected override Position GetCenter()
        {
            // The centre is stored as two doubles, X for longitude and Y for latitude. Position
            // takes latitude first.
            var viewx = MAsm.getDouble(STORE_CENTER_X);
            var viewy = MAsm.getDouble(STORE_CENTER_Y);
            // If either half is missing, the centre is reported as null.
            if (viewx != null && viewy != null)
                return new Position((double)viewy, (double)viewx);
            else
                return null;
        }

        /// <summary>
        /// A null position is cached but nothing is written, so any earlier stored centre stays in
        /// the archive.
        /// </summary>
        protected override void SetCenter(Position _position)
        {
            m_Center = _position;
            if (m_Center != null)
            {
                MAsm.persistDouble(m_Center.Longitude, STORE_CENTER_X);
                MAsm.persistDouble(m_Center.Latitude, STORE_CENTER_Y);
            }
        }

        /// <summary>
        /// Overload for getting tile that can also return colors or strings.
        /// </summary>
        /// <param name="_tileName">The name of the requested object.</param>
        /// <returns>A bitmap of the requested tile, or if a color, will
        /// return a fill colored bitmap.</returns>
        public override System.Drawing.Bitmap GetTile(string _tileName)
        {
            var _amasm = (BiomeArchiveStorageMedium)MAsm;
            // The entry's type in the archive decides how the tile is read. Types not listed fall
            // through and return null.
            var _type = _amasm.GetFatFileType(_tileName);
            Bitmap _tilereturn = null;
            switch (_type)
            {
                // Special case. returns a colored bitmap for this.
                case BiomeArchive.FileType.ColorBytes:
                    // The 4 ARGB bytes become a 200x200 fill tile here. The base class uses
                    // TILE_WIDTH and TILE_HEIGHT for its 1x1 tiles instead.
                    var _color = System.BitConverter.ToInt32(_amasm.GetBytes(_tileName), 0);
                    _tilereturn = FoundationImageHelper.CreateBitmap(200, 200, _color);
                    break;
                case BiomeArchive.FileType.Default:
                case BiomeArchive.FileType.MapTile:
                case BiomeArchive.FileType.Bitmap:
                    // The base class handles size checks, 1x1 colour images and approximation
                    // beyond MaxZoom.
                    _tilereturn = base.GetTile(_tileName);
                    break;
            }
            return _tilereturn;
        }

        protected override int? GetEPSGNumber()
        {
            return MAsm.getInt(STORE_EPSG_NUMBER);
        }
        protected override void SetEPSGNumber(int _nEPSG)
        {
            MAsm.persistInt(_nEPSG, STORE_EPSG_NUMBER);
        }

        protected override TileType? GetTileType()
        {
            // The tile type is stored as an int. Any stored int is cast to TileType without a
            // range check.
            var _nTileType = MAsm.getInt(STORE_TYPE);
            if (_nTileType == null)
                return null;
            return (TileType)_nTileType;
        }
        protected override void SetTileType(TileType _ttType)
        {
            MAsm.persistInt((int)_ttType, STORE_TYPE);
        }

        protected override string GetStoreName()
        {
            return MAsm.getString(STORE_NAME);
        }
        protected override void SetStoreName(string _strName)
        {
            MAsm.persistString(_strName, STORE_NAME);
        }

        protected override string GetOwner()
        {
            return MAsm.getString(STORE_OWNER);
        }
        protected override void SetOwner(string _strName)
        {
            MAsm.persistString(_strName, STORE_OWNER);
        }
        #endregion

    }
}
