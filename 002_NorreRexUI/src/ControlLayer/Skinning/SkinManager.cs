/*
 * Opens a skin stored in a FAT file and a data file through BiomeArchive, and reads and edits it.
 * The Skin tree is kept as XML in the Skin.STORE_NAME entry and is rewritten by Save, which the
 * add, update and delete methods call. Each component's value lives in its own entry keyed by
 * StoreValueName. A path such as Main\Header\Logo is resolved through LoadSection and
 * LoadComponent, and the raw bytes are converted by the component's Kind. CreateSkinArchive or
 * LoadSkin must run first. In working-copy mode, edits go to .working files until CommitToOriginal
 * copies them over the originals or RevertToOriginal discards them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.Text;
using Android.Util;

using NorreRex.LocalStorage;
using sytaFen.Helpers;
using NorreRex.Helpers;
using NorreRex.LocalStorage.LocalStorage;
using System.Reflection;

namespace NorreRex.UI.ControlLayer.Skinning
{
	public class SkinManager : IDisposable
	{
		/// <summary>
		/// Null until CreateSkinArchive or LoadSkin opens it, and null again after Dispose. Most
		/// members check it and do nothing or return null without it.
		/// </summary>
		private LocalStorage.LocalStorage.BiomeArchive m_baArchive;
		private Skin m_Skin;
		private string m_strFATPath;
		private string m_strDataPath;

		public static SkinManager Instance { get; set; }

		public delegate void ComponentPersistedDelegate();
        public event ComponentPersistedDelegate OnComponentPersisted;

		public Skin Skin
		{
			get
			{
				return m_Skin;
			}
		}

        public bool UsingWorkingCopy
        {
            get;
            private set;
        }

		public string FATPath
		{
			get
			{
				return m_strFATPath;
			}
		}

		public string DATPath
		{
			get
			{
				return m_strDataPath;
			}
		}

        public object this[string _strComponentPath]
        {
            get
            {
                return LoadComponentValue(_strComponentPath);
            }
        }

        /// <summary>
        /// Holds values converted by LoadComponentValue when caching is requested, keyed by the
        /// exact path string. Only LoadSkin clears it, and PersistComponentValue does not update
        /// it.
        /// </summary>
        private Dictionary<string, object> m_cachedValues = new Dictionary<string, object>();

		#region Constructors

		public SkinManager()
		{
		}

		#endregion

		#region Save, Load, Create Skin
        /// <summary>
        /// Dispose runs before UsingWorkingCopy changes, so it removes the previous skin's working
        /// files. Stale working files at the new paths are then deleted. For path skins/blue, the
        /// files are skins/blue.fat and skins/blue.data, or the same names with .working appended.
        /// </summary>
        private void SetPaths(string _strPath, string _strName, bool _bUseWorkingCopy)
        {
            if (m_baArchive != null)
            {
                Dispose();
            }

            UsingWorkingCopy = _bUseWorkingCopy;
            if (_bUseWorkingCopy)
            {
                m_strFATPath = _strPath + ".fat.working";
                m_strDataPath = _strPath + ".data.working";

                DeleteWorkingFiles();
            }
            else
            {
                m_strFATPath = _strPath + ".fat";
                m_strDataPath = _strPath + ".data";
            }
        }

		/// <summary>
		/// Opens a new archive at the chosen paths with an empty Skin. Save then writes the
		/// STORE_NAME entry, so a later LoadSkin on these files finds it.
		/// </summary>
		public void CreateSkinArchive(string _strPath, string _strName, bool _bUseWorkingCopy)
		{
			SetPaths(_strPath, _strName, _bUseWorkingCopy);

			m_baArchive = BiomeArchive.CreateArchive(m_strFATPath, m_strDataPath);
			
			m_Skin = new Skin();
			m_Skin.Name = _strName; 
		
			Save();
        }

        /// <summary>
        /// Moves the open archive's files to the new base path under .working names. The archive is
        /// disposed first so the files can be copied. The old files are then deleted and the
        /// archive is reopened on the copies before Save. File.Copy throws if the target files
        /// already exist.
        /// </summary>
        public void SaveAsSkinArchive(string _strPath, string _strName)
        {
            string _strOldFATPath, _strOldDataPath;

            _strOldFATPath = this.m_strFATPath;
            _strOldDataPath = this.m_strDataPath;            

            m_strFATPath = _strPath + ".fat.working";
            m_strDataPath = _strPath + ".data.working";

            m_baArchive.Dispose();

            File.Copy(_strOldFATPath, m_strFATPath);
            File.Copy(_strOldDataPath, m_strDataPath);

            File.Delete(_strOldFATPath);
            File.Delete(_strOldDataPath);

            m_baArchive = new BiomeArchive(m_strFATPath, m_strDataPath);

            Save();

            DeleteWorkingFiles();
            m_Skin.Name = _strName;
        }

        /// <summary>
        /// Only clears the flag; the archive and Skin stay loaded, and a later Dispose no longer
        /// deletes the working files.
        /// </summary>
        public void UnloadSkin()
        {
            UsingWorkingCopy = false;
        }

        public void LoadSkin(string _strPath, bool _bUseWorkingCopy)
        {
            LoadSkin(_strPath, _bUseWorkingCopy, false);
        }

        public void LoadSkin(string _strPath, bool _bUseWorkingCopy, bool _bReadonly)
        {
            // Cleared first so that values cached from the previous skin are not returned for
            // matching paths.
            ResetCache();

            if (m_baArchive != null)
            {
                Dispose();
            }

            // ChangeExtension with an empty extension keeps the trailing dot. Both skins/blue.fat
            // and skins/blue.data become skins/blue., and appending fat or data rebuilds the file
            // names.
            _strPath = Path.ChangeExtension(_strPath, "");

            UsingWorkingCopy = _bUseWorkingCopy;
            if (_bUseWorkingCopy)
            {
                m_strFATPath = _strPath + "fat.working";
                m_strDataPath = _strPath + "data.working";

                // UsingWorkingCopy is already true and the paths already point at the working
                // files, so leftovers are removed before the originals are copied. File.Copy would
                // fail on an existing target.
                DeleteWorkingFiles();

                File.Copy(_strPath + "fat", _strPath + "fat.working");
                File.Copy(_strPath + "data", _strPath + "data.working");
            }
            else
            {
                m_strFATPath = _strPath + "fat";
                m_strDataPath = _strPath + "data";
            }

            m_baArchive = new BiomeArchive(m_strFATPath, m_strDataPath, _bReadonly);

            // The Skin tree is rebuilt from the XML entry written by Save; component values stay
            // in the archive and are read on demand.
            byte[] aryFile = m_baArchive.GetFile(Skin.STORE_NAME);

            m_Skin = XmlSerializationHelper.DeSerializeObject<Skin>(aryFile);
        }

        [System.Diagnostics.Conditional("RELEASE")]
        public void LoadSkinNoVersion()
        {
            string _strSkinVersion = m_Skin.AppVersion;
            string _strAppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

			if (!string.IsNullOrEmpty(_strSkinVersion) && _strSkinVersion.Contains("*"))
			{
				int intEndIndex = _strSkinVersion.IndexOf("*");
				_strSkinVersion = _strSkinVersion.Substring(0, intEndIndex);
			}

			if (!string.IsNullOrEmpty (_strSkinVersion) && !_strAppVersion.StartsWith (_strSkinVersion)) {
                throw new Exception("Versions did not match.");
            }
        }

        /// <summary>
        /// Does nothing unless a working copy is in use. Delete failures are logged and swallowed,
        /// so Dispose and the loaders carry on.
        /// </summary>
        private void DeleteWorkingFiles()
        {
            if (UsingWorkingCopy)
            {
                try
                {
                    File.Delete(m_strFATPath);
                    File.Delete(m_strDataPath);
                }
                catch (Exception _ex)
                {
                    TraceFileHelper.Exception(_ex);
                }
            }
        }

        public void Dispose()
		{
			if (m_baArchive != null)
            {
				m_baArchive.Dispose();
                DeleteWorkingFiles();
            }

			// Setting the field to null makes repeated calls do nothing and tells the other
			// members that no archive is open.
			m_baArchive = null;
		}

        /// <summary>
        /// Saves into the working archive, then releases it. The originals, found by removing
        /// .working from the paths, are deleted and replaced by copies; they must be deleted first
        /// because File.Copy does not overwrite. The working archive is reopened afterwards so
        /// editing can continue.
        /// </summary>
        public void CommitToOriginal()
        {
            Save();
            if (UsingWorkingCopy)
            {
                m_baArchive.Dispose();

                File.Delete(m_strFATPath.Replace(".working", ""));
                File.Delete(m_strDataPath.Replace(".working", ""));

                File.Copy(m_strFATPath, m_strFATPath.Replace(".working", ""));
                File.Copy(m_strDataPath, m_strDataPath.Replace(".working", ""));

                m_baArchive = new BiomeArchive(m_strFATPath, m_strDataPath);
            }
        }

        /// <summary>
        /// Drops the working files and calls LoadSkin on the original FAT path in working-copy
        /// mode. LoadSkin makes fresh .working copies and rebuilds the Skin from them, discarding
        /// unsaved tree edits.
        /// </summary>
        public void RevertToOriginal()
        {
            if (UsingWorkingCopy)
            {
                m_baArchive.Dispose();

                File.Delete(m_strFATPath);
                File.Delete(m_strDataPath);

                LoadSkin(m_strFATPath.Replace(".working", ""), true);
            }
        }

        /// <summary>
        /// Does nothing without a Skin, but needs an open archive whenever a Skin is loaded. The
        /// XML is written through a StreamWriter into a memory stream. Flush pushes the buffered
        /// text into the stream before PersistFile stores it under STORE_NAME.
        /// </summary>
        public void Save()
        {
            if (m_Skin == null)
            {
                return;
            }

            string strSerialized = XmlSerializationHelper.SerializeObject<Skin>(m_Skin, true, false);

            Stream stream = new MemoryStream();
            StreamWriter sw = new StreamWriter(stream);
            sw.Write(strSerialized);
            sw.Flush();
            m_baArchive.PersistFile(stream, Skin.STORE_NAME, (ushort)BiomeArchive.FileType.Default, false);

            sw.Dispose();
            stream.Dispose();
        }

		#endregion

		public void Compact()
		{
            if (m_baArchive == null)
                return;

            m_baArchive.Defragment();
		}

        public void Sort()
        {
            if (m_baArchive == null)
                return;

            m_baArchive.SortInMemory();
        }


		/// <summary>
		/// Divides CompressableSpace by 1024 twice and rounds to two decimals, so 3670016 gives
		/// "3.5 Mb". Needs an open archive.
		/// </summary>
		public string GetCompactableSpaceString()
		{
			return (Math.Round((m_baArchive.CompressableSpace / 1024.0 / 1024.0), 2)).ToString() + " Mb";
		}

		/// <summary>
		/// True only when an archive is open, reports zero compactable space and is sorted.
		/// </summary>
		public bool IsPreparedForMobile()
		{
            if (m_baArchive == null)
                return false;

			return (m_baArchive.CompressableSpace == 0 && m_baArchive.Sorted);
		}

        public object LoadComponentValuePreview(SkinComponent _scComponent)
        {
            return null;
        }

        public object LoadComponentValue(string _strComponentPath)
        {
            return LoadComponentValue(_strComponentPath, false); ;
        }

        /// <summary>
        /// Returns _default for an empty path, when no Skin is loaded, or when the path does not
        /// resolve. Once the component is found, it returns the converted value, even if that is
        /// null. With _bCache set, the result is stored (null included), and later calls return it
        /// without reading the archive.
        /// </summary>
        public object LoadComponentValue(string _strComponentPath, bool _bCache, object _default = null)
        {
            if (string.IsNullOrEmpty(_strComponentPath) || this.Skin == null)
            {
                return _default;
            }

            if (_bCache && m_cachedValues.ContainsKey(_strComponentPath))
            {
                return m_cachedValues[_strComponentPath];
            }

            SkinComponent _scComponent = LoadComponent(_strComponentPath);
            if (_scComponent != null)
            {
                var rtVal = LoadComponentValue(_scComponent);
                if (_bCache)
                    m_cachedValues[_strComponentPath] = rtVal;

                return rtVal;
            }

            TraceFileHelper.Verbose("Cannot Load skin component with path: {0}", _strComponentPath);
            return _default;
        }

        private void ResetCache()
        {
            m_cachedValues.Clear();
        }

        public Stream LoadComponentValueStream(string _strComponentPath)
        {
            if (string.IsNullOrEmpty(_strComponentPath) || m_Skin == null)
            {
                return null;
            }

            SkinComponent _scComponent = LoadComponent(_strComponentPath);
            if (_scComponent != null)
            {
                return LoadComponentValueStream(_scComponent);
            }

            return null;
        }

        /// <summary>
        /// The component name is the part after the last backslash, and the section path is the
        /// part before it. Main\Header\Logo gives section Main\Header and component Logo. A path
        /// without a backslash makes the section Substring throw ArgumentOutOfRangeException.
        /// </summary>
        public SkinComponent LoadComponent(string _strComponentPath)
        {
            if (string.IsNullOrEmpty(_strComponentPath) || m_Skin == null)
            {
                return null;
            }

            //split the component into the section and the component

            //Get the component name
            string strComponentName = _strComponentPath.Substring(_strComponentPath.LastIndexOf("\\") + 1, _strComponentPath.Length - (_strComponentPath.LastIndexOf("\\") + 1));

            //Get the section naem
            string strSectionPath = _strComponentPath.Substring(0, _strComponentPath.LastIndexOf("\\"));

            //Load the section
            SkinSection _ssSection = LoadSection(strSectionPath);
            if (_ssSection != null)
            {
                return _ssSection.GetComponent(strComponentName);
            }

            TraceFileHelper.Warning("Failed Loading Component {0}", _strComponentPath);
            return null;
        }

        /// <summary>
        /// Splits on backslashes and finds the first top-level section whose name matches the first
        /// part, ignoring case. It then descends one GetSection call per remaining part; a missing
        /// level at any depth yields null.
        /// </summary>
        public SkinSection LoadSection(string _strSectionPath)
        {
            if (string.IsNullOrEmpty(_strSectionPath) || m_Skin == null)
            {
                return null;
            }

            char[] aryChars = { '\\' };
            List<string> _lstSectionsNames = _strSectionPath.Split(aryChars).ToList();

            if (_lstSectionsNames.Count > 0)
            {
                SkinSection _ssSection = null;
                //find root section        
                foreach (SkinSection _sc in m_Skin.Sections)
                {
                    if (_sc.Name.ToUpper() == _lstSectionsNames[0].ToUpper())
                    {
                        _ssSection = _sc;
                        break;
                    }
                }

                if (_ssSection != null)
                {
                    for (int i = 1; i < _lstSectionsNames.Count; i++)
                    {
                        _ssSection = _ssSection.GetSection(_lstSectionsNames[i]);
                        if (_ssSection == null)
                            break;
                    }

                    return _ssSection;
                }
            }

            return null;
        }

		/// <summary>
		/// Reads the entry named by StoreValueName and converts it by Kind. A missing entry or a
		/// failed conversion gives null.
		/// </summary>
		public object LoadComponentValue(SkinComponent _scComponent)
		{
            if (_scComponent == null)
            {
                return null;
            }

            object objReturn = null;

            byte[] aryFile = LoadComponentValueBytes(_scComponent);

            if (aryFile != null)
			{
                try
                {
                    objReturn = ConvertBytesToObject(_scComponent.Kind, aryFile);
                }
                catch { }
			}

			return objReturn;
		}

        /// <summary>
        /// Only Image and GenericFile components give a stream; Color and Text give null.
        /// </summary>
        public Stream LoadComponentValueStream(SkinComponent _scComponent)
        {
            if (_scComponent == null)
            {
                return null;
            }

            Stream objReturn = null;

            byte[] aryFile = LoadComponentValueBytes(_scComponent);

            if (aryFile != null)
            {
                try
                {
                    objReturn = ConvertBytesToObjectStream(_scComponent.Kind, aryFile);
                }
                catch { }
            }

            return objReturn;
        }

        /// <summary>
        /// Null when no archive is open, no entry exists under StoreValueName, or reading the entry
        /// throws.
        /// </summary>
        public byte[] LoadComponentValueBytes(SkinComponent _scComponent)
        {
            if (_scComponent == null)
            {
                return null;
            }

            byte[] aryFile = null;

            if (m_baArchive != null && m_baArchive.Exists(_scComponent.StoreValueName))
            {
                try
                {
                    aryFile = m_baArchive.GetFile(_scComponent.StoreValueName);
                }
                catch { }
            }

            return aryFile;
        }
        
        /// <summary>
        /// The archive entry is deleted before the component leaves its parent, so if DeleteFile
        /// throws, the tree is unchanged. Every exception is swallowed.
        /// </summary>
        public void DeleteComponent(SkinComponent _scComponent, SkinSection _ssParent)
		{
			if (m_baArchive != null)
			{
				try
				{
                    m_baArchive.DeleteFile(_scComponent.StoreValueName);
					_ssParent.Components.Remove(_scComponent);
                    Save();
				}
                catch { }
			}
		}

        /// <summary>
        /// != compares metadata fields, so a new component equal to the old one changes nothing.
        /// When the keys differ, the archive entry is renamed so the stored value follows the new
        /// key. The old instance then takes the new metadata in place and the tree is saved.
        /// Exceptions here are not caught.
        /// </summary>
        public void UpdateComponent(SkinComponent _scOldComponent, SkinComponent _scNewComponent)
        {
            if (m_baArchive != null
                && _scOldComponent != _scNewComponent)
            {
                if (_scOldComponent.StoreValueName != _scNewComponent.StoreValueName) {
                    m_baArchive.RenameFile(_scOldComponent.StoreValueName, _scNewComponent.StoreValueName);
                }
                _scOldComponent.CopyFrom(_scNewComponent);

                Save();
            }
        }

        public void DeleteSection(SkinSection _ssSection, SkinSection _ssParent)
        {

        }

		/// <summary>
		/// The value is stored before the component joins its parent and before Save.
		/// PersistComponentValue swallows its own errors, so the component is still added when its
		/// value could not be stored.
		/// </summary>
		public void AddComponent(SkinComponent _scComponent, SkinSection _ssParent, object _objValue)
		{
			if (m_baArchive != null)
			{
				try
                {
                    PersistComponentValue(_scComponent, _objValue);
                    _ssParent.Components.Add(_scComponent);

                    Save();
				}
                catch { }
			}
		}

        /// <summary>
        /// Converts the value by Kind and writes the entry with the matching archive file type:
        /// Color to ColorBytes, Image to Bitmap, Text to String, and any other kind to GenericFile.
        /// A null conversion result stores nothing and raises no event; OnComponentPersisted fires
        /// after each write.
        /// </summary>
        public void PersistComponentValue(SkinComponent _scComponent, object _objValue)
        {
            if (m_baArchive != null)
            {
                try
                {
                    byte[] aryFile = ConvertObjectToBytes(_objValue, _scComponent.Kind);

                    if (aryFile != null)
                    {
                        if (_scComponent.Kind == SkinComponentType.Color)
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.ColorBytes, false);
                        }
                        else if (_scComponent.Kind == SkinComponentType.Image)
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.Bitmap, false);
                        }
                        else if (_scComponent.Kind == SkinComponentType.Text)
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.String, false);
                        }
                        else
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.GenericFile, false);
                        }

                        if (OnComponentPersisted != null)
                            OnComponentPersisted();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Works like the overload above once the path is resolved. An unresolved path or a missing
        /// archive makes it return silently.
        /// </summary>
        public void PersistComponentValue(string _strComponentPath, object _objValue)
        {
            SkinComponent _scComponent = LoadComponent(_strComponentPath);

            if (m_baArchive != null && _scComponent != null)
            {
                try
                {
                    byte[] aryFile = ConvertObjectToBytes(_objValue, _scComponent.Kind);

                    if (aryFile != null)
                    {
                        if (_scComponent.Kind == SkinComponentType.Color)
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.ColorBytes, false);
                        }
                        else if (_scComponent.Kind == SkinComponentType.Image)
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.Bitmap, false);
                        }
                        else if (_scComponent.Kind == SkinComponentType.Text)
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.String, false);
                        }
                        else
                        {
                            m_baArchive.PersistFile(aryFile, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.GenericFile, false);
                        }

                        if (OnComponentPersisted != null)
                            OnComponentPersisted();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// For Color, the first four bytes are read as an Int32 in machine byte order, the inverse
        /// of ConvertObjectToBytes. Image decodes an Android bitmap, and Text and every other kind
        /// become a UTF-8 string. Errors are logged and give null.
        /// </summary>
        private object ConvertBytesToObject(SkinComponentType _sctType, byte[] _aryBytes)
        {
            object objReturn = null;

            try
            {
                //get the convention value
                if (_sctType == SkinComponentType.Color)
                {
                    objReturn = ColorHelper.FromInt(BitConverter.ToInt32(_aryBytes, 0));
                }
                else if (_sctType == SkinComponentType.Image)
                {
                    using (var ms = new MemoryStream(_aryBytes))
                    {
                        objReturn = Android.Graphics.BitmapFactory.DecodeStream(ms);
                    }
                }
                else
                {
                    objReturn = Encoding.UTF8.GetString(_aryBytes, 0, _aryBytes.Length);
                }
            }
            catch (Exception _ex)
            {
                TraceFileHelper.Exception(_ex);
            }

            return objReturn;
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream for Image and GenericFile; any other kind gives null.
        /// </summary>
        private Stream ConvertBytesToObjectStream(SkinComponentType _sctType, byte[] _aryBytes)
        {
            try
            {
                if (_sctType == SkinComponentType.Color)
                {
                    return null;
                }
                else if (_sctType == SkinComponentType.Image || _sctType == SkinComponentType.GenericFile)
                {
                    return new MemoryStream(_aryBytes);
                }
                else if (_sctType == SkinComponentType.Text)
                {
                    return null;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Color expects an Android.Graphics.Color and stores its ARGB int as four bytes. Image and
        /// GenericFile expect an already encoded byte[], and Text expects a string. A value of the
        /// wrong type gives null, either through the as casts or because the cast or null-argument
        /// exception is caught.
        /// </summary>
        private byte[] ConvertObjectToBytes(object _objValue, SkinComponentType _sctType)
        {
            byte[] aryBytes = null;

            try
            {
                //get the convention value
                if (_sctType == SkinComponentType.Color)
                {
                    aryBytes = BitConverter.GetBytes(((Android.Graphics.Color)_objValue).ToArgb());
                }
                else if (_sctType == SkinComponentType.Image)
                {
                    return _objValue as byte[];
                }
                else if (_sctType == SkinComponentType.Text)
                {
                    aryBytes = Encoding.UTF8.GetBytes(_objValue as string);
                }
                else
                {
                    aryBytes = _objValue as byte[];
                }
            }
            catch { }

            return aryBytes;
        }
	}
}
