using System;
using System.IO;
using Android.OS;
using NorreRex.Helpers;
using NorreRex.Objects;
using Environment = Android.OS.Environment;

namespace DalviTor.PresentationLayer
{
    public static class plSupportOptions
    {
        private const string SKIN_FAT_NAME = "meSkinTI.fat";
        private const string SKIN_DAT_NAME = "meSkinTI.data";
        private const string CONFIG = "me.config";
        private const string DATABASE = "Databases";
        /// <summary>
        /// This is used to import folders/filelist to the application
        /// </summary>
        /// <param name="_sourcePath">Source folder</param>
        public static void ImportConfig(string _sourcePath)
        {
            if (Environment.ExternalStorageDirectory.CanRead())
            {
                Import(
                    System.IO.Path.Combine(_sourcePath, CONFIG),
                    System.IO.Path.Combine(FileSystem.GetConfigPath(), CONFIG));
            }
        }
        /// <summary>
        /// This is used to to export folders or/and file list to an external destination
        /// </summary>
        /// <param name="_txtUserPath">Destination folder</param>
        public static void ExportSkinFiles(string _txtUserPath, string _fileDirectory)
        {
            if (Environment.ExternalStorageDirectory.CanWrite())
            {
                Export(
                    Path.Combine(_fileDirectory, SKIN_FAT_NAME),
                    System.IO.Path.Combine(_txtUserPath, SKIN_FAT_NAME));
                Export(
                    System.IO.Path.Combine(_fileDirectory, SKIN_DAT_NAME),
                    Path.Combine(_txtUserPath, SKIN_DAT_NAME));
            }
        }

        public static void ExportConfigFile(string _txtUserPath, string _fileDirectory)
        {
            if (Environment.ExternalStorageDirectory.CanWrite())
            {
                Directory.CreateDirectory(_txtUserPath);
                Export(Path.Combine(FileSystem.GetConfigPath(), CONFIG), Path.Combine(_txtUserPath, CONFIG));
            }
        }

        /// <summary>
        /// This is used to to export folders or/and file list to an external destination
        /// </summary>
        /// <param name="_destinationPath">Destination folder</param>
        private static void PerformExport(string _sourcePath, string _destinationPath)
        {
            if (Environment.ExternalStorageDirectory.CanWrite())
            {
                string folderName = new DirectoryInfo(_sourcePath).Name;
                string destPath = System.IO.Path.Combine(_destinationPath, folderName);

                DirectoryCopy(_sourcePath, destPath, true, true);
            }
        }

        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs, bool overwrite)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            foreach (FileInfo file in dir.GetFiles())
            {
                string temppath = System.IO.Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, overwrite);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string temppath = System.IO.Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs, overwrite);
                }
            }
        }


        /// <summary>
        /// This is used to to export folders or/and file list to an external destination
        /// </summary>
        /// <param name="_destinationPath">Destination folder</param>
        public static void ExportPartyFolder(string _destinationPath)
        {
            PerformExport(FileSystem.GetPartyPath(), _destinationPath);
        }

        public static void ImportPartyFolder(ValidationInfo _valInfo, string _sourcePath)
        {
            if (!Directory.Exists(_sourcePath))
            {
                TraceFileHelper.Warning("[ImportPartyFolder] Source path " + _sourcePath + " not found.");
                return;
            }

            foreach (String s in Directory.GetDirectories(_sourcePath))
            {
                Guid g;
                string dirName = new DirectoryInfo(s).Name;

                if (Guid.TryParse(dirName, out g)) // reality check we're looking at a valid guid
                {
                    if (g == _valInfo.Credentials.DepartmentGuid)
                    {

                        DirectoryCopy(s, FileSystem.GetPartyPath(), true, true);
                        return; // exit the function
                    }
                }
            }
        }

        private static void Import(string _source, string _destination)
        {
            Export(_source, _destination);
        }

        private static void Export(string _source, string _destination)
        {
            if (File.Exists(_source))
            {
                try
                {
                    if (File.Exists(_destination))
                    {
                        File.Delete(_destination);
                    }
                    File.Copy(_source, _destination);
                }
                catch (Exception ex)
                {
                    TraceFileHelper.Warning(ex.ToString());
                }
            }
        }
    }
}
