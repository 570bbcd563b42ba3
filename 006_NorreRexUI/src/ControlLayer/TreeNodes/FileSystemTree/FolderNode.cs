/*
 * Builds tree nodes that mirror the file system. A folder node reads its directory when it is
 * constructed and fills itself with a node per file and per subfolder, and each subfolder node
 * does the same, so the whole subtree is loaded at once. File and folder nodes share a stored
 * location through AbstractFileSystemNode. File children come from NodeFactory and folder children
 * are built directly, while the report file subclasses reapply a node type after the base file
 * setup.
 */
using System.Collections.Generic;
using System.IO;
using NorreRex.UI.ControlLayer.Factories;
using Telerik.WinControls.UI;
using NorreRex.Helpers;

using System;
using NorreRex.UI.Helpers;

namespace NorreRex.UI.ControlLayer.TreeNodes.FileSystemTree
{
    public class AbstractFileSystemNode : AbstractNode
    {
        /// <summary>
        /// Holds the directory path; stays null for a FileNode whose file does not exist.
        /// </summary>
        protected string folderLocation;

        public string FolderLocation
        {
            get
            {
                return folderLocation;
            }
            set
            {
                folderLocation = value;
            }
        }
    }

    public class FileNode : AbstractFileSystemNode
    {
        string fileName;

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public FileNode(string fileName)
        {
            this.fileName = fileName;
            NodeTypeHelper.SetToFile(this);

            this.NodeTextColor = System.Drawing.Color.Black;


            // A missing file still gets a node with a checkbox, but it keeps a null folderLocation
            // and a placeholder text.
            if (System.IO.File.Exists(this.fileName))
            {
                this.Text = System.IO.Path.GetFileName(this.fileName);
                this.folderLocation = System.IO.Path.GetDirectoryName(this.fileName);
            }
            else
            {
                this.Text = "File not found";
            }
            this.ShowCheckBox = true;

        }

    }
    public class FolderNode : AbstractFileSystemNode
    {


        public FolderNode(string folderLocation)
        {
            NodeTypeHelper.SetToFolder(this);

            this.NodeTextColor = System.Drawing.Color.Black;

            //if the folderlocation is relitive, will correct it to be absolute
            if (!Path.IsPathRooted(folderLocation))
                folderLocation = Path.Combine(FileSystem.GetStoragePath(), folderLocation);

            // After the rooting step a relative "Reports" has become the storage path joined with
            // "Reports"; a rooted path is kept as given.
            this.folderLocation = folderLocation;
            if (System.IO.Directory.Exists(this.folderLocation))
            {
                // GetFileName returns the last path segment, so a path ending in a separator
                // yields empty text.
                this.Text = System.IO.Path.GetFileName(folderLocation);
                // Recurses through the FolderNode constructor for every subfolder; an exception
                // from Directory.GetFiles or GetDirectories, such as denied access, propagates out
                // of this constructor.
                this.Nodes.AddRange(FolderNode.GetFoldersAndFilesFromDirectory(folderLocation));
            }
            else
                this.Text = "Folder does not Exist";
        }


        public static IEnumerable<RadTreeNode> GetFoldersAndFilesFromDirectory(string directory)
        {
            List<RadTreeNode> nodes = new List<RadTreeNode>();

            // Files are added before subfolders, so within each folder the file nodes come first.
            nodes.AddRange(GetFileNodesFromDirectory(directory));
            nodes.AddRange(GetFoldersFromDirectory(directory));

            return nodes;
        }

        public static IEnumerable<RadTreeNode> GetFoldersFromDirectory(string directory)
        {
            var lRetValue = new List<RadTreeNode>();
            foreach (string folder in System.IO.Directory.GetDirectories(directory))
            {
                lRetValue.Add(new FolderNode(folder));
            }
            return lRetValue;
        }

        public static IEnumerable<RadTreeNode> GetFileNodesFromDirectory(string directory)
        {
            List<RadTreeNode> nodes = new List<RadTreeNode>();

            foreach (string fileName in System.IO.Directory.GetFiles(directory))
            {
                nodes.Add(NodeFactory.CreateFileNode(fileName));
            }

            return nodes;
        }
    }
    public class CrystalReportFileNode : FileNode
    {
        public CrystalReportFileNode(String fileName)
            : base(fileName)
        {
            // Runs after the base FileNode constructor, so this setting replaces the generic file
            // setting.
            NodeTypeHelper.SetToCrystalReportFile(this);
        }
    }
    public class SerializedReportFileNode : FileNode
    {

        public SerializedReportFileNode(String fileName)
            : base(fileName)
        {
            // Applies the same setting as DevExpressReportFileNode, replacing the generic file
            // setting from the base constructor.
            NodeTypeHelper.SetToDevExpressFile(this);
        }
    }

    public class DevExpressReportFileNode : FileNode
    {

        public DevExpressReportFileNode(String fileName)
            : base(fileName)
        {
            NodeTypeHelper.SetToDevExpressFile(this);
        }
    }
}
