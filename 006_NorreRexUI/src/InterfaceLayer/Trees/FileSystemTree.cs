/*
 * Tree view that shows a client node holding the folders and files under a base folder, and
 * rebuilds itself whenever a FileSystemWatcher reports a change. LoadTree resolves a relative path
 * against FileSystem.GetStoragePath, starts the watcher and builds the tree once. Watcher handlers
 * marshal RefreshTree onto the UI thread with BeginInvoke when they are called off it. The node
 * mouse-up handler opens a file node's file through Process.Start and raises OpenFileFailed if
 * that throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.IO;
using NorreRex.UI.ControlLayer.TreeNodes;
using NorreRex.Helpers;

namespace NorreRex.UI.InterfaceLayer.Trees
{
    public class FileSystemTree : AbstractTree
    {
        private string baseFolder;
        public string BaseFolder { get { return this.baseFolder; } }


        private FileSystemWatcher mFileSystemWatcher;
        private EventHandler go;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Creates a new FileSystemTree
        /// </summary>
        public FileSystemTree()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Subscribers are stored in the private go delegate, which the mouse-up handler invokes
        /// when opening a file fails.
        /// </summary>
        public event EventHandler OpenFileFailed { add { this.go += value; } remove { this.go -= value; } }
        
        public void LoadTree(string fileLocation)
        {
            // A relative location such as "Files" becomes a path under the storage path; a rooted
            // one is used as given.
            if (!Path.IsPathRooted(fileLocation)) fileLocation = Path.Combine(FileSystem.GetStoragePath(), fileLocation);
            this.baseFolder = fileLocation;
            // The FileSystemWatcher constructor throws if the folder does not exist.
            // IncludeSubdirectories keeps its default of false, so only changes directly in this
            // folder are reported.
            this.mFileSystemWatcher = new FileSystemWatcher(fileLocation);
            this.mFileSystemWatcher.EnableRaisingEvents = true;
            
            // Changed, Created and Deleted share one handler because every kind of change triggers
            // the same full rebuild.
            this.mFileSystemWatcher.Changed += new FileSystemEventHandler(mFileSystemWatcher_Updated);
            this.mFileSystemWatcher.Created += new FileSystemEventHandler(mFileSystemWatcher_Updated);
            this.mFileSystemWatcher.Deleted += new FileSystemEventHandler(mFileSystemWatcher_Updated);
            this.mFileSystemWatcher.Renamed += new RenamedEventHandler(mFileSystemWatcher_Renamed);
            
            this.RefreshTree();
        }

        private void mFileSystemWatcher_Updated(object sender, FileSystemEventArgs e)
        {
            // Watcher events are raised on a worker thread, so the rebuild is queued onto the UI
            // thread. Returning here keeps it from also running on the watcher thread.
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(this.RefreshTree));
                return;
            }
            
            this.RefreshTree();
        }

        private void mFileSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            if(this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(this.RefreshTree));
                return;
            }
            
            this.RefreshTree();
        }

        public void RefreshTree()
        {
            this.SuspendLayout();
            
            // The tree is rebuilt from scratch each time: one ClientNode named after the current
            // client, holding everything under baseFolder, then fully expanded. Any collapse the
            // user made is lost.
            this.Nodes.Clear();
            ClientNode CN = new ClientNode(Controllers.MobileCoreController.GetInstance().MemoryCachedObjects.CurrentClientName);
            this.Nodes.Add(CN);
            
            CN.Nodes.AddRange(ControlLayer.TreeNodes.FileSystemTree.FolderNode.GetFoldersAndFilesFromDirectory(this.baseFolder));
            foreach (RadTreeNode node in this.Nodes) node.ExpandAll();
            // When RefreshTree runs off the UI thread, ResumeLayout is still queued onto the UI
            // thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(this.ResumeLayout));
                return;
            }
            
            this.ResumeLayout();
        }

        private void FileSystemTree_NodeMouseUp(object sender, RadTreeViewMouseEventArgs e)
        {
            if (e.Node is ControlLayer.TreeNodes.FileSystemTree.FileNode)
            {
                ControlLayer.TreeNodes.FileSystemTree.FileNode n = e.Node as ControlLayer.TreeNodes.FileSystemTree.FileNode;
                // Files removed since the last rebuild are skipped. A failure from Process.Start
                // is reported through OpenFileFailed instead of being thrown.
                if (System.IO.File.Exists(n.FileName))
                {
                    try
                    {
                        System.Diagnostics.Process.Start(n.FileName);
                    }
                    catch (Exception)
                    {
                        if (this.go != null) this.go(this, new EventArgs());
                    }
                }
            }
        }

        public override void collapseToBase()
        {
            collapseNodes(this.Nodes);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the components container that Dispose releases is created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }
}
