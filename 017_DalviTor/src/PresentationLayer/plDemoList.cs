/*
 * Fetches and parses a list of LoginDemoObject entries. UpdateDemoListFromServer downloads an XML
 * file from the configured DemoListPath into storage and returns its local path. The two
 * PopulateDemoList overloads deserialize that XML, from a file path or from a stream.
 */
using System;
using System.Collections.Generic;
using NorreRex.Objects;
using NorreRex.Exceptions;
using System.IO;
using System.Xml.Serialization;
using NorreRex.Managers;
using NorreRex.Helpers;
using NorreRex.UI.ControlLayer.Pages;
using NorreRex.UI.ControlLayer.Skinning;
using NorreRex.Enums;
using NorreRex.Interfaces;
using NorreRex.UI.InterfaceLayer.BiomeListViews;
using NorreRex.UI.InterfaceLayer.BiomeListViews.RowViews;

namespace DalviTor.PresentationLayer
{
    public class plDemoList
    {
        /// <summary>
        /// The same name is used for the temporary download and for the stored copy, in different
        /// folders.
        /// </summary>
        public static readonly string DEMOS_FILE_NAME = "DemoList.xml";

        public static readonly string PASS = "<DEMO_PASSWORD>";

        public static readonly string USER = "demo@demo.example";

        public static string UpdateDemoListFromServer()
        {
            var path = Config.GetSettingValue("DemoListPath");
            if (string.IsNullOrEmpty(path))
            {
                return (null);
            }

            var mainPath = Path.Combine(FileSystem.GetStoragePath(), DEMOS_FILE_NAME);
            var tmpPath = Path.Combine(FileSystem.GetTempPath(), DEMOS_FILE_NAME);

            // The file is downloaded to the temp path first, so a failed download leaves any
            // stored copy untouched; only a completed file is copied over it.
            try
            {
                using (var webClient = new System.Net.WebClient())
                {
                    webClient.DownloadFile(path, tmpPath);
                    File.Copy(tmpPath, mainPath, true);
                    FileSystem.SafeDelete(tmpPath);
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Warning("Could not find Demo List");
                TraceFileHelper.Exception(e);
            }

            // This check is reached after a failure too, so an older stored copy's path can still
            // be returned; the result is null only when no copy exists.
            if (!File.Exists(mainPath))
            {
                return null;
            }

            return mainPath;
        }

        public static List<LoginDemoObject> PopulateDemoList(string _path)
        {
            if (!File.Exists(_path))
            {
                return null;
            }

            var data = FileSystem.ReadFile(_path);
            List<LoginDemoObject> ldList = null;

            // An empty file yields null instead of being passed to the deserializer.
            if (data.Length > 0)
            {
                ldList = XmlSerializationHelper.DeSerializeObject<List<LoginDemoObject>>(data);
            }

            return ldList;
        }
        public static List<LoginDemoObject> PopulateDemoList(Stream _stream)
        {
            if (_stream == null)
            {
                return null;
            }
            var ms = new MemoryStream();
            var buf = new byte[5000];

            // Reads in 5000-byte chunks until Read returns 0; for example, a 12,000-byte stream is
            // copied as 5000, 5000 and 2000 bytes.
            while (_stream.CanRead)
            {
                var bytesRead = _stream.Read(buf, 0, buf.Length);

                if (bytesRead <= 0)
                {
                    break;
                }

                ms.Write(buf, 0, bytesRead);
            }

            // The caller's stream is closed here, so the caller cannot use it after this call.
            _stream.Close();

            ms.Seek(0, SeekOrigin.Begin);

            // The buffered bytes are copied out in full after rewinding; unlike the path overload,
            // a zero-length result still goes to the deserializer.
            var data = new byte[ms.Length];
            ms.Read(data, 0, data.Length);

            var collection = XmlSerializationHelper.DeSerializeObject<List<LoginDemoObject>>(data);
            ms.Close();
            return collection;
        }
    }
}
