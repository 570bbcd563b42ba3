/*
 * Edits a skin archive held by a SkinManager. The skin's sections and components are shown in a
 * tree and in three lists filtered by type, and the selected component is edited in a
 * ComponentDetails panel. Loading runs LoadSkin, then UnloadSkin, then the manager's LoadSkin,
 * then LoadTree and LoadSection, which build nodes through plSkin and fill a shared image list
 * with previews. Edits reach the manager through CommitComponentChanges, either on every value
 * change while Auto Apply is checked or from the Apply button, and FindAndUpdateNode keeps all
 * four views in step. Saving commits, compacts and sorts the archive, and a dirty flag decides
 * when opening or closing prompts to save.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Skinning;
using Resco.Controls.AdvancedList;
using Resco.Controls.AdvancedTree;
using Node = Resco.Controls.AdvancedTree.Node;
using Row = Resco.Controls.AdvancedList.Row;

namespace dalnoNia.InterfaceLayer {

   /// <summary>
   /// Tree nodes and list rows carry the model in keyed cells, which the handlers below read
   /// instead of keeping their own selection state. "NODE" holds the Skin, SkinSection or
   /// SkinComponent, and "PARENT" is cast to the owning SkinSection. "VALUE" holds the preview
   /// value, and "PATH" and "NAME" build the status-bar path.
   /// </summary>
   public class Form1 : Form {

      /// <summary>
      /// Set by the manager's OnComponentPersisted event and by delete and paste, and cleared only
      /// by the Save menu. Opening, picking a recent skin or closing prompts to save only while
      /// this is true and a skin with tree nodes is loaded.
      /// </summary>
      private bool m_bDirty;
      /// <summary>
      /// Created once in the constructor and reused for every skin that is opened, created or
      /// imported.
      /// </summary>
      private SkinManager m_smManager;
      private PresentationLayer.plSkin m_plSkin;
      private frmSearch m_frmSearch;
      /// <summary>
      /// Holds the SkinComponent or SkinSection built by the copy command. Paste consumes it and
      /// sets it back to null, so each copy can be pasted once.
      /// </summary>
      private object m_copiedObject;
      private object m_copiedObjectValue;
      private IContainer components;
      private MenuStrip menuStrip1;
      private ToolStripMenuItem m_miFile;
      private ToolStripMenuItem m_miNew;
      private ToolStripMenuItem m_miOpen;
      private OpenFileDialog m_dlgOpenFile;
      private SaveFileDialog m_dlgSaveFile;
      /// <summary>
      /// Shared by the tree and all three lists, which are hooked up in the constructor, and nodes
      /// store indices into it. LoadTree disposes and clears it before rebuilding, so an index is
      /// only valid for the current tree.
      /// </summary>
      private ImageList m_ilTreeImages;
      private ToolStripMenuItem m_miSkin;
      private ToolStripMenuItem m_miSetName;
      private ToolStripMenuItem m_miSave;
      private ToolStrip m_tsBar;
      private ToolStripButton m_sbInsertComponent;
      private ToolStripButton m_sbInsertSection;
      private ToolStripButton m_sbDelete;
      private ToolStripButton m_sbCopy;
      private ToolStripButton m_sbPaste;
      private ToolStripSeparator toolStripSeparator1;
      private AdvancedTree m_atSkin;
      private ComponentDetails m_ndDetails;
      private ContextMenuStrip m_cmMenu;
      private ToolStripMenuItem m_cmiDelete;
      private ToolStripMenuItem m_cmiCopy;
      private ToolStripMenuItem m_cmiPaste;
      private ToolStripMenuItem m_cmiRename;
      private ToolStripMenuItem m_miRevert;
      private ToolStripMenuItem m_miRecents;
      private Button m_btnApply;
      private ToolStripMenuItem optionsToolStripMenuItem;
      private ToolStripMenuItem m_miDevMode;
      private StatusStrip m_ssStatus;
      /// <summary>
      /// Tag holds the path string of the last selection, and the clipboard commands read it from
      /// there.
      /// </summary>
      private ToolStripSplitButton m_btnPath;
      private ToolStripMenuItem m_miClipboard;
      private ToolStripMenuItem m_miTest;
      private ToolStripButton m_sbMassInsert;
      private ToolStripMenuItem m_miGenerate;
      private ToolStripMenuItem m_miExit;
      private NodeTemplate PictureNode;
      private Resco.Controls.AdvancedTree.TextCell textCell1;
      private Resco.Controls.AdvancedTree.ImageCell imageCell1;
      private NodeTemplate PictureNodeSelected;
      private Resco.Controls.AdvancedTree.TextCell textCell2;
      private Resco.Controls.AdvancedTree.ImageCell imageCell2;
      private NodeTemplate TextNode;
      private Resco.Controls.AdvancedTree.TextCell textCell3;
      private NodeTemplate TextNodeSelected;
      private Resco.Controls.AdvancedTree.TextCell textCell4;
      private ToolStripMenuItem colapseAllToolStripMenuItem;
      private ToolStripMenuItem expandAllToolStripMenuItem;
      private ToolStripMenuItem m_cmdGridLines;
      private ToolStripMenuItem m_cmdSearch;
      private ToolStripMenuItem m_cmdTest;
      private ToolStripMenuItem m_cmdSaveAs;
      private ToolStripMenuItem m_cmdCreateNewSkin;
      private ToolStripMenuItem m_cmdReplaceSkin;
      private ToolStripMenuItem m_cmiDeleteAllComp;
      private ToolStripMenuItem m_miAutoApply;
      private ToolStripMenuItem m_miCopyToString;
      private ToolStripMenuItem m_cmiStringToClipboard;
      private ToolStripMenuItem m_mbRefresh;
      private ToolStripMenuItem m_cmdExport;
      private ToolStripMenuItem m_cmdImport;
      private ToolStripMenuItem m_cmdMerge;
      private ToolStripMenuItem m_cmdComponentCount;
      private ToolStripMenuItem m_cmdSetVersion;
      public GroupBox m_gbApply;
      private Label m_lblAutoApply;
      private Label m_lblAutoApplyOnOff;
      private ToolStripMenuItem massColorChangeToolStripMenuItem;
      private ToolStripMenuItem colorToolStripMenuItem;
      private ToolStripMenuItem imagesToolStripMenuItem;
      private TabControl m_tabControl;
      private TabPage m_tabMain;
      private TabPage m_tabImages;
      private AdvancedList m_alImages;
      private RowTemplate RowTemplate1;
      private Resco.Controls.AdvancedList.TextCell textCell5;
      private Resco.Controls.AdvancedList.TextCell textCell7;
      private Resco.Controls.AdvancedList.ImageCell imageCell3;
      private RowTemplate rowTemplate2;
      private Resco.Controls.AdvancedList.TextCell textCell6;
      private Resco.Controls.AdvancedList.TextCell textCell8;
      private Resco.Controls.AdvancedList.ImageCell imageCell4;
      private TabPage m_tabColors;
      private AdvancedList m_alColors;
      private RowTemplate rowTemplate3;
      private Resco.Controls.AdvancedList.TextCell textCell9;
      private Resco.Controls.AdvancedList.TextCell textCell10;
      private Resco.Controls.AdvancedList.ImageCell imageCell9;
      private RowTemplate rowTemplate4;
      private Resco.Controls.AdvancedList.TextCell textCell11;
      private Resco.Controls.AdvancedList.TextCell textCell12;
      private Resco.Controls.AdvancedList.ImageCell imageCell10;
      private TabPage m_tabText;
      private AdvancedList m_alText;
      private RowTemplate rowTemplate5;
      private Resco.Controls.AdvancedList.TextCell textCell13;
      private Resco.Controls.AdvancedList.TextCell textCell14;
      private Resco.Controls.AdvancedList.TextCell textCell17;
      private RowTemplate rowTemplate6;
      private Resco.Controls.AdvancedList.TextCell textCell15;
      private Resco.Controls.AdvancedList.TextCell textCell16;
      private Resco.Controls.AdvancedList.TextCell textCell18;
      private Resco.Controls.AdvancedList.ImageCell imageCell5;
      private Resco.Controls.AdvancedList.ImageCell imageCell6;
      private Resco.Controls.AdvancedList.ImageCell imageCell7;
      private Resco.Controls.AdvancedList.ImageCell imageCell8;
      private ContextMenuStrip m_cmListMenu;
      private ToolStripMenuItem m_cmiListPath;
      private ToolStripMenuItem m_cmdCompare;

      #region Initialize
      /// <summary>
      /// 
      /// </summary>
      public Form1() {
         // Must run first, because every later step uses the controls the designer creates.
         InitializeComponent();

         // Init the presentation layer.
         m_plSkin = new PresentationLayer.plSkin(m_atSkin, m_alImages, m_alColors, m_alText);

         this.Text = "Northwind Skinning Tool (v." + this.ProductVersion + ")";

         // Setup the skin manager and delegates.
         m_smManager = new SkinManager();
         // Every persist the manager reports marks the skin as dirty.
         m_smManager.OnComponentPersisted += ComponentPersisted;

         // Clear the component controls.
         m_ndDetails.ResetControls();

         // Populate the recents menu.
         m_plSkin.PopulateRecents(m_miRecents, m_miRecentItem_Click);

         // Get the dev mode.
         object objDevMode = RegistryHelper.Load("DalnoNia", "DevMode");
         // When no value is stored in the registry, Developer Mode stays unchecked, as set by the
         // designer.
         if (objDevMode != null) {
            m_miDevMode.Checked = bool.Parse(objDevMode.ToString());
         }
         // Called directly so the toolbar, context menus and name box match the mode even when
         // Checked did not change and no CheckedChanged event fired. The handler also writes the
         // value back to the registry.
         m_miDevMode_CheckedChanged(null, null);

         InitializeButtons(false);
         m_atSkin.GridLines = false;

         // Hook up the image lists.
         m_alImages.ImageLists.Add(m_ilTreeImages);
         m_alColors.ImageLists.Add(m_ilTreeImages);
         m_alText.ImageLists.Add(m_ilTreeImages);

         // Auto Apply defaults to on when nothing is stored. A stored value that bool.Parse
         // rejects is logged and leaves the item unchecked.
         try {
            object objAutoApply = RegistryHelper.Load("DalnoNia", "AutoApply");
            if (objAutoApply != null) {
               m_miAutoApply.Checked = bool.Parse(objAutoApply.ToString());
            }
            else {
               m_miAutoApply.Checked = true;
            }
         }
         catch (Exception ex) {
            TraceFileHelper.Exception(ex);
         }
         // ApplyBox runs first so the Apply box and the On/Off label show the loaded setting. The
         // explicit handler call then writes that setting to the registry.
         ApplyBox();
         m_miAutoApply_CheckedChanged(null, null);

         // While Auto Apply is checked, every value change in the details panel is committed at
         // once through this handler.
         m_ndDetails.OnComponentValueChange += m_ndDetails_OnComponentValueChange;
      }

      /// <summary>
      /// 
      /// </summary>
      private void ComponentPersisted() {
         m_bDirty = true;
      }

      #endregion Initialize

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_enable"></param>
      private void InitializeButtons(bool _enable) {
         // Toggles the commands that need a loaded skin. The constructor and UnloadSkin pass
         // false, and LoadTree enables the same commands again on its own.
         m_cmdSearch.Enabled = _enable;
         m_cmdTest.Enabled = _enable;
         m_cmdSaveAs.Enabled = _enable;
         m_cmdExport.Enabled = _enable;
         m_miSkin.Enabled = _enable;
      }

      #region Control Events

      /// <summary>
      /// 
      /// </summary>
      private void m_ndDetails_OnComponentValueChange() {
         // With Auto Apply off, changes wait in the details panel until the Apply button calls
         // CommitComponentChanges.
         if (m_miAutoApply.Checked) {
            CommitComponentChanges();
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miNew_Click(object sender, EventArgs e) {
         NewSkin(false);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_bImport"></param>
      private void NewSkin(bool _bImport) {
         // An empty folder path makes the import branch ask the user for a folder instead of using
         // a given one.
         NewSkin(_bImport, string.Empty);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_bImport"></param>
      /// <param name="_folderPath"></param>
      private void NewSkin(bool _bImport, string _folderPath) {
         // After the settings dialog there are three outcomes: a blank skin saved to a chosen
         // file, a skin built from a folder passed in by merge, or a skin imported from a folder
         // the user picks. CreateSkinArchive always creates the archive before anything is
         // imported into it. SaveSkin runs at the end and returns without saving when the manager
         // has no skin.
         SkinSettingsDialog strNameDlg = new SkinSettingsDialog(_bImport);
         if (strNameDlg.ShowDialog() == DialogResult.OK) {

            // Check to verify if the skin was one based on the import file system or not.
            if (!strNameDlg.SkinFromFileSystem && m_dlgSaveFile.ShowDialog() == DialogResult.OK) {
               // This is the blank-skin case. The settings dialog did not ask for a file-system
               // source, so the archive is created empty and shown at once.
               Cursor.Current = Cursors.WaitCursor;

               // Setup the new skin.
               string strPath = m_dlgSaveFile.FileName;
               m_smManager.CreateSkinArchive(strPath, strNameDlg.SkinName, true);
               m_plSkin.AddToRecentSkins(strPath);
               m_plSkin.PopulateRecents(m_miRecents, m_miRecentItem_Click);

               LoadTree();

               Cursor.Current = Cursors.Default;
            }

            // Showed a folder from within the application build directory.
            else if (!string.IsNullOrEmpty(_folderPath)) {
               // The folder passed in by the caller is imported into a new archive and then
               // deleted recursively. If the import throws, the error is logged and the delete is
               // skipped, so the folder is kept.
               Cursor.Current = Cursors.WaitCursor;

               var saveDialog = new SaveFileDialog();
               if (saveDialog.ShowDialog() == DialogResult.OK) {
                  // Create the skin.
                  m_smManager.CreateSkinArchive(saveDialog.FileName, strNameDlg.SkinName, true);

                  // Import it.
                  try {
                     Cursor.Current = Cursors.WaitCursor;
                     SkinFileSystemReflector.ImportFromFileSystem(m_smManager, _folderPath);

                     m_plSkin.AddToRecentSkins(saveDialog.FileName);
                     m_plSkin.PopulateRecents(m_miRecents, m_miRecentItem_Click);

                     Directory.Delete(_folderPath, true);
                     LoadTree();
                     Cursor.Current = Cursors.Default;
                  }
                  catch (Exception ex) {
                     TraceFileHelper.Exception(ex);
                     TraceFileHelper.Exception("Failed to load skin from file system");
                  }
               }
               Cursor.Current = Cursors.Default;
            }

            // Import the skin.
            else {

               // Both a source folder and a target file must be chosen. Cancelling either one
               // skips creating the archive.
               var browseDialog = new FolderBrowserDialog();
               if (browseDialog.ShowDialog() == DialogResult.OK && m_dlgSaveFile.ShowDialog() == DialogResult.OK) {
                  // Create the skin.
                  m_smManager.CreateSkinArchive(m_dlgSaveFile.FileName, strNameDlg.SkinName, true);

                  // Import it.
                  try {
                     Cursor.Current = Cursors.WaitCursor;
                     SkinFileSystemReflector.ImportFromFileSystem(m_smManager, browseDialog.SelectedPath);

                     m_plSkin.AddToRecentSkins(m_dlgSaveFile.FileName);
                     m_plSkin.PopulateRecents(m_miRecents, m_miRecentItem_Click);

                     LoadTree();
                     Cursor.Current = Cursors.Default;
                  }
                  catch (Exception ex) {
                     TraceFileHelper.Exception(ex);
                     TraceFileHelper.Exception("Failed to load skin from file system");
                  }
               }
            }

            // Save the new skin.
            SaveSkin(false);
            // Revert stays off for a freshly created skin.
            m_miRevert.Enabled = false;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miOpen_Click(object sender, EventArgs e) {
         if (m_dlgOpenFile.ShowDialog() == DialogResult.OK) {

            // Only ask to save if we was a current skin loaded.
            if (m_smManager != null && m_smManager.Skin != null && m_atSkin.Nodes.Count > 0 && m_bDirty) {
               // Yes saves first, Cancel aborts the open, and No drops the unsaved changes and
               // goes on.
               DialogResult isSave = MessageBox.Show(this, "Do you want to save your changes?", "Save Changes?",
                  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
               if (isSave == DialogResult.Yes) {
                  Cursor.Current = Cursors.WaitCursor;
                  SaveSkin(false);

                  m_miRevert.Enabled = false;
                  Cursor.Current = Cursors.Default;
               }
               else if (isSave == DialogResult.Cancel) {
                  return;
               }
            }

            string skinPath = m_dlgOpenFile.FileName;
            // LoadSkin catches its own failures and reports them in a message box.
            LoadSkin(skinPath);

            m_miRevert.Enabled = false;
            Cursor.Current = Cursors.Default;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
         // Only ask to save if we was a current skin loaded.
         if (m_smManager != null && m_smManager.Skin != null && m_atSkin.Nodes.Count > 0 && m_bDirty) {
            // Cancel also stops the window from closing, through e.Cancel. Otherwise the recents
            // list is saved and the manager disposed as the window closes.
            DialogResult isSave = MessageBox.Show(this, "Do you want to save your changes?", "Save Changes?",
               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (isSave == DialogResult.Yes) {
               Cursor.Current = Cursors.WaitCursor;
               SaveSkin(false);
               Cursor.Current = Cursors.Default;
            }
            else if (isSave == DialogResult.Cancel) {
               e.Cancel = true;
               return;
            }
         }

         m_plSkin.SaveRecents();
         m_smManager.Dispose();
      }

      #endregion Control Events

      #region Form Methods

      /// <summary>
      /// Load the skin into the tree control. It is recursive.
      /// </summary>
      private void LoadTree() {
         // Does nothing until a skin is loaded or created.
         if (m_smManager == null || m_smManager.Skin == null) {
            return;
         }

         // Clear the tree and component controls.
         m_atSkin.Nodes.Clear();
         m_ndDetails.ResetControls();

         m_miGenerate.Enabled = true;
         m_miSave.Enabled = true;
         m_cmdComponentCount.Enabled = true;
         m_cmdSetVersion.Enabled = true;
         m_miRevert.Enabled = true;
         m_miSkin.Enabled = true;

         // Clear the images.
         foreach (var v in m_ilTreeImages.Images) {
            ((Image)v).Dispose();
         }
         // Each image is disposed before the list is cleared. The three lists are emptied too,
         // because their rows use indices into the same image list.
         m_ilTreeImages.Images.Clear();
         m_alImages.DataRows.Clear();
         m_alColors.DataRows.Clear();
         m_alText.DataRows.Clear();

         // Create the skin node.
         m_plSkin.AddNodeToTree("Skin: " + m_smManager.Skin.Name, -1, null, m_smManager.Skin, m_atSkin.Nodes);

         // Get its sections.
         if (m_smManager.Skin.Sections != null) {
            // The "Skin:" root is Nodes[0], so every top-level section is added under it and then
            // filled by LoadSection.
            foreach (var ssSection in m_smManager.Skin.Sections) {
               // Add the root section to the tree.
               Node ndSection = m_plSkin.AddNodeToTree(ssSection.Name, -1, null, ssSection, m_atSkin.Nodes[0].Nodes);
               LoadSection(ssSection, ndSection);
            }
         }

         // The tree is rebuilt fully collapsed, so expansion state is lost on every reload.
         m_atSkin.CollapseAll();

         m_cmdTest.Enabled = true;
         m_cmdSearch.Enabled = true;
         m_cmdSaveAs.Enabled = true;
         m_cmdExport.Enabled = true;
         m_cmdImport.Enabled = true;
      }

      /// <summary>
      /// Load a section into its node. It is recursive.
      /// </summary>
      /// <param name="_ssSection"></param>
      /// <param name="_ndParent"></param>
      private void LoadSection(SkinSection _ssSection, Node _ndParent) {
         // Add the sub sections.
         if (_ssSection.Sections != null) {
            // Subsections are added before the section's own components, so child sections come
            // first under each node. The recursion builds each subtree depth first.
            foreach (var ssSection in _ssSection.Sections) {
               // Add the section to the tree.
               Node ndSection = m_plSkin.AddNodeToTree(ssSection.Name, -1, null, ssSection, _ndParent.Nodes);

               // Check the sub section. (Recursive)
               LoadSection(ssSection, ndSection);
            }
         }

         // Add the components.
         if (_ssSection.Components != null) {
            foreach (SkinComponent scComponent in _ssSection.Components) {
               // To account for the component being old copied properties.
               if (scComponent.CopiedValue != null) {
                  // Any component that still carries a CopiedValue has that value persisted, the
                  // field cleared and the archive saved, once per such component.
                  m_smManager.PersistComponentValue(scComponent, scComponent.CopiedValue);
                  scComponent.CopiedValue = null;
                  m_smManager.Save();
               }

               // Configure the display based on the component type.
               if (scComponent.Kind == SkinComponentType.Image) {
                  // It is a sprite. Load the preview thumbnail if so and add it to the image list then the tree.
                  Image imgThumb = (Image)m_smManager.LoadComponentValuePreview(scComponent);
                  // The preview's Tag is read as a Size. For example, a 64x32 preview of a
                  // component named "Button" gives the node text "Button\n(64x32)". Right after
                  // Add, the new image's index is Count - 1.
                  if (imgThumb != null) {
                     m_ilTreeImages.Images.Add(imgThumb);
                     var objSize = (Size)imgThumb.Tag;
                     string strDimen = string.Format("\n({0}x{1})", objSize.Width, objSize.Height);
                     m_plSkin.AddComponentNodeToTree(scComponent.Name + strDimen, m_ilTreeImages.Images.Count - 1, imgThumb, scComponent, _ndParent.Nodes, scComponent.Kind);
                  }
                  else {
                     try {
                        // Without a preview, the node falls back to image index 0. If adding it
                        // throws, only a message is shown and the component is left out of the
                        // tree.
                        m_plSkin.AddComponentNodeToTree(scComponent.Name, 0, null, scComponent, _ndParent.Nodes, scComponent.Kind);
                     }
                     catch {
                        MessageBox.Show("Error loading " + scComponent.Name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                     }
                  }
               }
               else if (scComponent.Kind == SkinComponentType.Color) {
                  // It is a color.  Load the value and add it to the image list then the tree.
                  Image imgThumb = null;
                  Color cClrVal = Color.White;
                  // If either load throws, a blank 10x10 bitmap replaces the preview and the color
                  // stays White.
                  try {
                     imgThumb = (Image)m_smManager.LoadComponentValuePreview(scComponent);
                     cClrVal = (Color)m_smManager.LoadComponentValue(scComponent);
                  }
                  catch (Exception ex) {
                     imgThumb = new Bitmap(10, 10);
                     var strMessage = ex.Message;
                  }

                  m_ilTreeImages.Images.Add(imgThumb);
                  m_plSkin.AddComponentNodeToTree(scComponent.Name, m_ilTreeImages.Images.Count - 1, cClrVal, scComponent, _ndParent.Nodes, scComponent.Kind);
               }
               else if (scComponent.Kind == SkinComponentType.Text) {
                  // It is a string. Load the value into the tree.               
                  var strVal = (string)m_smManager.LoadComponentValuePreview(scComponent);
                  // Text nodes carry the loaded string as their value. The image index passed is
                  // that of the last image added so far.
                  m_plSkin.AddComponentNodeToTree(scComponent.Name, m_ilTreeImages.Images.Count - 1, strVal, scComponent, _ndParent.Nodes, scComponent.Kind);
               }
               else {
                  // It is a generic file.  Load the value into the tree.
                  var strVal = "Generic File";
                  // Any other kind is shown with the fixed text "Generic File" instead of loading
                  // its data.
                  m_plSkin.AddComponentNodeToTree(scComponent.Name, m_ilTreeImages.Images.Count - 1, strVal, scComponent, _ndParent.Nodes, scComponent.Kind);
               }
            }
         }
      }
      #endregion Form Methods

      #region Menu Events

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miSetName_Click(object sender, EventArgs e) {
         // Only the name changes. It is saved at once and becomes the window title, replacing the
         // title set in the constructor.
         SkinSettingsDialog strNameDlg = new SkinSettingsDialog(false);
         if (strNameDlg.ShowDialog() == DialogResult.OK) {
            Cursor.Current = Cursors.WaitCursor;
            m_smManager.Skin.Name = strNameDlg.SkinName;
            m_smManager.Save();
            Text = strNameDlg.SkinName;
            Cursor.Current = Cursors.Default;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_sbInsertComponent_Click(object sender, EventArgs e) {
         if (m_atSkin.ActiveNode == null && m_atSkin.ActiveNode["PARENT"] != null && m_atSkin.ActiveNode["PARENT"] is SkinSection) {
            return;
         }

         var ssSection = (SkinSection)m_atSkin.ActiveNode["NODE"];
         ComponentSettingsDialog insCDialog = new ComponentSettingsDialog(ssSection.Sections, ssSection.Components);

         if (insCDialog.ShowDialog() == DialogResult.OK) {
            // Get the component stuff.
            Cursor.Current = Cursors.WaitCursor;
            var component = insCDialog.GetComponent();
            // The dialog returns two values. The preview drives the tree node and the image list,
            // while the real value is the one handed to the manager for storage.
            var val = insCDialog.GetComponentPreviewValue();
            var diskVal = insCDialog.GetComponentRealValue();

            // Add the component to the skin and tree.
            m_smManager.AddComponent(component, ssSection, diskVal);
            if (val != null && val is Image) {
               m_ilTreeImages.Images.Add((Image)val);
               m_plSkin.AddComponentNodeToTree(component.Name, m_ilTreeImages.Images.Count - 1, val, component, m_atSkin.ActiveNode.Nodes, component.Kind);
            }
            else if (val != null && val is Color) {
               // For colors, the preview image and the Color are read back from the manager after
               // AddComponent, so the node shows what was stored.
               var ph = (Image)m_smManager.LoadComponentValuePreview(component);
               Color cClrVal = (Color)m_smManager.LoadComponentValue(component);

               m_ilTreeImages.Images.Add(ph);
               m_plSkin.AddComponentNodeToTree(component.Name, m_ilTreeImages.Images.Count - 1, cClrVal, component, m_atSkin.ActiveNode.Nodes, component.Kind);
            }
            else {
               // Text and other kinds get image index -1 and the raw preview value.
               m_plSkin.AddComponentNodeToTree(component.Name, -1, val, component, m_atSkin.ActiveNode.Nodes, component.Kind);
            }

            Cursor.Current = Cursors.Default;
            m_miRevert.Enabled = true;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_sbMassInsert_Click(object sender, EventArgs e) {
         if (m_atSkin.ActiveNode == null && m_atSkin.ActiveNode["PARENT"] != null && m_atSkin.ActiveNode["PARENT"] is SkinSection) {
            return;
         }

         // The active node's model is cast to SkinSection, and new components go under it and
         // under its tree node.
         SkinSection skinSection = (SkinSection)m_atSkin.ActiveNode["NODE"];
         OpenFileDialog fileDialog = new OpenFileDialog();
         fileDialog.Multiselect = true;
         fileDialog.Filter = "PNGs|*.png";
         fileDialog.Title = "Import Media";
         // The wait cursor is set before the file dialog opens and is reset only after the loop.
         Cursor.Current = Cursors.WaitCursor;

         try {
            if (fileDialog.ShowDialog(this) == DialogResult.OK) {

               // Each PNG becomes an Image component named after the file without its extension,
               // so "close.png" becomes "close". The raw file bytes are stored. A thumbnail from
               // ImageHelper.GetThumbnail with 200 and 200 goes into the image list, and the full
               // bitmap is disposed.
               foreach (string strFile in fileDialog.FileNames) {

                  var component = new SkinComponent();
                  component.Kind = SkinComponentType.Image;
                  component.Set = true;

                  // Get the file name.
                  component.Name = Path.GetFileNameWithoutExtension(strFile);

                  // Get the preview image.
                  var imgPreview = new Bitmap(strFile);

                  // Load the file data as the byte array and persist it.
                  var data = File.ReadAllBytes(strFile);
                  m_smManager.AddComponent(component, skinSection, data);

                  // Update the UI values.
                  Bitmap thumb = ImageHelper.GetThumbnail(imgPreview, 200, 200);
                  m_ilTreeImages.Images.Add(thumb);
                  m_plSkin.AddComponentNodeToTree(component.Name, m_ilTreeImages.Images.Count - 1, thumb, component, m_atSkin.ActiveNode.Nodes, component.Kind);

                  // Dispose.
                  imgPreview.Dispose();

                  m_miRevert.Enabled = true;
               }
            }
         }
         catch (Exception ex) {
            // An exception stops the loop. Components added before it stay in both the skin and
            // the tree.
            MessageBox.Show("Failed to import all media.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            TraceFileHelper.Exception(ex);
         }

         Cursor.Current = Cursors.Default;

         fileDialog.Dispose();
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_sbDelete_Click(object sender, EventArgs e) {
         if (m_atSkin.ActiveNode == null) {
            return;
         }

         if (MessageBox.Show("Are you sure you would like to delete this node?", "Delete?", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK) {
            Cursor.Current = Cursors.WaitCursor;

            // Components are removed from their PARENT section. Every other node goes through
            // DeleteSection with its PARENT. The tree node is then removed from whichever
            // collection holds it.
            if (m_atSkin.ActiveNode["NODE"] is SkinComponent) {
               m_smManager.DeleteComponent((SkinComponent)m_atSkin.ActiveNode["NODE"], (SkinSection)m_atSkin.ActiveNode["PARENT"]);
            }
            else if (m_atSkin.ActiveNode["NODE"] is SkinSection) {
               // Section to delete had a section to delete.
               m_smManager.DeleteSection((SkinSection)m_atSkin.ActiveNode["NODE"], (SkinSection)m_atSkin.ActiveNode["PARENT"]);
            }
            else if (m_atSkin.ActiveNode["PARENT"] is SkinSection) {
               m_smManager.DeleteSection((SkinSection)m_atSkin.ActiveNode["NODE"], (SkinSection)m_atSkin.ActiveNode["PARENT"]);
            }
            else {
               m_smManager.DeleteSection((SkinSection)m_atSkin.ActiveNode["NODE"], (SkinSection)m_atSkin.ActiveNode["PARENT"]);
            }

            m_atSkin.ActiveNode.ParentCollection.Remove(m_atSkin.ActiveNode);

            Cursor.Current = Cursors.Default;

            m_miRevert.Enabled = true;
            m_bDirty = true;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_sbCopy_Click(object sender, EventArgs e) {
         if (m_atSkin.ActiveNode == null) {
            return;
         }

         Cursor.Current = Cursors.WaitCursor;

         // Copying a component.
         if (m_atSkin.ActiveNode["NODE"] is SkinComponent) {
            // Copy the node.
            m_copiedObject = new SkinComponent();

            // Copy the value too.
            object value = m_smManager.LoadComponentValue((SkinComponent)m_atSkin.ActiveNode["NODE"]);
            ((SkinComponent)m_copiedObject).CopyFrom((SkinComponent)m_atSkin.ActiveNode["NODE"], value);
         }
         // Copying a section.
         else if (m_atSkin.ActiveNode["NODE"] is SkinSection) {
            // Components are copied together with their value loaded from the manager. Sections
            // are copied by SkinSection.CopyFrom, which is given the manager. The skin itself is
            // not changed, yet revert is enabled afterwards.
            var ssCopy = m_atSkin.ActiveNode["NODE"] as SkinSection;
            var ssCopied = new SkinSection();
            ssCopied.CopyFrom(ssCopy, m_smManager);
            m_copiedObject = ssCopied;
         }

         Cursor.Current = Cursors.Default;
         m_miRevert.Enabled = true;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_sbPaste_Click(object sender, EventArgs e) {
         if (m_atSkin.ActiveNode == null) {
            return;
         }

         // Pasting a component.
         if (m_copiedObject is SkinComponent) {
            // The active node is cast to SkinSection as the target. The details panel, the tree
            // node (image index 0) and the manager each receive the copy's CopiedValue.
            SkinComponent scCopied = (SkinComponent)m_copiedObject;
            SkinSection ssParent = (SkinSection)m_atSkin.ActiveNode["NODE"];

            // Add it.
            m_ndDetails.SetComponent(scCopied, scCopied.CopiedValue);
            m_plSkin.AddComponentNodeToTree(scCopied.Name, 0, scCopied.CopiedValue, scCopied, m_atSkin.ActiveNode.Nodes, scCopied.Kind);
            m_smManager.AddComponent(scCopied, ssParent, scCopied.CopiedValue);
         }

         // Pasting a section.
         else if (m_copiedObject is SkinSection) {
            // A section can be pasted under the root Skin or under another section. Its new node
            // becomes the active node. LoadSection then builds the subtree, persisting any
            // component that still holds a CopiedValue.
            if (m_atSkin.ActiveNode["NODE"] is Skin) {
               ((Skin)m_atSkin.ActiveNode["NODE"]).Sections.Add((SkinSection)m_copiedObject);
            }
            else {
               ((SkinSection)m_atSkin.ActiveNode["NODE"]).Sections.Add((SkinSection)m_copiedObject);
            }

            // Add it.
            m_plSkin.AddNodeToTree(((SkinSection)m_copiedObject).Name, -1, null, (SkinSection)m_copiedObject, m_atSkin.ActiveNode.Nodes);

            // Set it as the selected node.
            m_atSkin.ActiveNode = m_atSkin.ActiveNode.Nodes[m_atSkin.ActiveNode.Nodes.Count - 1];
            m_miRevert.Enabled = true;

            // Load the rest.
            LoadSection((SkinSection)m_copiedObject, m_atSkin.ActiveNode);
         }
         else {
            MessageBox.Show(@"type is: " + m_copiedObject.GetType());
         }

         // Clearing the copy means the same object is not added twice. The next NodeSelection then
         // disables paste.
         m_copiedObject = null;
         m_bDirty = true;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_sbInsertSection_Click(object sender, EventArgs e) {
         // Nothing happens when no node is selected or the node has no model.
         Node node = m_atSkin.ActiveNode;
         if (node == null || node["NODE"] == null) {
            return;
         }

         SectionSettingsDialog ssDialog;

         // Selected node is the root so no components are allowed.
         if (node["NODE"] is Skin) {
            ssDialog = new SectionSettingsDialog(((Skin)node["NODE"]).Sections, null);
         }

         // Selected node is a section so it could have sections and components.
         else {
            ssDialog = new SectionSettingsDialog(((SkinSection)node["NODE"]).Sections, ((SkinSection)node["NODE"]).Components);
         }

         if (ssDialog.ShowDialog() == DialogResult.OK) {
            // Add the section to the skin.
            if (node["NODE"] is Skin) {
               ((Skin)node["NODE"]).Sections.Add(ssDialog.Section);
            }
            else {
               ((SkinSection)node["NODE"]).Sections.Add(ssDialog.Section);
            }

            // Add it and select the node.
            m_plSkin.AddNodeToTree(ssDialog.Section.Name, -1, null, ssDialog.Section, node.Nodes);
            // The new section is the last child, so Nodes[Count - 1] selects it.
            m_atSkin.ActiveNode = node.Nodes[node.Nodes.Count - 1];

            m_miRevert.Enabled = true;
         }
      }

      #endregion Menu Events

      #region Selection

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_node"></param>
      /// <param name="_value"></param>
      private void NodeSelection(object _node, object _value) {

         // Enables the toolbar and decides which commands apply to the selection. The root, or no
         // selection, allows only section insert and paste. A section allows everything. A
         // component allows only delete and copy.
         m_tsBar.Enabled = true;

         if (_node == null || _node is Skin) {
            // Clear the component controls.
            m_ndDetails.ResetControls();

            m_sbDelete.Enabled = false;
            m_sbInsertComponent.Enabled = false;
            m_sbCopy.Enabled = false;
            m_sbPaste.Enabled = m_copiedObject != null;
            m_sbInsertSection.Enabled = true;

            m_cmiDelete.Enabled = false;
            m_cmiDeleteAllComp.Enabled = false;
            m_cmiRename.Enabled = false;

            ApplyBox();
            m_sbMassInsert.Enabled = false;

         }
         else if (_node is SkinSection) {
            // Clear the component controls.
            m_ndDetails.ResetControls();

            m_sbDelete.Enabled = true;
            m_sbInsertComponent.Enabled = true;
            m_sbCopy.Enabled = true;
            m_sbPaste.Enabled = m_copiedObject != null;
            m_sbInsertSection.Enabled = true;

            m_cmiDelete.Enabled = true;
            m_cmiDeleteAllComp.Enabled = true;
            m_cmiRename.Enabled = true;

            ApplyBox();
            m_sbMassInsert.Enabled = true;

         }
         else {
            SkinComponent scComponent = (SkinComponent)_node;
            // Image nodes hold a preview as VALUE, so the full image is loaded from the manager.
            // Other kinds use the node's VALUE directly.
            if (scComponent.Kind == SkinComponentType.Image) {
               // Get the value from the real image.
               m_ndDetails.SetComponent(scComponent, m_smManager.LoadComponentValue(scComponent));
            }
            else {
               m_ndDetails.SetComponent(scComponent, _value);
            }

            m_sbDelete.Enabled = true;
            m_sbInsertComponent.Enabled = false;
            m_sbCopy.Enabled = true;
            m_sbPaste.Enabled = false;
            m_sbInsertSection.Enabled = false;

            m_cmiDelete.Enabled = true;
            m_cmiDeleteAllComp.Enabled = false;
            m_cmiRename.Enabled = false;

            ApplyBox();
            m_sbMassInsert.Enabled = false;
         }

         // Selecting a component leaves paste off even when a copy is held. The context menu items
         // mirror the toolbar buttons.
         if (m_copiedObject == null) {
            m_sbPaste.Enabled = false;
         }
         m_cmiCopy.Enabled = m_sbCopy.Enabled;
         m_cmiPaste.Enabled = m_sbPaste.Enabled;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_node"></param>
      private void NodeSelection(Node _node) {
         // Passes NODE and VALUE on to the main overload, then sets the status path. For example,
         // PATH "A\B" and NAME "C" give the Tag "A\B\C".
         if (_node == null) {
            NodeSelection(null, null);
         }
         else {
            NodeSelection(_node["NODE"], _node["VALUE"]);
         }

         string currentPath = _node["PATH"] + "\\" + _node["NAME"];
         m_btnPath.Text = "Current Path: " + currentPath;
         m_btnPath.Tag = currentPath;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_row"></param>
      private void NodeSelection(Row _row) {
         if (_row == null) {
            NodeSelection(null, null);
         }
         else {
            NodeSelection(_row["NODE"], _row["VALUE"]);
         }

         string currentPath = _row["PATH"] + "\\" + _row["NAME"];
         m_btnPath.Text = "Current Path: " + currentPath;
         m_btnPath.Tag = currentPath;
      }

      #endregion Selection

      #region Node Slection

      /// <summary>
      /// 
      /// </summary>
      private void ApplyBox() {
         // With Auto Apply on, the Apply box is always hidden. With it off, the box appears only
         // while the tree's selected node holds a component. Only the On/Off text and its color
         // differ between the cases.
         if (m_miAutoApply.Checked) {
            m_gbApply.Visible = false;
            m_lblAutoApply.Text = "Option Auto Apply:";
            m_lblAutoApplyOnOff.Text = "On";
            m_lblAutoApplyOnOff.ForeColor = Color.Green;
         }
         else if (m_atSkin.SelectedNode != null && m_atSkin.SelectedNode["NODE"] is SkinComponent) {
            m_gbApply.Visible = true;
            m_btnApply.Enabled = true;
            m_lblAutoApply.Text = "Option Auto Apply:";
            m_lblAutoApplyOnOff.Text = "Off";
            m_lblAutoApplyOnOff.ForeColor = Color.Red;
         }
         else {
            m_gbApply.Visible = false;
            m_lblAutoApply.Text = "Option Auto Apply:";
            m_lblAutoApplyOnOff.Text = "Off";
            m_lblAutoApplyOnOff.ForeColor = Color.Red;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_atSkin_AfterNodeSelect(object sender, NodeEventArgs e) {
         // Tree selection and the three list RowSelect handlers all end in NodeSelection.
         NodeSelection(e.Node);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_alImages_RowSelect(object sender, RowEventArgs e) {
         NodeSelection(e.DataRow);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_alText_RowSelect(object sender, RowEventArgs e) {
         NodeSelection(e.DataRow);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_alColors_RowSelect(object sender, RowEventArgs e) {
         NodeSelection(e.DataRow);
      }

      /// <summary>
      /// 
      /// </summary>
      private void CommitComponentChanges() {
         // Reads the component being edited from the details panel, and does nothing if none is
         // loaded. The component's fields are updated before its disk value is persisted. The
         // preview then decides whether a new image is appended.
         var component = m_ndDetails.GetComponent();
         if (m_smManager != null && component != null) {
            Cursor.Current = Cursors.WaitCursor;
            m_smManager.UpdateComponent(component, m_ndDetails.GetComponent());

            var prvVal = m_ndDetails.GetComponentPreviewValue();
            var diskVal = m_ndDetails.GetComponentRealValue();
            m_smManager.PersistComponentValue(component, diskVal);

            // Determine if the image list needs to be refreshed.
            int nNewImgIndex = -1;
            // Image previews are appended as they are, while color previews are rebuilt by the
            // manager. Text and other kinds pass index -1.
            if (prvVal != null && prvVal is Image) {
               m_ilTreeImages.Images.Add((Image)prvVal);
               nNewImgIndex = m_ilTreeImages.Images.Count - 1;
            }
            else if (prvVal != null && prvVal is Color) {
               Image ph = (Image)m_smManager.LoadComponentValuePreview(m_ndDetails.GetComponent());
               m_ilTreeImages.Images.Add(ph);
               nNewImgIndex = m_ilTreeImages.Images.Count - 1;
            }

            // Update the image in the trees.          
            m_plSkin.FindAndUpdateNode(component, nNewImgIndex, prvVal, m_atSkin.Nodes);
            // All four views are searched for the same component, so the tree and every list show
            // the new preview.
            m_plSkin.FindAndUpdateNode(component, nNewImgIndex, prvVal, m_alImages.DataRows);
            m_plSkin.FindAndUpdateNode(component, nNewImgIndex, prvVal, m_alColors.DataRows);
            m_plSkin.FindAndUpdateNode(component, nNewImgIndex, prvVal, m_alText.DataRows);

            Cursor.Current = Cursors.Default;
         }
      }

      #endregion Slection

      private void m_cmiRename_Click(object sender, EventArgs e) {
         // Only section nodes can be renamed. The dialog gets the parent's sections, plus its
         // components unless the parent is the root, along with the current name. The model and
         // the node's NAME cell are both updated, but nothing is saved here.
         if (m_atSkin.ActiveNode["NODE"] is SkinSection) {
            SectionSettingsDialog ssDialog;
            // Selected node is the root so no components are allowed.
            if (m_atSkin.ActiveNode.Parent["NODE"] is Skin) {
               ssDialog = new SectionSettingsDialog(((Skin)m_atSkin.ActiveNode.Parent["NODE"]).Sections, null, ((SkinSection)m_atSkin.ActiveNode["NODE"]).Name);
            }
            // Selected node is a section so it could have sections and components.
            else {
               ssDialog = new SectionSettingsDialog(((SkinSection)m_atSkin.ActiveNode.Parent["NODE"]).Sections, ((SkinSection)m_atSkin.ActiveNode.Parent["NODE"]).Components, ((SkinSection)m_atSkin.ActiveNode["NODE"]).Name);
            }

            if (ssDialog.ShowDialog() == DialogResult.OK) {
               Cursor.Current = Cursors.WaitCursor;
               ((SkinSection)m_atSkin.ActiveNode["NODE"]).Name = ssDialog.Section.Name;
               m_atSkin.ActiveNode["NAME"] = ssDialog.Section.Name;
               Cursor.Current = Cursors.Default;
               m_miRevert.Enabled = true;
            }
         }
      }

      private void m_cmiDelete_Click(object sender, EventArgs e) {
         // Calls the toolbar handler directly, and that handler asks for confirmation itself.
         m_sbDelete_Click(null, null);
         m_miRevert.Enabled = true;
      }

      private void m_cmiCopy_Click(object sender, EventArgs e) {
         m_sbCopy.PerformClick();
      }

      private void m_cmiPaste_Click(object sender, EventArgs e) {
         m_sbPaste.PerformClick();
      }

      private void m_cmiDeleteAllComp_Click(object sender, EventArgs e) {
         if (m_atSkin.ActiveNode == null) {
            return;
         }

         // Only the active node's direct child components are removed. Its subsections and their
         // components stay.
         if (MessageBox.Show("Are you sure you would like to delete the components under this section?", "Delete?", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK) {
            var ndDelete = new List<Node>();

            // Get the list of nodes to delete.
            Cursor.Current = Cursors.WaitCursor;
            // Removal from the tree waits for a second loop, so the node collection is not changed
            // while it is being enumerated.
            foreach (Node node in m_atSkin.ActiveNode.Nodes) {
               if (node["NODE"] is SkinComponent) {
                  m_smManager.DeleteComponent((SkinComponent)node["NODE"], (SkinSection)node["PARENT"]);
                  ndDelete.Add(node);
               }
            }

            // Delete them.
            foreach (Node node in ndDelete) {
               m_atSkin.ActiveNode.Nodes.Remove(node);
            }

            Cursor.Current = Cursors.Default;
            m_miRevert.Enabled = true;
         }
      }

      private void m_miRevert_Click(object sender, EventArgs e) {
         // After confirmation, the manager goes back to its last committed state and the tree is
         // rebuilt. Revert is disabled afterwards whether or not the user confirmed.
         if (m_smManager != null && m_smManager.Skin != null && MessageBox.Show(this, "Are you sure you want to revert to the last saved version?", "Revert?", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
         {
            Cursor.Current = Cursors.WaitCursor;

            m_smManager.RevertToOriginal();
            LoadTree();

            Cursor.Current = Cursors.Default;
         }

         m_miRevert.Enabled = false;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miSave_Click(object sender, EventArgs e) {
         SaveSkin(false);
         m_bDirty = false;
      }

      /// <summary>
      /// 
      /// </summary>
      private void UnloadSkin() {
         // Clears the tree and the details panel and disables the skin commands. The three lists
         // and the image list are left for the next LoadTree to clear.
         if (m_smManager != null) {
            m_smManager.Dispose();
            m_smManager.UnloadSkin();
            m_atSkin.Nodes.Clear();

            m_ndDetails.ResetControls();
            InitializeButtons(false);
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miRecentItem_Click(object sender, EventArgs e) {
         // Only ask to save if we was a current skin loaded.
         if (m_smManager != null && m_smManager.Skin != null && m_atSkin.Nodes.Count > 0 && m_bDirty) {
            DialogResult isSave = MessageBox.Show(this, "Do you want to save your changes?", "Save Changes?",
               MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (isSave == DialogResult.Yes) {
               Cursor.Current = Cursors.WaitCursor;
               SaveSkin(false);

               m_miRevert.Enabled = false;
               Cursor.Current = Cursors.Default;
            }
            else if (isSave == DialogResult.Cancel) {
               return;
            }
         }

         // The clicked menu item's Text is used as the skin path.
         var mi = (ToolStripMenuItem)sender;
         string skinPath = mi.Text;
         LoadSkin(skinPath);

         m_miRevert.Enabled = false;
      }

      /// <summary>
      /// 
      /// </summary>
      private void LoadSkin(string _strPath) {
         // On success, the path moves into the recents menu. If manager.LoadSkin throws, the
         // previous skin has already been unloaded and the tree stays empty. The message depends
         // on the extension, ignoring case: "x.FAT" or "x.dat" is reported as corrupt, anything
         // else as unsupported.
         try {
            Cursor.Current = Cursors.WaitCursor;

            // Unload the manager.
            UnloadSkin();

            // Load the skin.
            m_smManager.LoadSkin(_strPath, true);

            // Populate the tree.
            LoadTree();

            // Add to recents.
            m_plSkin.AddToRecentSkins(_strPath);
            m_plSkin.PopulateRecents(m_miRecents, m_miRecentItem_Click);

            Cursor.Current = Cursors.Default;
         }
         catch (Exception ex) {
            string strErrorMsg = "Failed to load skin: \n" + _strPath;
            string strExt = Path.GetExtension(_strPath);

            Cursor.Current = Cursors.Default;
            if (strExt.ToLower() == ".fat" || strExt.ToLower() == ".dat") {
               MessageBox.Show(strErrorMsg + "\nFile is corrupt.", "Skin Load", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else {
               MessageBox.Show(strErrorMsg + "\nThe file type is unsupported.", "Skin Load", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            TraceFileHelper.Exception(ex);
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_btnApply_Click(object sender, EventArgs e) {
         // Apply always commits, whatever the Auto Apply setting, and then enables revert.
         CommitComponentChanges();

         m_miRevert.Enabled = true;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miDevMode_Click(object sender, EventArgs e) {
         // Only flips Checked, and the CheckedChanged handler does the work.
         m_miDevMode.Checked = !m_miDevMode.Checked;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miDevMode_CheckedChanged(object sender, EventArgs e) {
         // Developer mode shows the editing toolbar and the string-path items, attaches the
         // context menus to the tree and lists, and makes the component name editable. Turning it
         // off hides and detaches them again.
         RegistryHelper.Save("DalnoNia", "DevMode", m_miDevMode.Checked);

         if (m_miDevMode.Checked) {
            m_tsBar.Visible = true;
            m_miCopyToString.Visible = true;
            m_cmiStringToClipboard.Visible = true;
            m_atSkin.ContextMenuStrip = m_cmMenu;
            m_alColors.ContextMenuStrip = m_cmListMenu;
            m_alImages.ContextMenuStrip = m_cmListMenu;
            m_alText.ContextMenuStrip = m_cmListMenu;
            m_ndDetails.m_tbName.ReadOnly = false;
         }
         else {
            m_tsBar.Visible = false;
            m_cmiStringToClipboard.Visible = false;
            m_miCopyToString.Visible = false;
            m_atSkin.ContextMenuStrip = null;
            m_alColors.ContextMenuStrip = null;
            m_alImages.ContextMenuStrip = null;
            m_alText.ContextMenuStrip = null;
            m_ndDetails.m_tbName.ReadOnly = true;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miAutoApply_Click(object sender, EventArgs e) {
         // CheckedChanged stores the new setting, and ApplyBox updates the Apply box at once.
         m_miAutoApply.Checked = !m_miAutoApply.Checked;
         ApplyBox();
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miAutoApply_CheckedChanged(object sender, EventArgs e) {
         RegistryHelper.Save("DalnoNia", "AutoApply", m_miAutoApply.Checked);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miClipboard_Click(object sender, EventArgs e) {
         if (m_btnPath.Tag != null) {
            // Copies the raw status path. Passing true keeps the data on the clipboard after the
            // application exits.
            Clipboard.SetDataObject(m_btnPath.Tag, true);
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miTest_Click(object sender, EventArgs e) {
         TestDialog test = new TestDialog();
         test.SkinManager = m_smManager;
         test.ShowDialog(this);

         // Revert is enabled only when the test dialog closes with OK.
         if (test.DialogResult == DialogResult.OK) {
            m_miRevert.Enabled = true;
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miGenerate_Click(object sender, EventArgs e) {
         // Save the skin.
         Cursor.Current = Cursors.WaitCursor;
         // Generation works on committed files. The archive is committed first, then its FAT and
         // DAT files are copied into the chosen folder next to lanteNo.exe. The tool runs with
         // SCREENCAP and then SCREENCAPWVGA. Afterwards the copies replace the originals and the
         // skin is reloaded from them.
         m_smManager.CommitToOriginal();
         Cursor.Current = Cursors.Default;

         // Start the generation process.
         MessageBox.Show(@"Skin saved. Please locate your DalviTor (for PC) directory so that generation can begin.");
         var folderBrowser = new FolderBrowserDialog();
         folderBrowser.ShowNewFolderButton = false;
         if (folderBrowser.ShowDialog(this) == DialogResult.OK) {
            string strExePath = Path.Combine(folderBrowser.SelectedPath, "lanteNo.exe");
            string strFatFile = m_smManager.FATPath;
            strFatFile = strFatFile.TrimEnd(".working".ToCharArray());
            string strDatFile = m_smManager.DATPath;
            strDatFile = strDatFile.TrimEnd(".working".ToCharArray());

            // Inspect will always name the screen shot files that way.
            string strFatFileDest = Path.Combine(folderBrowser.SelectedPath, Path.GetFileName(strFatFile));
            string strDatFileDest = Path.Combine(folderBrowser.SelectedPath, Path.GetFileName(strDatFile));

            // Check to make sure we can see the exe.
            if (!File.Exists(strExePath)) {
               // This check happens before any file is copied, so choosing the wrong folder
               // changes nothing.
               MessageBox.Show("Unable to locate DalviTor in that directory.", "Unable to Locate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return;
            }

            MessageBox.Show("DalviTor will now automatically generate screen images. Do not interact with the screen until you are given a message indicating that the process is complete.");
            Cursor.Current = Cursors.WaitCursor;

            // Replace the copies.
            if (File.Exists(strFatFileDest)) {
               File.Delete(strFatFileDest);
            }
            if (File.Exists(strDatFileDest)) {
               File.Delete(strDatFileDest);
            }
            // File.Copy without the overwrite flag throws when the target exists. That is why both
            // targets are deleted first, here and again when the copies are brought back.
            File.Copy(strFatFile, strFatFileDest);
            File.Copy(strDatFile, strDatFileDest);

            // First process.
            Process p1 = Process.Start(strExePath, "SCREENCAP");
            // The form stays minimized through both runs and is restored at the end. Each run gets
            // one second, then up to 300000 ms (five minutes) to exit.
            this.WindowState = FormWindowState.Minimized;
            Thread.Sleep(1000);
            p1.WaitForExit(300000); // Give up to five minutes.
            p1.Dispose();

            // WVGA process.
            p1 = Process.Start(strExePath, "SCREENCAPWVGA");
            Thread.Sleep(1000);
            p1.WaitForExit(300000); // Give up to five minutes.
            p1.Dispose();

            // Replace the originals.
            if (File.Exists(strFatFile)) {
               File.Delete(strFatFile);
            }
            if (File.Exists(strDatFile)) {
               File.Delete(strDatFile);
            }
            File.Copy(strFatFileDest, strFatFile);
            File.Copy(strDatFileDest, strDatFile);

            // Reload and done.
            LoadSkin(strFatFile);

            Cursor.Current = Cursors.Default;
            this.WindowState = FormWindowState.Normal;

            MessageBox.Show("Screen generation is complete.");
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miExit_Click(object sender, EventArgs e) {
         // Close raises FormClosing, so the save prompt applies here as well.
         this.Close();
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void colapseAllToolStripMenuItem_Click(object sender, EventArgs e) {
         m_atSkin.CollapseAll();
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void expandAllToolStripMenuItem_Click(object sender, EventArgs e) {
         m_atSkin.ExpandAll();
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_cmdGridLines_Click(object sender, EventArgs e) {
         // The menu text names the state the next click will switch to.
         if (!m_atSkin.GridLines) {
            m_atSkin.GridLines = true;
            m_cmdGridLines.Text = "Grid Lines Off";
         }
         else {
            m_atSkin.GridLines = false;
            m_cmdGridLines.Text = "Grid Lines On";
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_cmdSearch_Click(object sender, EventArgs e) {
         // One search window is kept and reused. frmSearch is given this form, whose public
         // FindNextSearch, FindNode and ReplaceText it can call.
         if (m_frmSearch != null) {
            m_frmSearch.Show();
            m_frmSearch.BringToFront();
            m_frmSearch.Focus();
         }
         else {
            m_frmSearch = new frmSearch(this);
            m_frmSearch.Show();
            m_frmSearch.BringToFront();
            m_frmSearch.Focus();
         }
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_strNodeName"></param>
      /// <param name="_startNode"></param>
      /// <param name="_caseSensitive"></param>
      /// <param name="_replace"></param>
      /// <returns></returns>
      public Node FindNextSearch(string _strNodeName, Node _startNode, bool _caseSensitive, bool _replace) {
         // Searches the whole tree from the top, passing over everything up to and including
         // _startNode, so repeated calls with the last result move forward through the matches. A
         // hit is revealed in a collapsed tree, selected and loaded into the details panel. A null
         // result means there is no further match.
         Node ndResult = null;

         // Set the start node.
         if (_startNode != null) {
            ndResult = _startNode;
         }

         // Find and select.
         ndResult = FindNode(_strNodeName, m_atSkin.Nodes, ref ndResult, _caseSensitive, _replace);
         if (ndResult != null) {
            m_atSkin.CollapseAll();
            m_atSkin.EnsureVisible(ndResult);
            ndResult.Selected = true;
            m_atSkin.ActiveNode = ndResult;
            NodeSelection(ndResult);
         }

         // If null, then nothing was found.
         return ndResult;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_strTarget"></param>
      /// <param name="_collection"></param>
      /// <param name="_caseSensitive"></param>
      /// <param name="_replace"></param>
      /// <returns></returns>
      public Node FindNode(string _strTarget, NodeCollection _collection, bool _caseSensitive, bool _replace) {
         // With no node to skip past, every node can match.
         Node ndSkipTo = null;
         return FindNode(_strTarget, _collection, ref ndSkipTo, _caseSensitive, _replace);
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="_strTarget"></param>
      /// <param name="_collection"></param>
      /// <param name="_skipPastNode"></param>
      /// <param name="_caseSensitive"></param>
      /// <param name="_replace"></param>
      /// <returns></returns>
      public Node FindNode(string _strTarget, NodeCollection _collection, ref Node _skipPastNode, bool _caseSensitive, bool _replace) {
         // Walks the collection depth first, checking each node before its children. The ref
         // _skipPastNode is shared through the recursion: nodes are passed over until that node is
         // met, then it becomes null and later nodes can match. Find mode matches the first text
         // cell or a string VALUE, while replace mode matches VALUE only. Case-insensitive mode
         // lowers both sides, so "OK" finds "okButton". Exceptions are swallowed.
         Node ndChild = null;
         Node ndFound = null;

         try {
            // Dig through the collection.
            foreach (Node node in _collection) {

               // Get the compare data.
               var checkString = node.StringData;

               // Handle the name of node.
               string strName = checkString[0];

               // Handle the content of the node.
               var strValue = "";
               // Only string values take part, so image and color nodes match by name alone.
               if (node["VALUE"] is string) {
                  strValue = node["VALUE"].ToString();
               }

               // Get the comparison string we want to check against.
               bool checkContentName = _caseSensitive ? strName.Contains(_strTarget) || strValue.Contains(_strTarget)
                                                      : strName.ToLower().Contains(_strTarget.ToLower()) || strValue.ToLower().Contains(_strTarget.ToLower());

               bool checkContentValue = _caseSensitive ? strValue.Contains(_strTarget)
                                                       : strValue.ToLower().Contains(_strTarget.ToLower());


               // Check to see if we are looking ahead or not.
               if (_skipPastNode != null) {
                  if (_skipPastNode == node) {
                     _skipPastNode = null;
                  }
               }
               else if (!_replace && checkContentName) {
                  ndFound = node;
                  break;
               }
               else if (_replace && checkContentValue) {
                  ndFound = node;
                  break;
               }

               // Check the children.
               if (node.Nodes != null) {
                  // A hit among the children also ends this level. ndChild takes precedence over
                  // ndFound in the return.
                  ndChild = FindNode(_strTarget, node.Nodes, ref _skipPastNode, _caseSensitive, _replace);
                  if (ndChild != null) {
                     break;
                  }
               }
            }
         }
         catch {
            // Eat exceptions.
         }

         return (ndChild ?? ndFound);
      }

      /// <summary>
      /// Handle key strokes.
      /// </summary>
      /// <param name="keyData"></param>
      /// <returns></returns>
      protected override bool ProcessDialogKey(Keys keyData) {
         // Ctrl+F opens search when search is enabled. The key is consumed either way, so the base
         // class never sees it.
         Keys f = Keys.Control | Keys.F;
         if (keyData == f) {
            if (m_cmdSearch.Enabled) {
               m_cmdSearch_Click(null, null);
            }
            return true;
         }

         return base.ProcessDialogKey(keyData);
      }

      private void SaveSkin(bool _showMessage) {
         // The commit runs both before and after Compact and Sort, so the last committed state is
         // the compacted, sorted archive. Failures are shown and logged, and revert is left
         // enabled after success.
         if (m_smManager != null && m_smManager.Skin != null) {
            try {
               Cursor.Current = Cursors.WaitCursor;

               m_smManager.CommitToOriginal();
               m_smManager.Compact();
               m_smManager.Sort();
               m_smManager.CommitToOriginal();

               Cursor.Current = Cursors.Default;

               if (_showMessage) {
                  MessageBox.Show("Skin saved.");
               }

               // Make sure revert is enabled.
               m_miRevert.Enabled = true;
            }
            catch (Exception ex) {
               MessageBox.Show("Unable to save file.", "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
               TraceFileHelper.Exception(ex);
            }
         }  
      }

      private void SaveSkinAs() {
         SkinSettingsDialog strNameDlg = new SkinSettingsDialog(false);
         // The file is chosen before the name, and cancelling either dialog changes nothing.
         // SaveAsSkinArchive is given the new path and name. The tree is then reloaded and the
         // skin saved with a confirmation message.
         if (m_dlgSaveFile.ShowDialog() == DialogResult.OK && strNameDlg.ShowDialog() == DialogResult.OK) {
            Cursor.Current = Cursors.WaitCursor;

            string strPath = m_dlgSaveFile.FileName;
            m_smManager.SaveAsSkinArchive(strPath, strNameDlg.SkinName);
            m_plSkin.AddToRecentSkins(strPath);
            m_plSkin.PopulateRecents(m_miRecents, m_miRecentItem_Click);

            LoadTree();

            SaveSkin(true);

            Cursor.Current = Cursors.Default;
         }
      }

      private void m_cmdSaveAs_Click(object sender, EventArgs e) {
         SaveSkinAs();
      }

      private void m_cmdCreateNewSkin_Click(object sender, EventArgs e) {
         // Yes saves the current skin, No skips saving, and Cancel stops. The skin is then saved
         // under a new file and name, GenerateTestImages runs on the manager and the tree is
         // rebuilt.
         DialogResult drSave = MessageBox.Show("Save present skin?", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
         if (drSave == DialogResult.Yes) {
            SaveSkin(false);
         }
         else if (drSave == DialogResult.Cancel) {
            return;
         }

         Cursor.Current = Cursors.WaitCursor;
         SaveSkinAs();

         m_plSkin.GenerateTestImages(m_smManager);

         LoadTree();
         Cursor.Current = Cursors.Default;
      }

      private void m_cmdReplaceSkin_Click(object sender, EventArgs e) {
         // Works like creating a new skin, except that GenerateTestImages runs on the skin already
         // open.
         DialogResult drSave = MessageBox.Show("Save present skin?", "Save", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
         if (drSave == DialogResult.Yes) {
            SaveSkin(false);
         }
         else if (drSave == DialogResult.Cancel) {
            return;
         }

         Cursor.Current = Cursors.WaitCursor;

         m_plSkin.GenerateTestImages(m_smManager);

         LoadTree();
         Cursor.Current = Cursors.Default;
      }

      /// <summary>
      /// 
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_miCopyToString_Click(object sender, EventArgs e) {
         if (m_btnPath.Tag != null && m_btnPath.Tag is string) {
            // Unlike Copy To Clipboard, this copies the path after PathTag has reformatted it.
            string strPathTag = PathTag((string)m_btnPath.Tag);
            Clipboard.SetDataObject(strPathTag, true);
         }
      }

      /// <summary>
      /// Drops the first character, doubles every backslash and, if the last segment contains a
      /// newline, cuts the result there. For example, "\Main\Icons\close" followed by a newline and
      /// "(16x16)" becomes "Main\\Icons\\close", with literal backslash pairs. The loop copies
      /// everything up to and including each doubled backslash into val, then removes that part
      /// from path.
      /// </summary>
      private string PathTag(string path) {
         Node node = m_atSkin.SelectedNode;
         var name = node.StringData[0];

         int index = 0;
         path = path.Remove(0, 1);
         string val = "";

         while (path.Contains("\\")) {
            index = path.IndexOf("\\");
            path = path.Insert(index, "\\");
            index += 2;
            val += path.Substring(0, index);
            path = path.Remove(0, index);
         }

         val += path;

         if (path.Contains("\n")) {
            index = val.IndexOf("\n");
            val = val.Remove(index, val.Length - index);
         }
         return val;
      }

      private void m_cmiStringToClipboard_Click(object sender, EventArgs e) {
         // Failures to set the clipboard are logged instead of thrown.
         if (m_btnPath.Tag != null && m_btnPath.Tag is string) {
            string path = PathTag((string)m_btnPath.Tag);

            try {
               Clipboard.SetDataObject(path, true);
            }
            catch (Exception ex) {
               TraceFileHelper.Exception(ex);
            }
         }
      }

      /// <summary>
      /// The list context menu copies the same PathTag string as the tree's String Path item.
      /// </summary>
      private void m_cmiListPath_Click(object sender, EventArgs e) {
         if (m_btnPath.Tag != null && m_btnPath.Tag is string) {
            string path = PathTag((string)m_btnPath.Tag);

            try {
               Clipboard.SetDataObject(path, true);
            }
            catch (Exception ex) {
               TraceFileHelper.Exception(ex);
            }
         }
      }

      private void m_mbRefresh_Click(object sender, EventArgs e) {
         Cursor.Current = Cursors.WaitCursor;
         // Rebuilds every view from the manager's current state, which drops expansion and
         // selection.
         LoadTree();
         Cursor.Current = Cursors.Default;
      }

      private void m_cmdExport_Click(object sender, EventArgs e) {
         var browseDialog = new FolderBrowserDialog();
         if (browseDialog.ShowDialog() == DialogResult.OK) {
            Cursor.Current = Cursors.WaitCursor;
            // Writes the skin out to the chosen folder and leaves the skin itself unchanged.
            SkinFileSystemReflector.ExportToFileSystem(m_smManager, browseDialog.SelectedPath);
            Cursor.Current = Cursors.Default;
         }
      }

      private void m_cmdImport_Click(object sender, EventArgs e) {
         // Import is NewSkin with the file-system option offered in the settings dialog.
         NewSkin(true);
      }

      private void m_cmdMerge_Click(object sender, EventArgs e) {
         // The current skin is unloaded before the merge dialog opens, even if the dialog is then
         // cancelled. On OK, the dialog's folder is imported as a new skin, and NewSkin then
         // deletes that folder.
         UnloadSkin();

         var mergeDialog = new MergeSkinsDialog();
         mergeDialog.ShowDialog(this);

         if (mergeDialog.DialogResult == DialogResult.OK) {
            NewSkin(true, mergeDialog.Path);
         }
      }

      private void m_cmdComponentCount_Click(object sender, EventArgs e) {
         int nCount = 0;

         // ComponentCount adds the component totals of all nested sections, and the loop then adds
         // the section's own components. For example, section A with 2 components and a subsection
         // B with 3 gives 3 + 2 = 5.
         foreach (SkinSection section in m_smManager.Skin.Sections) {
            ComponentCount(section, ref nCount);
            nCount += section.Components.Count;
         }

         MessageBox.Show(String.Format("Number of components: {0}", nCount), "Component Count", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      private void ComponentCount(SkinSection _skinSection, ref int _count) {
         foreach (SkinSection section in _skinSection.Sections) {
            ComponentCount(section, ref _count);
            _count += section.Components.Count;
         }
      }

      private void m_cmdSetVersion_Click(object sender, EventArgs e) {
         // The new version is set on the skin in memory only and is written by the next save.
         VersionDialog versionDialog = new VersionDialog(m_smManager.Skin.AppVersion);
         if (versionDialog.ShowDialog() == DialogResult.OK) {
            m_smManager.Skin.AppVersion = versionDialog.NewVersion;
            m_miRevert.Enabled = true;
         }
      }

      /// <summary>
      /// The details panel takes the new text, CommitComponentChanges pushes it to the manager and
      /// every view, and the panel is then reloaded from the node's VALUE. _node must hold a
      /// SkinComponent.
      /// </summary>
      public void ReplaceText(Resco.Controls.AdvancedTree.Node _node, string _value) {
         // Replace the value in the details box.
         m_ndDetails.ReplaceText(_value);

         // Commit the change as if the button was clicked. 
         // This will update the value in the tree and manager.
         CommitComponentChanges();

         // Update the value in the details box.
         SkinComponent scComponent = (SkinComponent)_node["NODE"];
         m_ndDetails.SetComponent(scComponent, _node["VALUE"]);

         // Enable revert.
         m_miRevert.Enabled = true;
      }

      /// <summary>
      /// Handle the trees after the expand. The tree object is not
      /// handles the states properly after an expans is done. This
      /// method is to keep the expansion icons from appearring where
      /// they shoudln't.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void m_atSkin_AfterExpand(object sender, NodeEventArgs e) {
         // After a parent is expanded, any child with no descendants loses its plus/minus sign.
         // GetNodeCount(true) counts the whole subtree.
         if (e.Node.GetNodeCount(true) != 0) {
            foreach (Node n in e.Node.Nodes) {
               if (n.GetNodeCount(true) == 0) {
                  n.HidePlusMinus = true;
               }
            }
         }
      }

      private void colorToolStripMenuItem_Click(object sender, EventArgs e) {
         // Every Color component gets the color picked in the dialog. The tree is then rebuilt so
         // the new swatches show.
         var proceed = MessageBox.Show("This will modify ALL color values. Do you wish to continue ?", "Are you sure ?", MessageBoxButtons.YesNo);

         if (proceed == DialogResult.Yes) {
            var colorForm = new ColorDialog();
            colorForm.ShowDialog(this);
            var color = colorForm.Color;

            ReColorComponents(color, SkinComponentType.Color);

            LoadTree();
         }
      }

      private void ReColorComponents(Color _color, SkinComponentType _componentType) {
         // Visits each top-level section, and ReColor recurses into the subsections.
         foreach (SkinSection section in m_smManager.Skin.Sections) {
            ReColor(section, _color, _componentType);
         }
      }

      /// <summary>
      /// Subsections are handled before the section's own components. Color components get the
      /// color persisted directly. Image components are replaced by a solid bitmap of the same
      /// size, 1x1 when no image loaded, stored as BMP bytes; a 64x32 image takes 2048 SetPixel
      /// calls. CommitComponentChanges then runs once for each visited section.
      /// </summary>
      private void ReColor(SkinSection _section, Color _color, SkinComponentType _componentTypeToChange) {
         foreach (SkinSection section in _section.Sections) {
            ReColor(section, _color, _componentTypeToChange);
         }

         foreach (SkinComponent component in _section.Components) {
            switch (_componentTypeToChange) {
               case SkinComponentType.Color:
                  if (component.Kind == SkinComponentType.Color) {
                     m_smManager.PersistComponentValue(component, _color);
                  }
                  break;
               case SkinComponentType.Image:
                  if (component.Kind == SkinComponentType.Image) {
                     var img = (Bitmap)m_smManager.LoadComponentValue(component);
                     Bitmap nBitmap = null;

                     if (img == null) {
                        nBitmap = new Bitmap(1, 1);
                     }
                     else {
                        nBitmap = new Bitmap(img.Width, img.Height);
                     }

                     for (int x = 0; x < nBitmap.Width; x++) {
                        for (int y = 0; y < nBitmap.Height; y++) {
                           nBitmap.SetPixel(x, y, _color);
                        }
                     }

                     var ms = new MemoryStream();
                     nBitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

                     m_smManager.PersistComponentValue(component, ms.ToArray());
                  }
                  break;
               default:
                  break;
            }
         }

         CommitComponentChanges();
      }

      private void imagesToolStripMenuItem_Click(object sender, EventArgs e) {
         // Works like the color change but for Image components, each of which becomes a solid
         // block of the chosen color.
         var proceed = MessageBox.Show("This will modify ALL image values. Do you wish to continue ?", "Are you sure ?", MessageBoxButtons.YesNo);

         if (proceed == DialogResult.Yes) {
            var colorForm = new ColorDialog();
            colorForm.ShowDialog(this);
            var color = colorForm.Color;

            ReColorComponents(color, SkinComponentType.Image);

            LoadTree();
         }
      }

      private void m_cmdCompare_Click(object sender, EventArgs e) {

         // Opens the compare dialog modally, and nothing here reads its result.
         CompareDialog compareDialog = new CompareDialog();
         compareDialog.ShowDialog(this);
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing) {
         // Disposing the designer container also disposes the image list and both context menus
         // created with it.
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.PictureNode = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell1 = new Resco.Controls.AdvancedTree.TextCell();
            this.imageCell1 = new Resco.Controls.AdvancedTree.ImageCell();
            this.m_ilTreeImages = new System.Windows.Forms.ImageList(this.components);
            this.PictureNodeSelected = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell2 = new Resco.Controls.AdvancedTree.TextCell();
            this.imageCell2 = new Resco.Controls.AdvancedTree.ImageCell();
            this.TextNode = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell3 = new Resco.Controls.AdvancedTree.TextCell();
            this.TextNodeSelected = new Resco.Controls.AdvancedTree.NodeTemplate();
            this.textCell4 = new Resco.Controls.AdvancedTree.TextCell();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.m_miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miNew = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miRevert = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miGenerate = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miRecents = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdExport = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdImport = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miSetName = new System.Windows.Forms.ToolStripMenuItem();
            this.massColorChangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miDevMode = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miTest = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdTest = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdCreateNewSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdReplaceSkin = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miAutoApply = new System.Windows.Forms.ToolStripMenuItem();
            this.m_mbRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdComponentCount = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdSetVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.colapseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expandAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdGridLines = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.m_dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
            this.m_dlgSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.m_tsBar = new System.Windows.Forms.ToolStrip();
            this.m_sbInsertComponent = new System.Windows.Forms.ToolStripButton();
            this.m_sbInsertSection = new System.Windows.Forms.ToolStripButton();
            this.m_sbMassInsert = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_sbDelete = new System.Windows.Forms.ToolStripButton();
            this.m_sbCopy = new System.Windows.Forms.ToolStripButton();
            this.m_sbPaste = new System.Windows.Forms.ToolStripButton();
            this.m_cmMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_cmiStringToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmiRename = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmiDeleteAllComp = new System.Windows.Forms.ToolStripMenuItem();
            this.m_btnApply = new System.Windows.Forms.Button();
            this.m_gbApply = new System.Windows.Forms.GroupBox();
            this.m_ssStatus = new System.Windows.Forms.StatusStrip();
            this.m_lblAutoApply = new System.Windows.Forms.Label();
            this.m_lblAutoApplyOnOff = new System.Windows.Forms.Label();
            this.m_atSkin = new Resco.Controls.AdvancedTree.AdvancedTree();
            this.m_btnPath = new System.Windows.Forms.ToolStripSplitButton();
            this.m_miClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.m_miCopyToString = new System.Windows.Forms.ToolStripMenuItem();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_tabMain = new System.Windows.Forms.TabPage();
            this.m_tabImages = new System.Windows.Forms.TabPage();
            this.m_alImages = new Resco.Controls.AdvancedList.AdvancedList();
            this.RowTemplate1 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell5 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell7 = new Resco.Controls.AdvancedList.TextCell();
            this.imageCell3 = new Resco.Controls.AdvancedList.ImageCell();
            this.rowTemplate2 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell6 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell8 = new Resco.Controls.AdvancedList.TextCell();
            this.imageCell4 = new Resco.Controls.AdvancedList.ImageCell();
            this.m_tabColors = new System.Windows.Forms.TabPage();
            this.m_alColors = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate3 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell9 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell10 = new Resco.Controls.AdvancedList.TextCell();
            this.imageCell9 = new Resco.Controls.AdvancedList.ImageCell();
            this.rowTemplate4 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell11 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell12 = new Resco.Controls.AdvancedList.TextCell();
            this.imageCell10 = new Resco.Controls.AdvancedList.ImageCell();
            this.m_tabText = new System.Windows.Forms.TabPage();
            this.m_alText = new Resco.Controls.AdvancedList.AdvancedList();
            this.rowTemplate5 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell13 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell14 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell17 = new Resco.Controls.AdvancedList.TextCell();
            this.rowTemplate6 = new Resco.Controls.AdvancedList.RowTemplate();
            this.textCell15 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell16 = new Resco.Controls.AdvancedList.TextCell();
            this.textCell18 = new Resco.Controls.AdvancedList.TextCell();
            this.imageCell5 = new Resco.Controls.AdvancedList.ImageCell();
            this.imageCell6 = new Resco.Controls.AdvancedList.ImageCell();
            this.imageCell7 = new Resco.Controls.AdvancedList.ImageCell();
            this.imageCell8 = new Resco.Controls.AdvancedList.ImageCell();
            this.m_ndDetails = new dalnoNia.InterfaceLayer.ComponentDetails();
            this.m_cmListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_cmiListPath = new System.Windows.Forms.ToolStripMenuItem();
            this.m_cmdCompare = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.m_tsBar.SuspendLayout();
            this.m_cmMenu.SuspendLayout();
            this.m_gbApply.SuspendLayout();
            this.m_tabControl.SuspendLayout();
            this.m_tabMain.SuspendLayout();
            this.m_tabImages.SuspendLayout();
            this.m_tabColors.SuspendLayout();
            this.m_tabText.SuspendLayout();
            this.m_cmListMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // PictureNode
            // 
            this.PictureNode.CellTemplates.Add(this.textCell1);
            this.PictureNode.CellTemplates.Add(this.imageCell1);
            this.PictureNode.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Horzontal);
            this.PictureNode.Height = 60;
            this.PictureNode.Name = "PictureNode";
            // 
            // textCell1
            // 
            this.textCell1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textCell1.Bounds = new System.Drawing.Rectangle(60, 0, -1, 60);
            this.textCell1.DesignName = "textCell1";
            this.textCell1.Location = new System.Drawing.Point(60, 0);
            this.textCell1.Size = new System.Drawing.Size(-1, 60);
            this.textCell1.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // imageCell1
            // 
            this.imageCell1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.imageCell1.AutoResize = true;
            this.imageCell1.Border = Resco.Controls.AdvancedTree.BorderType.Flat;
            this.imageCell1.Bounds = new System.Drawing.Rectangle(0, 0, 56, 56);
            this.imageCell1.DesignName = "imageCell1";
            this.imageCell1.ImageList = this.m_ilTreeImages;
            this.imageCell1.Location = new System.Drawing.Point(0, 0);
            this.imageCell1.Size = new System.Drawing.Size(56, 56);
            // 
            // m_ilTreeImages
            // 
            this.m_ilTreeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ilTreeImages.ImageStream")));
            this.m_ilTreeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ilTreeImages.Images.SetKeyName(0, "0120081255.jpg");
            // 
            // PictureNodeSelected
            // 
            this.PictureNodeSelected.BackColor = System.Drawing.Color.LightGreen;
            this.PictureNodeSelected.CellTemplates.Add(this.textCell2);
            this.PictureNodeSelected.CellTemplates.Add(this.imageCell2);
            this.PictureNodeSelected.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Horzontal);
            this.PictureNodeSelected.Height = 60;
            this.PictureNodeSelected.Name = "PictureNodeSelected";
            // 
            // textCell2
            // 
            this.textCell2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textCell2.Bounds = new System.Drawing.Rectangle(60, 0, -1, 60);
            this.textCell2.DesignName = "textCell2";
            this.textCell2.Location = new System.Drawing.Point(60, 0);
            this.textCell2.Size = new System.Drawing.Size(-1, 60);
            this.textCell2.TextFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // imageCell2
            // 
            this.imageCell2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.imageCell2.AutoResize = true;
            this.imageCell2.Bounds = new System.Drawing.Rectangle(0, 0, 56, 56);
            this.imageCell2.DesignName = "imageCell2";
            this.imageCell2.ImageList = this.m_ilTreeImages;
            this.imageCell2.Location = new System.Drawing.Point(0, 0);
            this.imageCell2.Size = new System.Drawing.Size(56, 56);
            // 
            // TextNode
            // 
            this.TextNode.CellTemplates.Add(this.textCell3);
            this.TextNode.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Horzontal);
            this.TextNode.Height = 30;
            this.TextNode.Name = "TextNode";
            // 
            // textCell3
            // 
            this.textCell3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textCell3.Bounds = new System.Drawing.Rectangle(0, 0, -1, 30);
            this.textCell3.DesignName = "textCell3";
            this.textCell3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textCell3.Location = new System.Drawing.Point(0, 0);
            this.textCell3.Size = new System.Drawing.Size(-1, 30);
            this.textCell3.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // TextNodeSelected
            // 
            this.TextNodeSelected.BackColor = System.Drawing.Color.LightGreen;
            this.TextNodeSelected.CellTemplates.Add(this.textCell4);
            this.TextNodeSelected.GradientBackColor = new Resco.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Resco.Controls.AdvancedTree.FillDirection.Horzontal);
            this.TextNodeSelected.Height = 30;
            this.TextNodeSelected.Name = "TextNodeSelected";
            // 
            // textCell4
            // 
            this.textCell4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.textCell4.Bounds = new System.Drawing.Rectangle(0, 0, -1, 30);
            this.textCell4.DesignName = "textCell4";
            this.textCell4.Location = new System.Drawing.Point(0, 0);
            this.textCell4.Size = new System.Drawing.Size(-1, 30);
            this.textCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_miFile,
            this.m_miSkin,
            this.optionsToolStripMenuItem,
            this.colapseAllToolStripMenuItem,
            this.expandAllToolStripMenuItem,
            this.m_cmdGridLines,
            this.m_cmdSearch});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(620, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // m_miFile
            // 
            this.m_miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_miNew,
            this.m_miOpen,
            this.m_miSave,
            this.m_cmdSaveAs,
            this.m_miRevert,
            this.m_miGenerate,
            this.m_miRecents,
            this.m_cmdExport,
            this.m_cmdImport,
            this.m_cmdMerge,
            this.m_cmdCompare,
            this.m_miExit});
            this.m_miFile.Name = "m_miFile";
            this.m_miFile.Size = new System.Drawing.Size(37, 20);
            this.m_miFile.Text = "File";
            // 
            // m_miNew
            // 
            this.m_miNew.Name = "m_miNew";
            this.m_miNew.Size = new System.Drawing.Size(209, 22);
            this.m_miNew.Text = "New...";
            this.m_miNew.Click += new System.EventHandler(this.m_miNew_Click);
            // 
            // m_miOpen
            // 
            this.m_miOpen.Name = "m_miOpen";
            this.m_miOpen.Size = new System.Drawing.Size(209, 22);
            this.m_miOpen.Text = "Open...";
            this.m_miOpen.Click += new System.EventHandler(this.m_miOpen_Click);
            // 
            // m_miSave
            // 
            this.m_miSave.Enabled = false;
            this.m_miSave.Name = "m_miSave";
            this.m_miSave.Size = new System.Drawing.Size(209, 22);
            this.m_miSave.Text = "Save";
            this.m_miSave.Click += new System.EventHandler(this.m_miSave_Click);
            // 
            // m_cmdSaveAs
            // 
            this.m_cmdSaveAs.Name = "m_cmdSaveAs";
            this.m_cmdSaveAs.Size = new System.Drawing.Size(209, 22);
            this.m_cmdSaveAs.Text = "Save As...";
            this.m_cmdSaveAs.Click += new System.EventHandler(this.m_cmdSaveAs_Click);
            // 
            // m_miRevert
            // 
            this.m_miRevert.Enabled = false;
            this.m_miRevert.Name = "m_miRevert";
            this.m_miRevert.Size = new System.Drawing.Size(209, 22);
            this.m_miRevert.Text = "Revert";
            this.m_miRevert.Click += new System.EventHandler(this.m_miRevert_Click);
            // 
            // m_miGenerate
            // 
            this.m_miGenerate.Enabled = false;
            this.m_miGenerate.Name = "m_miGenerate";
            this.m_miGenerate.Size = new System.Drawing.Size(209, 22);
            this.m_miGenerate.Text = "Generate Screen Images...";
            this.m_miGenerate.Visible = false;
            this.m_miGenerate.Click += new System.EventHandler(this.m_miGenerate_Click);
            // 
            // m_miRecents
            // 
            this.m_miRecents.Name = "m_miRecents";
            this.m_miRecents.Size = new System.Drawing.Size(209, 22);
            this.m_miRecents.Text = "Recent Skins";
            // 
            // m_cmdExport
            // 
            this.m_cmdExport.Name = "m_cmdExport";
            this.m_cmdExport.Size = new System.Drawing.Size(209, 22);
            this.m_cmdExport.Text = "Export...";
            this.m_cmdExport.Click += new System.EventHandler(this.m_cmdExport_Click);
            // 
            // m_cmdImport
            // 
            this.m_cmdImport.Name = "m_cmdImport";
            this.m_cmdImport.Size = new System.Drawing.Size(209, 22);
            this.m_cmdImport.Text = "Import...";
            this.m_cmdImport.Click += new System.EventHandler(this.m_cmdImport_Click);
            // 
            // m_cmdMerge
            // 
            this.m_cmdMerge.Name = "m_cmdMerge";
            this.m_cmdMerge.Size = new System.Drawing.Size(209, 22);
            this.m_cmdMerge.Text = "Merge...";
            this.m_cmdMerge.Click += new System.EventHandler(this.m_cmdMerge_Click);
            // 
            // m_miExit
            // 
            this.m_miExit.Name = "m_miExit";
            this.m_miExit.Size = new System.Drawing.Size(209, 22);
            this.m_miExit.Text = "Exit";
            this.m_miExit.Click += new System.EventHandler(this.m_miExit_Click);
            // 
            // m_miSkin
            // 
            this.m_miSkin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_miSetName,
            this.massColorChangeToolStripMenuItem});
            this.m_miSkin.Enabled = false;
            this.m_miSkin.Name = "m_miSkin";
            this.m_miSkin.Size = new System.Drawing.Size(41, 20);
            this.m_miSkin.Text = "Skin";
            // 
            // m_miSetName
            // 
            this.m_miSetName.Name = "m_miSetName";
            this.m_miSetName.Size = new System.Drawing.Size(177, 22);
            this.m_miSetName.Text = "Set Name...";
            this.m_miSetName.Click += new System.EventHandler(this.m_miSetName_Click);
            // 
            // massColorChangeToolStripMenuItem
            // 
            this.massColorChangeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.colorToolStripMenuItem,
            this.imagesToolStripMenuItem});
            this.massColorChangeToolStripMenuItem.Name = "massColorChangeToolStripMenuItem";
            this.massColorChangeToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.massColorChangeToolStripMenuItem.Text = "Mass Color Change";
            // 
            // colorToolStripMenuItem
            // 
            this.colorToolStripMenuItem.Name = "colorToolStripMenuItem";
            this.colorToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.colorToolStripMenuItem.Text = "Colors";
            this.colorToolStripMenuItem.Click += new System.EventHandler(this.colorToolStripMenuItem_Click);
            // 
            // imagesToolStripMenuItem
            // 
            this.imagesToolStripMenuItem.Name = "imagesToolStripMenuItem";
            this.imagesToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.imagesToolStripMenuItem.Text = "Images";
            this.imagesToolStripMenuItem.Click += new System.EventHandler(this.imagesToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_miDevMode,
            this.m_miTest,
            this.m_cmdTest,
            this.m_miAutoApply,
            this.m_mbRefresh,
            this.m_cmdComponentCount,
            this.m_cmdSetVersion});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // m_miDevMode
            // 
            this.m_miDevMode.Name = "m_miDevMode";
            this.m_miDevMode.Size = new System.Drawing.Size(215, 22);
            this.m_miDevMode.Text = "Developer Mode";
            this.m_miDevMode.CheckedChanged += new System.EventHandler(this.m_miDevMode_CheckedChanged);
            this.m_miDevMode.Click += new System.EventHandler(this.m_miDevMode_Click);
            // 
            // m_miTest
            // 
            this.m_miTest.Name = "m_miTest";
            this.m_miTest.Size = new System.Drawing.Size(215, 22);
            this.m_miTest.Text = "Test Component...";
            this.m_miTest.Click += new System.EventHandler(this.m_miTest_Click);
            // 
            // m_cmdTest
            // 
            this.m_cmdTest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_cmdCreateNewSkin,
            this.m_cmdReplaceSkin});
            this.m_cmdTest.Name = "m_cmdTest";
            this.m_cmdTest.Size = new System.Drawing.Size(215, 22);
            this.m_cmdTest.Text = "Test";
            // 
            // m_cmdCreateNewSkin
            // 
            this.m_cmdCreateNewSkin.Name = "m_cmdCreateNewSkin";
            this.m_cmdCreateNewSkin.Size = new System.Drawing.Size(160, 22);
            this.m_cmdCreateNewSkin.Text = "Create New Skin";
            this.m_cmdCreateNewSkin.Click += new System.EventHandler(this.m_cmdCreateNewSkin_Click);
            // 
            // m_cmdReplaceSkin
            // 
            this.m_cmdReplaceSkin.Name = "m_cmdReplaceSkin";
            this.m_cmdReplaceSkin.Size = new System.Drawing.Size(160, 22);
            this.m_cmdReplaceSkin.Text = "Replace Skin";
            this.m_cmdReplaceSkin.Click += new System.EventHandler(this.m_cmdReplaceSkin_Click);
            // 
            // m_miAutoApply
            // 
            this.m_miAutoApply.Name = "m_miAutoApply";
            this.m_miAutoApply.Size = new System.Drawing.Size(215, 22);
            this.m_miAutoApply.Text = "Auto Apply Value Changes";
            this.m_miAutoApply.CheckedChanged += new System.EventHandler(this.m_miAutoApply_CheckedChanged);
            this.m_miAutoApply.Click += new System.EventHandler(this.m_miAutoApply_Click);
            // 
            // m_mbRefresh
            // 
            this.m_mbRefresh.Name = "m_mbRefresh";
            this.m_mbRefresh.Size = new System.Drawing.Size(215, 22);
            this.m_mbRefresh.Text = "Refresh";
            this.m_mbRefresh.Click += new System.EventHandler(this.m_mbRefresh_Click);
            // 
            // m_cmdComponentCount
            // 
            this.m_cmdComponentCount.Enabled = false;
            this.m_cmdComponentCount.Name = "m_cmdComponentCount";
            this.m_cmdComponentCount.Size = new System.Drawing.Size(215, 22);
            this.m_cmdComponentCount.Text = "Component Count";
            this.m_cmdComponentCount.Click += new System.EventHandler(this.m_cmdComponentCount_Click);
            // 
            // m_cmdSetVersion
            // 
            this.m_cmdSetVersion.Enabled = false;
            this.m_cmdSetVersion.Name = "m_cmdSetVersion";
            this.m_cmdSetVersion.Size = new System.Drawing.Size(215, 22);
            this.m_cmdSetVersion.Text = "Set Version";
            this.m_cmdSetVersion.Click += new System.EventHandler(this.m_cmdSetVersion_Click);
            // 
            // colapseAllToolStripMenuItem
            // 
            this.colapseAllToolStripMenuItem.Name = "colapseAllToolStripMenuItem";
            this.colapseAllToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
            this.colapseAllToolStripMenuItem.Text = "Collapse All";
            this.colapseAllToolStripMenuItem.Click += new System.EventHandler(this.colapseAllToolStripMenuItem_Click);
            // 
            // expandAllToolStripMenuItem
            // 
            this.expandAllToolStripMenuItem.Name = "expandAllToolStripMenuItem";
            this.expandAllToolStripMenuItem.Size = new System.Drawing.Size(74, 20);
            this.expandAllToolStripMenuItem.Text = "Expand All";
            this.expandAllToolStripMenuItem.Click += new System.EventHandler(this.expandAllToolStripMenuItem_Click);
            // 
            // m_cmdGridLines
            // 
            this.m_cmdGridLines.Name = "m_cmdGridLines";
            this.m_cmdGridLines.Size = new System.Drawing.Size(90, 20);
            this.m_cmdGridLines.Text = "Grid Lines On";
            this.m_cmdGridLines.Click += new System.EventHandler(this.m_cmdGridLines_Click);
            // 
            // m_cmdSearch
            // 
            this.m_cmdSearch.Name = "m_cmdSearch";
            this.m_cmdSearch.Size = new System.Drawing.Size(54, 20);
            this.m_cmdSearch.Text = "Search";
            this.m_cmdSearch.Click += new System.EventHandler(this.m_cmdSearch_Click);
            // 
            // m_dlgOpenFile
            // 
            this.m_dlgOpenFile.Filter = "Skin File|*";
            this.m_dlgOpenFile.RestoreDirectory = true;
            this.m_dlgOpenFile.SupportMultiDottedExtensions = true;
            this.m_dlgOpenFile.Title = "Open Skin";
            this.m_dlgOpenFile.ValidateNames = false;
            // 
            // m_dlgSaveFile
            // 
            this.m_dlgSaveFile.Filter = "Skin File|*";
            // 
            // m_tsBar
            // 
            this.m_tsBar.Enabled = false;
            this.m_tsBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_sbInsertComponent,
            this.m_sbInsertSection,
            this.m_sbMassInsert,
            this.toolStripSeparator1,
            this.m_sbDelete,
            this.m_sbCopy,
            this.m_sbPaste});
            this.m_tsBar.Location = new System.Drawing.Point(0, 24);
            this.m_tsBar.Name = "m_tsBar";
            this.m_tsBar.Size = new System.Drawing.Size(602, 25);
            this.m_tsBar.TabIndex = 2;
            this.m_tsBar.Text = "toolStrip1";
            this.m_tsBar.Visible = false;
            // 
            // m_sbInsertComponent
            // 
            this.m_sbInsertComponent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_sbInsertComponent.Image = ((System.Drawing.Image)(resources.GetObject("m_sbInsertComponent.Image")));
            this.m_sbInsertComponent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_sbInsertComponent.Name = "m_sbInsertComponent";
            this.m_sbInsertComponent.Size = new System.Drawing.Size(107, 22);
            this.m_sbInsertComponent.Text = "Insert Component";
            this.m_sbInsertComponent.Click += new System.EventHandler(this.m_sbInsertComponent_Click);
            // 
            // m_sbInsertSection
            // 
            this.m_sbInsertSection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_sbInsertSection.Image = ((System.Drawing.Image)(resources.GetObject("m_sbInsertSection.Image")));
            this.m_sbInsertSection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_sbInsertSection.Name = "m_sbInsertSection";
            this.m_sbInsertSection.Size = new System.Drawing.Size(82, 22);
            this.m_sbInsertSection.Text = "Insert Section";
            this.m_sbInsertSection.Click += new System.EventHandler(this.m_sbInsertSection_Click);
            // 
            // m_sbMassInsert
            // 
            this.m_sbMassInsert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_sbMassInsert.Image = ((System.Drawing.Image)(resources.GetObject("m_sbMassInsert.Image")));
            this.m_sbMassInsert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_sbMassInsert.Name = "m_sbMassInsert";
            this.m_sbMassInsert.Size = new System.Drawing.Size(115, 22);
            this.m_sbMassInsert.Text = "Mass Insert Media...";
            this.m_sbMassInsert.Click += new System.EventHandler(this.m_sbMassInsert_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // m_sbDelete
            // 
            this.m_sbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_sbDelete.ForeColor = System.Drawing.Color.Red;
            this.m_sbDelete.Image = ((System.Drawing.Image)(resources.GetObject("m_sbDelete.Image")));
            this.m_sbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_sbDelete.Name = "m_sbDelete";
            this.m_sbDelete.Size = new System.Drawing.Size(76, 22);
            this.m_sbDelete.Text = "Delete Node";
            this.m_sbDelete.Click += new System.EventHandler(this.m_sbDelete_Click);
            // 
            // m_sbCopy
            // 
            this.m_sbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_sbCopy.ForeColor = System.Drawing.Color.Blue;
            this.m_sbCopy.ImageTransparentColor = System.Drawing.Color.AliceBlue;
            this.m_sbCopy.Name = "m_sbCopy";
            this.m_sbCopy.Size = new System.Drawing.Size(71, 22);
            this.m_sbCopy.Text = "Copy Node";
            this.m_sbCopy.Click += new System.EventHandler(this.m_sbCopy_Click);
            // 
            // m_sbPaste
            // 
            this.m_sbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_sbPaste.Enabled = false;
            this.m_sbPaste.ForeColor = System.Drawing.Color.Blue;
            this.m_sbPaste.ImageTransparentColor = System.Drawing.Color.AliceBlue;
            this.m_sbPaste.Name = "m_sbPaste";
            this.m_sbPaste.Size = new System.Drawing.Size(71, 22);
            this.m_sbPaste.Text = "Paste Node";
            this.m_sbPaste.Click += new System.EventHandler(this.m_sbPaste_Click);
            // 
            // m_cmMenu
            // 
            this.m_cmMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_cmiStringToClipboard,
            this.m_cmiCopy,
            this.m_cmiPaste,
            this.m_cmiDelete,
            this.m_cmiRename,
            this.m_cmiDeleteAllComp});
            this.m_cmMenu.Name = "m_cmMenu";
            this.m_cmMenu.Size = new System.Drawing.Size(197, 136);
            // 
            // m_cmiStringToClipboard
            // 
            this.m_cmiStringToClipboard.Name = "m_cmiStringToClipboard";
            this.m_cmiStringToClipboard.Size = new System.Drawing.Size(196, 22);
            this.m_cmiStringToClipboard.Text = "String Path";
            this.m_cmiStringToClipboard.Click += new System.EventHandler(this.m_cmiStringToClipboard_Click);
            // 
            // m_cmiCopy
            // 
            this.m_cmiCopy.Name = "m_cmiCopy";
            this.m_cmiCopy.Size = new System.Drawing.Size(196, 22);
            this.m_cmiCopy.Text = "Copy Node";
            this.m_cmiCopy.Click += new System.EventHandler(this.m_cmiCopy_Click);
            // 
            // m_cmiPaste
            // 
            this.m_cmiPaste.Name = "m_cmiPaste";
            this.m_cmiPaste.Size = new System.Drawing.Size(196, 22);
            this.m_cmiPaste.Text = "Paste Node";
            this.m_cmiPaste.Click += new System.EventHandler(this.m_cmiPaste_Click);
            // 
            // m_cmiDelete
            // 
            this.m_cmiDelete.Name = "m_cmiDelete";
            this.m_cmiDelete.Size = new System.Drawing.Size(196, 22);
            this.m_cmiDelete.Text = "Delete Node";
            this.m_cmiDelete.Click += new System.EventHandler(this.m_cmiDelete_Click);
            // 
            // m_cmiRename
            // 
            this.m_cmiRename.Name = "m_cmiRename";
            this.m_cmiRename.Size = new System.Drawing.Size(196, 22);
            this.m_cmiRename.Text = "Rename Section...";
            this.m_cmiRename.Click += new System.EventHandler(this.m_cmiRename_Click);
            // 
            // m_cmiDeleteAllComp
            // 
            this.m_cmiDeleteAllComp.Name = "m_cmiDeleteAllComp";
            this.m_cmiDeleteAllComp.Size = new System.Drawing.Size(196, 22);
            this.m_cmiDeleteAllComp.Text = "Delete All Components";
            this.m_cmiDeleteAllComp.Click += new System.EventHandler(this.m_cmiDeleteAllComp_Click);
            // 
            // m_btnApply
            // 
            this.m_btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnApply.Enabled = false;
            this.m_btnApply.Location = new System.Drawing.Point(6, 12);
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.Size = new System.Drawing.Size(74, 24);
            this.m_btnApply.TabIndex = 5;
            this.m_btnApply.Text = "Apply";
            this.m_btnApply.UseVisualStyleBackColor = true;
            this.m_btnApply.Click += new System.EventHandler(this.m_btnApply_Click);
            // 
            // m_gbApply
            // 
            this.m_gbApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_gbApply.Controls.Add(this.m_btnApply);
            this.m_gbApply.Location = new System.Drawing.Point(528, 398);
            this.m_gbApply.Name = "m_gbApply";
            this.m_gbApply.Size = new System.Drawing.Size(86, 40);
            this.m_gbApply.TabIndex = 6;
            this.m_gbApply.TabStop = false;
            // 
            // m_ssStatus
            // 
            this.m_ssStatus.Location = new System.Drawing.Point(0, 462);
            this.m_ssStatus.Name = "m_ssStatus";
            this.m_ssStatus.Size = new System.Drawing.Size(620, 22);
            this.m_ssStatus.TabIndex = 7;
            this.m_ssStatus.Text = "statusStrip1";
            // 
            // m_lblAutoApply
            // 
            this.m_lblAutoApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAutoApply.AutoSize = true;
            this.m_lblAutoApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblAutoApply.Location = new System.Drawing.Point(393, 416);
            this.m_lblAutoApply.Name = "m_lblAutoApply";
            this.m_lblAutoApply.Size = new System.Drawing.Size(113, 13);
            this.m_lblAutoApply.TabIndex = 8;
            this.m_lblAutoApply.Text = "Option Auto Apply:";
            // 
            // m_lblAutoApplyOnOff
            // 
            this.m_lblAutoApplyOnOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblAutoApplyOnOff.AutoSize = true;
            this.m_lblAutoApplyOnOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblAutoApplyOnOff.Location = new System.Drawing.Point(503, 417);
            this.m_lblAutoApplyOnOff.Name = "m_lblAutoApplyOnOff";
            this.m_lblAutoApplyOnOff.Size = new System.Drawing.Size(24, 13);
            this.m_lblAutoApplyOnOff.TabIndex = 9;
            this.m_lblAutoApplyOnOff.Text = "Off";
            // 
            // m_atSkin
            // 
            this.m_atSkin.AutoScroll = true;
            this.m_atSkin.ContextMenuStrip = this.m_cmMenu;
            this.m_atSkin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_atSkin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_atSkin.GridLines = false;
            this.m_atSkin.Location = new System.Drawing.Point(3, 3);
            this.m_atSkin.MinusImage = global::dalnoNia.Properties.Resources.tree_minus;
            this.m_atSkin.Name = "m_atSkin";
            this.m_atSkin.PlusImage = global::dalnoNia.Properties.Resources.tree_plus;
            this.m_atSkin.PlusMinusMargin = new System.Drawing.Size(0, 0);
            this.m_atSkin.PlusMinusTransparentColor = System.Drawing.Color.Lime;
            this.m_atSkin.ScrollbarSmallChange = 64;
            this.m_atSkin.ScrollbarWidth = 15;
            this.m_atSkin.Size = new System.Drawing.Size(373, 354);
            this.m_atSkin.TabIndex = 3;
            this.m_atSkin.Templates.Add(this.PictureNode);
            this.m_atSkin.Templates.Add(this.PictureNodeSelected);
            this.m_atSkin.Templates.Add(this.TextNode);
            this.m_atSkin.Templates.Add(this.TextNodeSelected);
            this.m_atSkin.TreeNodeLines = true;
            this.m_atSkin.AfterNodeSelect += new Resco.Controls.AdvancedTree.NodeEventHandler(this.m_atSkin_AfterNodeSelect);
            this.m_atSkin.AfterExpand += new Resco.Controls.AdvancedTree.NodeEventHandler(this.m_atSkin_AfterExpand);
            // 
            // m_btnPath
            // 
            this.m_btnPath.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.m_btnPath.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_miClipboard,
            this.m_miCopyToString});
            this.m_btnPath.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPath.Image")));
            this.m_btnPath.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnPath.Name = "m_btnPath";
            this.m_btnPath.Size = new System.Drawing.Size(93, 20);
            this.m_btnPath.Text = "Current Path:";
            // 
            // m_miClipboard
            // 
            this.m_miClipboard.Name = "m_miClipboard";
            this.m_miClipboard.Size = new System.Drawing.Size(174, 22);
            this.m_miClipboard.Text = "Copy To Clipboard";
            this.m_miClipboard.Click += new System.EventHandler(this.m_miClipboard_Click);
            // 
            // m_miCopyToString
            // 
            this.m_miCopyToString.Name = "m_miCopyToString";
            this.m_miCopyToString.Size = new System.Drawing.Size(174, 22);
            this.m_miCopyToString.Text = "Copy To String";
            this.m_miCopyToString.Click += new System.EventHandler(this.m_miCopyToString_Click);
            // 
            // m_tabControl
            // 
            this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_tabControl.Controls.Add(this.m_tabMain);
            this.m_tabControl.Controls.Add(this.m_tabImages);
            this.m_tabControl.Controls.Add(this.m_tabColors);
            this.m_tabControl.Controls.Add(this.m_tabText);
            this.m_tabControl.Location = new System.Drawing.Point(0, 52);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(387, 386);
            this.m_tabControl.TabIndex = 10;
            // 
            // m_tabMain
            // 
            this.m_tabMain.Controls.Add(this.m_atSkin);
            this.m_tabMain.Location = new System.Drawing.Point(4, 22);
            this.m_tabMain.Name = "m_tabMain";
            this.m_tabMain.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabMain.Size = new System.Drawing.Size(379, 360);
            this.m_tabMain.TabIndex = 0;
            this.m_tabMain.Text = "Default View";
            this.m_tabMain.UseVisualStyleBackColor = true;
            // 
            // m_tabImages
            // 
            this.m_tabImages.Controls.Add(this.m_alImages);
            this.m_tabImages.Location = new System.Drawing.Point(4, 22);
            this.m_tabImages.Name = "m_tabImages";
            this.m_tabImages.Padding = new System.Windows.Forms.Padding(3);
            this.m_tabImages.Size = new System.Drawing.Size(379, 360);
            this.m_tabImages.TabIndex = 1;
            this.m_tabImages.Text = "Images Only";
            this.m_tabImages.UseVisualStyleBackColor = true;
            // 
            // m_alImages
            // 
            this.m_alImages.Border = false;
            this.m_alImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_alImages.Location = new System.Drawing.Point(3, 3);
            this.m_alImages.Name = "m_alImages";
            this.m_alImages.ScrollbarOverlap = false;
            this.m_alImages.ScrollbarSmallChange = 64;
            this.m_alImages.ScrollbarWidth = 20;
            this.m_alImages.Size = new System.Drawing.Size(373, 354);
            this.m_alImages.TabIndex = 0;
            this.m_alImages.Templates.Add(this.RowTemplate1);
            this.m_alImages.Templates.Add(this.rowTemplate2);
            this.m_alImages.TouchScrolling = true;
            this.m_alImages.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.m_alImages_RowSelect);
            // 
            // RowTemplate1
            // 
            this.RowTemplate1.CellTemplates.Add(this.textCell5);
            this.RowTemplate1.CellTemplates.Add(this.textCell7);
            this.RowTemplate1.CellTemplates.Add(this.imageCell3);
            this.RowTemplate1.Height = 80;
            this.RowTemplate1.Name = "RowTemplate1";
            // 
            // textCell5
            // 
            this.textCell5.CellSource.ColumnIndex = 0;
            this.textCell5.DesignName = "textCell5";
            this.textCell5.Location = new System.Drawing.Point(67, 5);
            this.textCell5.Size = new System.Drawing.Size(-1, 20);
            this.textCell5.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // textCell7
            // 
            this.textCell7.CellSource.ColumnIndex = 5;
            this.textCell7.DesignName = "textCell7";
            this.textCell7.Location = new System.Drawing.Point(67, 22);
            this.textCell7.Size = new System.Drawing.Size(-1, 20);
            // 
            // imageCell3
            // 
            this.imageCell3.AutoResize = true;
            this.imageCell3.Border = Resco.Controls.AdvancedList.BorderType.Flat;
            this.imageCell3.CellSource.ColumnIndex = 1;
            this.imageCell3.DesignName = "imageCell3";
            this.imageCell3.ImageListIndex = 0;
            this.imageCell3.Location = new System.Drawing.Point(5, 5);
            this.imageCell3.Size = new System.Drawing.Size(60, 60);
            // 
            // rowTemplate2
            // 
            this.rowTemplate2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.rowTemplate2.CellTemplates.Add(this.textCell6);
            this.rowTemplate2.CellTemplates.Add(this.textCell8);
            this.rowTemplate2.CellTemplates.Add(this.imageCell4);
            this.rowTemplate2.Height = 80;
            this.rowTemplate2.Name = "rowTemplate2";
            // 
            // textCell6
            // 
            this.textCell6.CellSource.ColumnIndex = 0;
            this.textCell6.DesignName = "textCell6";
            this.textCell6.Location = new System.Drawing.Point(67, 5);
            this.textCell6.Size = new System.Drawing.Size(-1, 20);
            this.textCell6.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // textCell8
            // 
            this.textCell8.CellSource.ColumnIndex = 5;
            this.textCell8.DesignName = "textCell8";
            this.textCell8.Location = new System.Drawing.Point(67, 22);
            this.textCell8.Size = new System.Drawing.Size(-1, 20);
            // 
            // imageCell4
            // 
            this.imageCell4.AutoResize = true;
            this.imageCell4.CellSource.ColumnIndex = 1;
            this.imageCell4.DesignName = "imageCell4";
            this.imageCell4.ImageListIndex = 0;
            this.imageCell4.Location = new System.Drawing.Point(5, 5);
            this.imageCell4.Size = new System.Drawing.Size(60, 60);
            // 
            // m_tabColors
            // 
            this.m_tabColors.Controls.Add(this.m_alColors);
            this.m_tabColors.Location = new System.Drawing.Point(4, 22);
            this.m_tabColors.Name = "m_tabColors";
            this.m_tabColors.Size = new System.Drawing.Size(379, 360);
            this.m_tabColors.TabIndex = 2;
            this.m_tabColors.Text = "Colors Only";
            this.m_tabColors.UseVisualStyleBackColor = true;
            // 
            // m_alColors
            // 
            this.m_alColors.Border = false;
            this.m_alColors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_alColors.Location = new System.Drawing.Point(0, 0);
            this.m_alColors.Name = "m_alColors";
            this.m_alColors.ScrollbarOverlap = false;
            this.m_alColors.ScrollbarSmallChange = 64;
            this.m_alColors.ScrollbarWidth = 20;
            this.m_alColors.Size = new System.Drawing.Size(379, 360);
            this.m_alColors.TabIndex = 1;
            this.m_alColors.Templates.Add(this.rowTemplate3);
            this.m_alColors.Templates.Add(this.rowTemplate4);
            this.m_alColors.TouchScrolling = true;
            this.m_alColors.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.m_alColors_RowSelect);
            // 
            // rowTemplate3
            // 
            this.rowTemplate3.CellTemplates.Add(this.textCell9);
            this.rowTemplate3.CellTemplates.Add(this.textCell10);
            this.rowTemplate3.CellTemplates.Add(this.imageCell9);
            this.rowTemplate3.Height = 80;
            this.rowTemplate3.Name = "rowTemplate3";
            // 
            // textCell9
            // 
            this.textCell9.CellSource.ColumnIndex = 0;
            this.textCell9.DesignName = "textCell9";
            this.textCell9.Location = new System.Drawing.Point(67, 5);
            this.textCell9.Size = new System.Drawing.Size(-1, 20);
            this.textCell9.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // textCell10
            // 
            this.textCell10.CellSource.ColumnIndex = 5;
            this.textCell10.DesignName = "textCell10";
            this.textCell10.Location = new System.Drawing.Point(67, 22);
            this.textCell10.Size = new System.Drawing.Size(-1, 20);
            // 
            // imageCell9
            // 
            this.imageCell9.AutoResize = true;
            this.imageCell9.Border = Resco.Controls.AdvancedList.BorderType.Flat;
            this.imageCell9.CellSource.ColumnIndex = 1;
            this.imageCell9.DesignName = "imageCell9";
            this.imageCell9.ImageListIndex = 0;
            this.imageCell9.Location = new System.Drawing.Point(5, 5);
            this.imageCell9.Size = new System.Drawing.Size(60, 60);
            // 
            // rowTemplate4
            // 
            this.rowTemplate4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.rowTemplate4.CellTemplates.Add(this.textCell11);
            this.rowTemplate4.CellTemplates.Add(this.textCell12);
            this.rowTemplate4.CellTemplates.Add(this.imageCell10);
            this.rowTemplate4.Height = 80;
            this.rowTemplate4.Name = "rowTemplate4";
            // 
            // textCell11
            // 
            this.textCell11.CellSource.ColumnIndex = 0;
            this.textCell11.DesignName = "textCell11";
            this.textCell11.Location = new System.Drawing.Point(67, 5);
            this.textCell11.Size = new System.Drawing.Size(-1, 20);
            this.textCell11.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // textCell12
            // 
            this.textCell12.CellSource.ColumnIndex = 5;
            this.textCell12.DesignName = "textCell12";
            this.textCell12.Location = new System.Drawing.Point(67, 22);
            this.textCell12.Size = new System.Drawing.Size(-1, 20);
            // 
            // imageCell10
            // 
            this.imageCell10.AutoResize = true;
            this.imageCell10.Border = Resco.Controls.AdvancedList.BorderType.Flat;
            this.imageCell10.CellSource.ColumnIndex = 1;
            this.imageCell10.DesignName = "imageCell10";
            this.imageCell10.ImageListIndex = 0;
            this.imageCell10.Location = new System.Drawing.Point(5, 5);
            this.imageCell10.Size = new System.Drawing.Size(60, 60);
            // 
            // m_tabText
            // 
            this.m_tabText.Controls.Add(this.m_alText);
            this.m_tabText.Location = new System.Drawing.Point(4, 22);
            this.m_tabText.Name = "m_tabText";
            this.m_tabText.Size = new System.Drawing.Size(379, 360);
            this.m_tabText.TabIndex = 3;
            this.m_tabText.Text = "Text Only";
            this.m_tabText.UseVisualStyleBackColor = true;
            // 
            // m_alText
            // 
            this.m_alText.Border = false;
            this.m_alText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_alText.Location = new System.Drawing.Point(0, 0);
            this.m_alText.Name = "m_alText";
            this.m_alText.ScrollbarOverlap = false;
            this.m_alText.ScrollbarSmallChange = 64;
            this.m_alText.ScrollbarWidth = 20;
            this.m_alText.Size = new System.Drawing.Size(379, 360);
            this.m_alText.TabIndex = 1;
            this.m_alText.Templates.Add(this.rowTemplate5);
            this.m_alText.Templates.Add(this.rowTemplate6);
            this.m_alText.TouchScrolling = true;
            this.m_alText.RowSelect += new Resco.Controls.AdvancedList.RowEventHandler(this.m_alText_RowSelect);
            // 
            // rowTemplate5
            // 
            this.rowTemplate5.CellTemplates.Add(this.textCell13);
            this.rowTemplate5.CellTemplates.Add(this.textCell14);
            this.rowTemplate5.CellTemplates.Add(this.textCell17);
            this.rowTemplate5.Height = 80;
            this.rowTemplate5.Name = "rowTemplate5";
            // 
            // textCell13
            // 
            this.textCell13.CellSource.ColumnIndex = 2;
            this.textCell13.DesignName = "textCell13";
            this.textCell13.Location = new System.Drawing.Point(5, 5);
            this.textCell13.Size = new System.Drawing.Size(-1, 20);
            this.textCell13.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // textCell14
            // 
            this.textCell14.CellSource.ColumnIndex = 0;
            this.textCell14.DesignName = "textCell14";
            this.textCell14.Location = new System.Drawing.Point(5, 27);
            this.textCell14.Size = new System.Drawing.Size(-1, 20);
            // 
            // textCell17
            // 
            this.textCell17.CellSource.ColumnIndex = 5;
            this.textCell17.DesignName = "textCell17";
            this.textCell17.Location = new System.Drawing.Point(5, 49);
            this.textCell17.Size = new System.Drawing.Size(-1, 20);
            // 
            // rowTemplate6
            // 
            this.rowTemplate6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.rowTemplate6.CellTemplates.Add(this.textCell15);
            this.rowTemplate6.CellTemplates.Add(this.textCell16);
            this.rowTemplate6.CellTemplates.Add(this.textCell18);
            this.rowTemplate6.Height = 80;
            this.rowTemplate6.Name = "rowTemplate6";
            // 
            // textCell15
            // 
            this.textCell15.CellSource.ColumnIndex = 2;
            this.textCell15.DesignName = "textCell15";
            this.textCell15.Location = new System.Drawing.Point(5, 5);
            this.textCell15.Size = new System.Drawing.Size(-1, 20);
            this.textCell15.TextFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            // 
            // textCell16
            // 
            this.textCell16.CellSource.ColumnIndex = 0;
            this.textCell16.DesignName = "textCell16";
            this.textCell16.Location = new System.Drawing.Point(5, 27);
            this.textCell16.Size = new System.Drawing.Size(-1, 20);
            // 
            // textCell18
            // 
            this.textCell18.CellSource.ColumnIndex = 5;
            this.textCell18.DesignName = "textCell18";
            this.textCell18.Location = new System.Drawing.Point(5, 49);
            this.textCell18.Size = new System.Drawing.Size(-1, 20);
            // 
            // imageCell5
            // 
            this.imageCell5.DesignName = "imageCell5";
            this.imageCell5.Location = new System.Drawing.Point(-1, -1);
            this.imageCell5.Size = new System.Drawing.Size(-1, -1);
            // 
            // imageCell6
            // 
            this.imageCell6.DesignName = "imageCell6";
            this.imageCell6.Location = new System.Drawing.Point(-1, -1);
            this.imageCell6.Size = new System.Drawing.Size(-1, -1);
            // 
            // imageCell7
            // 
            this.imageCell7.DesignName = "imageCell7";
            this.imageCell7.Location = new System.Drawing.Point(-1, -1);
            this.imageCell7.Size = new System.Drawing.Size(-1, -1);
            // 
            // imageCell8
            // 
            this.imageCell8.DesignName = "imageCell8";
            this.imageCell8.Location = new System.Drawing.Point(-1, -1);
            this.imageCell8.Size = new System.Drawing.Size(-1, -1);
            // 
            // m_ndDetails
            // 
            this.m_ndDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ndDetails.BackColor = System.Drawing.Color.Transparent;
            this.m_ndDetails.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_ndDetails.Location = new System.Drawing.Point(398, 52);
            this.m_ndDetails.Name = "m_ndDetails";
            this.m_ndDetails.Size = new System.Drawing.Size(216, 354);
            this.m_ndDetails.TabIndex = 4;
            // 
            // m_cmListMenu
            // 
            this.m_cmListMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_cmiListPath});
            this.m_cmListMenu.Name = "m_cmMenu";
            this.m_cmListMenu.Size = new System.Drawing.Size(133, 26);
            // 
            // m_cmiListPath
            // 
            this.m_cmiListPath.Name = "m_cmiListPath";
            this.m_cmiListPath.Size = new System.Drawing.Size(132, 22);
            this.m_cmiListPath.Text = "String Path";
            this.m_cmiListPath.Click += new System.EventHandler(this.m_cmiListPath_Click);
            // 
            // m_cmdCompare
            // 
            this.m_cmdCompare.Name = "m_cmdCompare";
            this.m_cmdCompare.Size = new System.Drawing.Size(209, 22);
            this.m_cmdCompare.Text = "Compare...";
            this.m_cmdCompare.Click += new System.EventHandler(this.m_cmdCompare_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(620, 484);
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.m_ssStatus);
            this.Controls.Add(this.m_tsBar);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.m_ndDetails);
            this.Controls.Add(this.m_gbApply);
            this.Controls.Add(this.m_lblAutoApply);
            this.Controls.Add(this.m_lblAutoApplyOnOff);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(636, 522);
            this.Name = "Form1";
            this.Text = "Skinning Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.m_tsBar.ResumeLayout(false);
            this.m_tsBar.PerformLayout();
            this.m_cmMenu.ResumeLayout(false);
            this.m_gbApply.ResumeLayout(false);
            this.m_tabControl.ResumeLayout(false);
            this.m_tabMain.ResumeLayout(false);
            this.m_tabImages.ResumeLayout(false);
            this.m_tabColors.ResumeLayout(false);
            this.m_tabText.ResumeLayout(false);
            this.m_cmListMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
   }
}
