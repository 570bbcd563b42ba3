using NorreRex.Helpers;
using NorreRex.LocalStorage.LocalStorage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace NorreRex.UI.ControlLayer.Skinning
{
    public class SkinManager : IDisposable
    {
        public delegate void ComponentPersistedDelegate();
        public event ComponentPersistedDelegate OnComponentPersisted;

        #region Members

        public static SkinManager Instance { get; set; }

        Dictionary<string, object> m_cachedValues = new Dictionary<string, object>();

        BiomeArchive m_baArchive;
        private Skin m_Skin = null;
        private string m_strFATPath;
        private string m_strDataPath;

        #endregion


        #region Properties

        public Skin Skin { get { return m_Skin; } }
        public bool UsingWorkingCopy { get; private set; }
        public string FATPath { get { return m_strFATPath; } }
        public string DATPath { get { return m_strDataPath; } }

        public object this[string _strComponentPath]
        {
            get
            {
                return LoadComponentValue(_strComponentPath);
            }
        }

        #endregion


        #region Public Methods

        // Constructors

        #region Init code

        public SkinManager()
        {
        }

        #endregion



        private void SetPaths(string _strPath, string _strName, bool _bUseWorkingCopy)
	    {		 
            if (m_baArchive != null)
            {
                this.Dispose();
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
        
        public void CreateSkinArchive(string _strPath, string _strName, bool _bUseWorkingCopy)
        {
            SetPaths(_strPath, _strName, _bUseWorkingCopy);

            m_baArchive = BiomeArchive.CreateArchive(m_strFATPath, m_strDataPath);

            m_Skin = new Skin();
            m_Skin.Name = _strName;

            Save();
        }

        public void SaveAsSkinArchive(string _strPath, string _strName)
        {
            // Store the old fat/data paths
            string strOldFATPath = m_strFATPath;
            string strOldDataPath = m_strDataPath;

            // Make the path new working copy:
            this.m_strFATPath = _strPath + ".fat.working";
            this.m_strDataPath = _strPath + ".data.working";

            // Move the the files:
            m_baArchive.Dispose();
            File.Copy(strOldFATPath, m_strFATPath);
            File.Copy(strOldDataPath, m_strDataPath);

            File.Delete(strOldFATPath);
            File.Delete(strOldDataPath);

            // Reopen the archive
            this.m_baArchive = new BiomeArchive(m_strFATPath, m_strDataPath);
            Save();

            DeleteWorkingFiles();


            m_Skin.Name = _strName;
        }

        public void UnloadSkin()
        {
            UsingWorkingCopy = false;
        }
        /// <summary>
        /// Attempts to load the skin at a given path.
        /// </summary>
        /// <param name="_strPath"></param>
        public void LoadSkin(string _strPath, bool _bUseWorkingCopy)
        {
            LoadSkin(_strPath, _bUseWorkingCopy, false);

        }
        public void LoadSkin(string _strPath, bool _bUseWorkingCopy, bool _bReadonly)
        {
            ResetCache();
            if (m_baArchive != null)
            {
                this.Dispose();
            }

            _strPath = Path.ChangeExtension(_strPath, "");

            UsingWorkingCopy = _bUseWorkingCopy;

            if (_bUseWorkingCopy)
            {
                m_strFATPath = _strPath + "fat.working";
                m_strDataPath = _strPath + "data.working";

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

            byte[] skinData = m_baArchive.GetFile("SKIN");

            m_Skin = NorreRex.Helpers.XmlSerializationHelper.DeSerializeObject<Skin>(skinData);

        }

        [System.Diagnostics.Conditional("RELEASE")]
        public void LoadSkinNoVersion()
        {
#if !DEBUG


            string strSkinAppVersion = m_Skin.AppVersion;
            string strExecutingAppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // Cut off anything after and including the star...
            if (!string.IsNullOrEmpty(strSkinAppVersion) && strSkinAppVersion.Contains("*"))
            {
                int nIndex = strSkinAppVersion.IndexOf("*");
                strSkinAppVersion = strSkinAppVersion.Substring(0, nIndex);
            }

            // Check that the two versions all match:
            if (!String.IsNullOrEmpty(strSkinAppVersion) &&
                !strExecutingAppVersion.StartsWith(strSkinAppVersion))
            {
                throw new Exception("Versions did not match.");
            }
#endif
        }

        private void DeleteWorkingFiles()
        {
            if (UsingWorkingCopy)
            {
                try
                {
                    File.Delete(m_strFATPath);
                    File.Delete(m_strDataPath);
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Exception(ex);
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
            m_baArchive = null;
        }

        /// <summary>
        /// If we're working off a working copy, this will move these changes over to the primary files.
        /// </summary>
        public void CommitToOriginal()
        {
            this.Save();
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
        /// IF we're working off a working copy, this will get rid of all of our changes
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

        public void Save()
        {
            if (m_Skin == null)
            {
                return;
            }
            string skinXML = XmlSerializationHelper.SerializeObject<Skin>(m_Skin, true, false);

            Stream stSkin = new MemoryStream();
            StreamWriter sw = new StreamWriter(stSkin);
            sw.Write(skinXML);
            sw.Flush();

            m_baArchive.PersistFile(stSkin, "SKIN", (ushort)BiomeArchive.FileType.Default, false);

            sw.Dispose();
            stSkin.Dispose();
        }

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

        public string GetCompactableSpaceString()
        {
            long nSpace = m_baArchive.CompressableSpace;
            string retVal = Math.Round(((double)nSpace) / 1024 / 1024, 2) + " Mb";
            return retVal;
        }

        public bool IsPreparedForMobile()
        {
            if (m_baArchive == null)
                return false;

            return (m_baArchive.CompressableSpace == 0 && m_baArchive.Sorted);
        }

        public object LoadComponentValuePreview(SkinComponent _scComponent)
        {
            if (_scComponent == null)
                return null;

            object objValue = LoadComponentValue(_scComponent);
            if (objValue != null && _scComponent.Kind == SkinComponentType.Image)
            {
                Bitmap thumb = ImageHelper.GetThumbnail((Bitmap)objValue, 200, 200);
                thumb.Tag = ((Bitmap)objValue).Size;
                objValue = thumb;
            }
            else if (objValue != null && _scComponent.Kind == SkinComponentType.Color)
            {
                Bitmap thumb = new Bitmap(20, 20);
                Graphics g = Graphics.FromImage(thumb);
                g.Clear((Color)objValue);
                g.Dispose();
                objValue = thumb;
            }

            return objValue;
        }

        public object LoadComponentValue(string _strComponentPath)
        {
            return LoadComponentValue(_strComponentPath, false);
        }


        public object LoadComponentValue(string _strComponentPath, bool _bCache, object _default = null)
        {
            if (string.IsNullOrEmpty(_strComponentPath) || this.Skin == null)
                return _default;

            if (_bCache && m_cachedValues.ContainsKey(_strComponentPath))
                return m_cachedValues[_strComponentPath];

            SkinComponent scComponent = LoadComponent(_strComponentPath);
            if (scComponent != null)
            {
                object objValue = LoadComponentValue(scComponent);

                
                if (_bCache)
                {
                    m_cachedValues[_strComponentPath] = objValue;

                }
                return objValue;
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
            if (string.IsNullOrEmpty(_strComponentPath) || this.m_Skin == null)
                return null;

            SkinComponent scComponent = LoadComponent(_strComponentPath);
            if (scComponent != null)
            {
                return LoadComponentValueStream(scComponent);
            }
            
            return null;
        }

        public SkinComponent LoadComponent(string _strComponentPath)
        {
            if (string.IsNullOrEmpty(_strComponentPath) || this.m_Skin == null)
                return null;

            string strComponentName = _strComponentPath.Substring(_strComponentPath.LastIndexOf(@"\") + 1, _strComponentPath.Length - (_strComponentPath.LastIndexOf(@"\") + 1));
            string strSectionPath = _strComponentPath.Substring(0, _strComponentPath.LastIndexOf(@"\"));

            SkinSection ssParentSection = LoadSection(strSectionPath);

            if (ssParentSection != null)
            {
                return ssParentSection.GetComponent(strComponentName);
            }
            else
                TraceFileHelper.Warning("Failed Loading Component {0}", _strComponentPath);
            
            return null;
        }

        public SkinSection LoadSection(string _strSectionPath)
        {
            if (string.IsNullOrEmpty(_strSectionPath) || this.m_Skin == null)
                return null;

            List<string> lstSectionPath = _strSectionPath.Split(Convert.ToChar(@"\")).ToList();
            if (lstSectionPath.Count > 0)
            {
                SkinSection ssCurrentSection = null;

                foreach (SkinSection ss in m_Skin.Sections)
                {
                    if (ss.Name.ToUpper() == lstSectionPath[0].ToUpper())
                    {
                        ssCurrentSection = ss;
                        break;
                    }
                }

                if (ssCurrentSection != null)
                {
                    for (int x = 1; x < lstSectionPath.Count; x++)
                    {
                        ssCurrentSection = ssCurrentSection.GetSection(lstSectionPath[x]);
                        if (ssCurrentSection == null)
                            break;
                    }

                    return ssCurrentSection;
                }
            }
            return null;
        }

        public object LoadComponentValue(SkinComponent _scComponent)
        {
            if (_scComponent == null)
                return null;

            // The object that will be returned
            object objValue = null;

            byte[] aryBytes = LoadComponentValueBytes(_scComponent);
            if (aryBytes != null)
            {
                // Otherwise we can convert the Bytes to a object
                try
                {
                    objValue = ConvertBytesToObject(_scComponent.Kind, aryBytes);
                }
                catch
                {
                }
            }

            return objValue;
        }

        public Stream LoadComponentValueStream(SkinComponent _scComponent)
        {
            if (_scComponent == null)
                return null;

            // The object that will be returned
            Stream objValue = null;

            byte[] aryBytes = LoadComponentValueBytes(_scComponent);
            if (aryBytes != null)
            {
                // Otherwise we can convert the Bytes to a object
                try
                {
                    objValue = ConvertBytesToObjectStream(_scComponent.Kind, aryBytes);
                }
                catch
                {
                }
            }

            return objValue;
        }

        public byte[] LoadComponentValueBytes(SkinComponent _scComponent)
        {
            if (_scComponent == null)
                return null;

            // Bytes to return
            byte[] aryBytes = null;

            if (m_baArchive!=null && m_baArchive.Exists(_scComponent.StoreValueName))
            {
                try
                {
                    aryBytes = m_baArchive.GetFile(_scComponent.StoreValueName);
                }
                catch
                {
                }
            }

            return aryBytes;
        }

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
                catch
                {
                }

            }
        }

        public void UpdateComponent(SkinComponent _scOldComponent, SkinComponent _scNewComponent)
        {
            if (m_baArchive != null && _scOldComponent != _scNewComponent)
            {
                // If the storeValueName is different we have to do a rename
                if (_scOldComponent.StoreValueName != _scNewComponent.StoreValueName)
                {
                    m_baArchive.RenameFile(_scOldComponent.StoreValueName, _scNewComponent.StoreValueName);
                }

                _scOldComponent.CopyFrom(_scNewComponent);
                Save();
            }
        }

        public void DeleteSection(SkinSection _ssSection, SkinSection _ssParent)
        {
            if (m_baArchive != null)
            {
                try
                {
                    for (int x = 0; x < _ssSection.Components.Count; x++)
                    {
                        DeleteComponent(_ssSection.Components[x], _ssSection);
                    }
                    for (int x = 0; x < _ssSection.Sections.Count; x++)
                    {
                        DeleteSection(_ssSection.Sections[x], _ssSection);
                    }

                    if (_ssParent != null)
                    {
                        _ssParent.Sections.Remove(_ssSection);
                    }
                    else
                    {
                        m_Skin.Sections.Remove(_ssSection);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("ERROR DELETING: " + ex.Message);
                }

            }
        }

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
                catch
                {
                }
            }
        }

        public void PersistComponentValue(SkinComponent _scComponent, object _objValue)
        {
            if (this.m_baArchive != null)
            {
                try
                {
                    byte[] aryBytes = ConvertObjectToBytes(_objValue, _scComponent.Kind);
                    if (aryBytes != null)
                    {
                        // Put in a folder based on the type...
                        // But for now we are not going to worry about that on this level, that will be up to the user.
                        if (_scComponent.Kind == SkinComponentType.Color)
                        {
                            
                            m_baArchive.PersistFile(aryBytes, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.ColorBytes, false);
                        }
                        else if (_scComponent.Kind == SkinComponentType.Image)
                        {
                            m_baArchive.PersistFile(aryBytes, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.Bitmap, false);
                        }
                        else if (_scComponent.Kind == SkinComponentType.Text)
                        {
                            m_baArchive.PersistFile(aryBytes, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.String, false);
                        }
                        else
                        {
                            m_baArchive.PersistFile(aryBytes, _scComponent.StoreValueName, (ushort)BiomeArchive.FileType.GenericFile, false);
                        }

                        if (OnComponentPersisted != null)
                        {
                            OnComponentPersisted();
                        }

                    }
                }
                catch
                {
                }
            }
        }

        public void PersistComponentValue(string _strComponentPath, object _objValue)
        {
            SkinComponent scComponent = LoadComponent(_strComponentPath);
            if (m_baArchive != null && scComponent!=null)
            {
                try
                {
                    byte[] aryBytes = ConvertObjectToBytes(_objValue, scComponent.Kind);
                    if (aryBytes != null)
                    {
                        // Put in a folder based on the type...
                        // But for now we are not going to worry about that on this level, that will be up to the user.
                        if (scComponent.Kind == SkinComponentType.Color)
                        {

                            m_baArchive.PersistFile(aryBytes, scComponent.StoreValueName, (ushort)BiomeArchive.FileType.ColorBytes, false);
                        }
                        else if (scComponent.Kind == SkinComponentType.Image)
                        {
                            m_baArchive.PersistFile(aryBytes, scComponent.StoreValueName, (ushort)BiomeArchive.FileType.Bitmap, false);
                        }
                        else if (scComponent.Kind == SkinComponentType.Text)
                        {
                            m_baArchive.PersistFile(aryBytes, scComponent.StoreValueName, (ushort)BiomeArchive.FileType.String, false);
                        }
                        else
                        {
                            m_baArchive.PersistFile(aryBytes, scComponent.StoreValueName, (ushort)BiomeArchive.FileType.GenericFile, false);
                        }

                        if (OnComponentPersisted != null)
                        {
                            OnComponentPersisted();
                        }

                    }
                }
                catch
                {
                }
            }
        }


        #endregion

        #region Private Methods 

        private object ConvertBytesToObject(SkinComponentType _sctType, byte[] _aryBytes)
        {
            object objValue = null;
            try
            {
                if (_sctType == SkinComponentType.Color)
                {
                    objValue = (Color)Color.FromArgb(BitConverter.ToInt32(_aryBytes, 0));
                }
                else if (_sctType == SkinComponentType.Image)
                {
                    using (Stream stream = new MemoryStream(_aryBytes))
                    {
                        objValue = new Bitmap(stream);
                    }
                }
                else
                {
                    objValue = Encoding.UTF8.GetString(_aryBytes, 0, _aryBytes.Length);
                }
            }
            catch (Exception ex)
            {
                TraceFileHelper.Exception(ex);
            }

            return objValue;
        }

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
                    Stream stream = new MemoryStream(_aryBytes);

                    return stream;
                }
                else if (_sctType == SkinComponentType.Text)
                {
                    return null;
                }
            }
            catch
            {
            }

            return null;
        }

        private byte[] ConvertObjectToBytes(object _objValue, SkinComponentType _sctType)
        {
            byte[] aryBytes = null;

            try
            {
                if (_sctType == SkinComponentType.Color)
                {
                    aryBytes = BitConverter.GetBytes(((Color)_objValue).ToArgb());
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
            catch
            {
            }

            return aryBytes;
        }
        #endregion
    }
}
