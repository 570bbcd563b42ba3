/*
 * Links a skin being edited to a navigation tree and to three lists of image, colour and text
 * components, and keeps a most-recently-used list of skin paths stored as XML. Tree nodes and list
 * rows share one six-column layout, and each row or node carries its path in the tree and its
 * parent's skin object. The recents list is loaded lazily by every public recents member, changed
 * in memory, and written back only when SaveRecents is called. The test-image pass walks the
 * skin's section tree and overwrites every image, colour and text component with a visible marker
 * value.
 */
namespace dalnoNia.PresentationLayer {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using NorreRex.Helpers;
    using NorreRex.UI.ControlLayer.Skinning;
    using Resco.Controls.AdvancedList;
    using Resco.Controls.AdvancedTree;

    public class plSkin {
        private List<string> m_lRecents;
        private SkinManager m_skinManager;

        #region Constants

        public const string COL_APP_NAME = "DalnoNia";
        public const string COL_NAME = "NAME";
        public const string COL_IMAGE = "IMAGE";
        public const string COL_VALUE = "VALUE"; 
        public const string COL_NODE = "NODE";
        public const string COL_PARENT = "PARENT";
        public const string COL_PATH = "PATH";

        /// <summary>
        /// The file name is appended directly to the storage path, so that path must already end
        /// with a separator.
        /// </summary>
        private readonly string RECENTS_PATH = FileSystem.GetStoragePath() + "recents.xml";

        /// <summary>
        /// The order must match the object arrays built in AddNodeToTree and
        /// AddComponentNodeToTree, where index 0 is NAME and index 5 is PATH.
        /// </summary>
        private string[] m_aryColumnNames = new string[] {
            COL_NAME, COL_IMAGE, COL_VALUE, COL_NODE, COL_PARENT, COL_PATH
        };

        #endregion
        
        #region Constructors

        /// <summary>
        /// The skin manager is not set here; it stays null until GenerateTestImages(SkinManager) is
        /// called.
        /// </summary>
        public plSkin(AdvancedTree _tree, AdvancedList _alImages, AdvancedList _alColors, AdvancedList _alText) {
            m_alImages = _alImages;
            m_alColors = _alColors;
            m_alText = _alText;

            m_atDefault = _tree;
        }

        #endregion
        #region Properties

        public List<string> Recents {
            get {
                LoadRecents();
                return m_lRecents;
            }
        }

        #endregion

        #region Recent File

        /// <summary>
        /// Moves an existing path to the front instead of adding it twice, so ["b","a"] plus "a"
        /// becomes ["a","b"]. The change is kept in memory only until SaveRecents runs.
        /// </summary>
        public void AddToRecentSkins(string _strPath) {
            LoadRecents();

            if (m_lRecents.Contains(_strPath)) {
                m_lRecents.Remove(_strPath);
            }

            m_lRecents.Insert(0, _strPath);
        }

        public void PopulateRecents(ToolStripMenuItem _tsItem, EventHandler _ev) {
            LoadRecents();

            // Trims the stored list itself, not a copy, so a later SaveRecents writes at most ten
            // entries; with 12 entries the last two are dropped.
            while (m_lRecents.Count > 10) {
                m_lRecents.RemoveAt(m_lRecents.Count - 1);
            }

            _tsItem.DropDownItems.Clear();

            if (m_lRecents.Count == 0) {
                _tsItem.Enabled = false;
                return;
            }

            _tsItem.Enabled = true;

            ToolStripMenuItem tsItem;
            foreach (string strPath in m_lRecents) {
                tsItem = new ToolStripMenuItem();
                tsItem.Text = strPath;
                // The handler receives the path through Tag, because Text is display text.
                tsItem.Tag = strPath;
                tsItem.Click += _ev;
                _tsItem.DropDownItems.Add(tsItem);
            }
        }

        /// <summary>
        /// Reads the file only on the first call; later calls reuse the list in memory even if the
        /// file has changed since.
        /// </summary>
        private void LoadRecents() {
            if (m_lRecents == null) {
                if (File.Exists(RECENTS_PATH)) {
                    using (StreamReader sr = new StreamReader(RECENTS_PATH)) {
                        m_lRecents = (List<string>)XmlSerializationHelper
                            .DeserializeObject(typeof(List<string>), 
                            sr.BaseStream);
                    }
                } else {
                    m_lRecents = new List<string>();
                }
            }
        }

        public void SaveRecents() {
            // Does nothing if the list was never loaded. This leaves an existing file untouched
            // rather than overwriting it with an empty list.
            if (m_lRecents != null) {
                if (File.Exists(RECENTS_PATH)) {
                    File.Delete(RECENTS_PATH);
                }

                using (StreamWriter sw = new StreamWriter(RECENTS_PATH)) {
                    sw.Write(XmlSerializationHelper
                        .SerializeObject(typeof(List<string>), m_lRecents));
                }
            }
        }

        #endregion

        #region SkinManag

        /// <summary>
        /// This overload must run before the section overload, because that overload reads
        /// m_skinManager, which is set here.
        /// </summary>
        public void GenerateTestImages(SkinManager _skinManager) {
            m_skinManager = _skinManager;

            foreach (SkinSection section in _skinManager.Skin.Sections) {
                GenerateTestImages(section);
            }
        }

        /// <summary>
        /// Recurses depth-first through nested sections and skips null component or section
        /// collections. Component kinds other than image, colour and text are left unchanged.
        /// </summary>
        public void GenerateTestImages(SkinSection _section) {
            if (_section.Components != null) {
                foreach (SkinComponent component in _section.Components) {
                    if (component.Kind == SkinComponentType.Image) {
                        ReplaceImages(component);
                    } else if (component.Kind == SkinComponentType.Color) {
                        m_skinManager.PersistComponentValue(component, Color.Fuchsia);
                    } else if (component.Kind == SkinComponentType.Text) {
                        m_skinManager.PersistComponentValue(component, "OK | OK");
                    }
                }
            }
            if (_section.Sections != null) {
                foreach (SkinSection section in _section.Sections) {
                    GenerateTestImages(section);
                }
            }
        }

        /// <summary>
        /// Images with no stored bytes are skipped. The others are re-encoded as PNG whatever their
        /// original format was.
        /// </summary>
        private void ReplaceImages(SkinComponent _component) {
            byte[] imgBytes = m_skinManager.LoadComponentValueBytes(_component);
            if (imgBytes != null) {
                using (Stream stream = new MemoryStream(imgBytes)) {
                    using (Bitmap img1 = new Bitmap(stream)) {
                        using (Graphics g = Graphics.FromImage(img1)) {
                            // The line runs from the top-right corner to the bottom-left corner of
                            // the image.
                            Point startPt = new Point(img1.Width, 0);
                            Point endPt = new Point(0, img1.Height);

                            // Drawing the 8-pixel white line first and the 6-pixel green line over
                            // it leaves a green diagonal edged in white on both sides, so it shows
                            // on dark and light images.
                            g.DrawLine(new Pen(Color.White, 8), startPt, endPt);
                            g.DrawLine(new Pen(Color.Green, 6), startPt, endPt);

                            using (MemoryStream stream2 = new MemoryStream()) {
                                img1.Save(stream2, System.Drawing.Imaging.ImageFormat.Png);
                                imgBytes = stream2.ToArray();
                            }

                            m_skinManager.PersistComponentValue(_component, imgBytes);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds a backslash path from the names in StringData[0], stopping below the tree's first
        /// top-level node. For C under B under A under Nodes[0], the stack pops A, B, C, which
        /// gives "\A\B\C". A null node or a node with no parent gives "\".
        /// </summary>
        public string GetPath(Node _node) {
            StringBuilder sbReturn = new StringBuilder();
            Stack<Node> stackPath = new Stack<Node>();

            if (_node == null || _node.Parent == null) {
                sbReturn.Append("\\");

            } else {
                stackPath.Push(_node);

                while ((_node = _node.Parent) != null && _node != m_atDefault.Nodes[0]) {
                    stackPath.Push(_node);
                }

                // A Stack enumerates in LIFO order, so the outermost ancestor comes out first.
                foreach (Node node in stackPath) {
                    sbReturn.Append("\\");
                    sbReturn.Append(node.StringData[0]);
                }
            }

            return sbReturn.ToString();
        }

        /// <summary>
        /// PARENT holds the parent's NODE column value, or null at the top level. PATH is the
        /// parent's path, not a path that includes the new node.
        /// </summary>
        public Node AddNodeToTree(string _strName, int _nImageIndex, object _objValue, object _objNode, NodeCollection _ncDestination) {
            object[] arr = new object[] { _strName, _nImageIndex, _objValue, _objNode, null, null };

            if (_ncDestination.Parent != null) {
                arr[4] = _ncDestination.Parent[COL_NODE];
            }
            arr[5] = GetPath(_ncDestination.Parent);
            
            Node node;
            // A string value chooses the 2, 3 constructor pair only when _objNode is also
            // non-null.
            if (_objNode != null && (_objNode is Skin || _objNode is SkinSection || _objValue is string)) {
                node = new Node(2, 3, arr,
                new Mapping(m_aryColumnNames));
            } else {
                node = new Node(0, 1, arr,
                    new Mapping(m_aryColumnNames));
            }
            
            _ncDestination.Add(node);

            return node;
        }
        
        /// <summary>
        /// Also adds the component to the matching side list; the tree node is always created.
        /// </summary>
        public Node AddComponentNodeToTree(string _strName, int _nImageIndex, object _objValue, object _objNode, NodeCollection _ncDestination, SkinComponentType _compType) {
            object[] arr = new object[] { _strName, _nImageIndex, _objValue, _objNode, null, null };

            if (_ncDestination.Parent != null) {
                arr[4] = _ncDestination.Parent[COL_NODE];
            }
            arr[5] = GetPath(_ncDestination.Parent);

            Node node;
            if (_compType == SkinComponentType.Text) {
                // The name check ignores case because it uses ToUpper. Text components whose names
                // contain these markers appear in the tree but not in the text list.
                if (!_strName.ToUpper().Contains("_IMAGEPATH") 
                    && !_strName.ToUpper().Contains("_COLORSET") 
                    && !_strName.ToUpper().Contains("COLOR_")) {
                    AddListRow(m_alText, arr);
                }
                node = new Node(2, 3, arr,
                new Mapping(m_aryColumnNames));
            } else {
                if (_compType == SkinComponentType.Image) {
                    AddListRow(m_alImages, arr);
                } else if (_compType == SkinComponentType.Color) {
                    AddListRow(m_alColors, arr);
                }
                node = new Node(0, 1, arr,
                    new Mapping(m_aryColumnNames));
            }
            
            _ncDestination.Add(node);

            return node;
        }

        public void AddListRow(AdvancedList _list, object[] _dataAry) {
            Row row = new Row(0, 1, _dataAry, new Mapping(m_aryColumnNames));
            _list.DataRows.Add(row);
        }

        /// <summary>
        /// Searches depth-first across the whole subtree and matches on StoreValueName. It updates
        /// only the first match and returns true as soon as one is found, so later duplicates keep
        /// their old values.
        /// </summary>
        public bool FindAndUpdateNode(SkinComponent _component, int _newImageIndex, object _newValue, NodeCollection _collection) {
            
            foreach (Node node in _collection) {
                if (node[COL_NODE] is SkinComponent &&
                    ((SkinComponent)node[COL_NODE]).StoreValueName == _component.StoreValueName) {
                    node[COL_VALUE] = _newValue;
                    node[COL_IMAGE] = _newImageIndex;

                    return true;
                } else if (FindAndUpdateNode(_component, _newImageIndex, _newValue, node.Nodes)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the tree overload, this searches one flat row collection, updates the first match
        /// only, and does not report whether a row was found.
        /// </summary>
        public void FindAndUpdateNode(SkinComponent _component, int _newImageIndex, object _newValue, RowCollection _rows) {
            
            foreach (Row row in _rows) {
                if (row[COL_NODE] is SkinComponent &&
                    ((SkinComponent)row[COL_NODE]).StoreValueName == _component.StoreValueName) {
                    row[COL_VALUE] = _newValue;
                    row[COL_IMAGE] = _newImageIndex;

                    break;
                }
            }
        }

        #region Members

        /// <summary>
        /// These lists receive rows from AddComponentNodeToTree according to the component's kind.
        /// </summary>
        private AdvancedList m_alImages;
        private AdvancedList m_alColors;
        private AdvancedList m_alText;
        /// <summary>
        /// GetPath treats Nodes[0] of this tree as the root that paths are built below.
        /// </summary>
        private AdvancedTree m_atDefault;

        #endregion
    }
}
