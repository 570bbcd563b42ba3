/*
 * Represents a stored binary file, such as an image, with its origin, location and media metadata.
 * The constructors fill it either from a file on disk or from a byte array already in memory.
 * Serialization through QueuedObject carries the bytes, the owner and source identifiers, and the
 * media server location. Loading accepts the bytes either as base64 text or as a raw array, and
 * treats the persist-source fields as optional.
 */
using System;
using System.IO;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects.Constants;

namespace NorreRex.Objects
{
    [Serializable]
    public class DBBlob : AbstractTrackedObject
    {
        public DBBlob()
        {
            
            ClientGuid                      = Guid.Empty;
            PersistSourceGuid               = Guid.Empty;
            SecondaryPersistSourceGuid      = Guid.Empty;

            RawBlobData                     = null;
            BlobData                        = null;
            FileType                        = ImageStoreFileType.Original;
        }
        /// <summary>
        /// When the file is missing, this only sets the identifiers to Guid.Empty and leaves Guid,
        /// Name and BlobData unset. Otherwise it assigns a new Guid and splits the file name into
        /// Name and Extension ("photo.jpg" gives "photo" and ".jpg"). It uses the local last access
        /// time as both creation and modification time, stamps the current device id, and reads the
        /// whole file into BlobData.
        /// </summary>
        public DBBlob(string fileName, ImageStoreFileType fileType)
        {
            ClientGuid                      = Guid.Empty;
            PersistSourceGuid               = Guid.Empty;
            SecondaryPersistSourceGuid      = Guid.Empty;

            if (File.Exists(fileName))
            {
                Guid                    = Guid.NewGuid();
                Extension               = Path.GetExtension(fileName);
                Name                    = Path.GetFileNameWithoutExtension(fileName);

                CreatedDateTime         = File.GetLastAccessTime(fileName);
                LastModifiedDateTime    = CreatedDateTime;
                
                CreatedByDeviceId       = DeviceHelper.GetDeviceID();
                LastModifiedByDeviceId  = DeviceHelper.GetDeviceID();

                FileType                = fileType;

                using (var stream = File.OpenRead(fileName))
                {
                    BlobData            = new byte[stream.Length] ;
                    stream.Position     = 0;
                    // The file length has to fit in an int, or Convert.ToInt32 throws
                    // OverflowException.
                    stream.Read(BlobData, 0, Convert.ToInt32(stream.Length));
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Builds the blob from bytes already in memory. Both timestamps are the current UTC time,
        /// and no device id is set.
        /// </summary>
        public DBBlob(string fileName, ImageStoreFileType fileType, byte[] data)
        {
            ClientGuid                  = Guid.Empty;
            PersistSourceGuid           = Guid.Empty;
            SecondaryPersistSourceGuid  = Guid.Empty;

            Guid                    = Guid.NewGuid();
            Extension               = Path.GetExtension(fileName);
            Name                    = Path.GetFileNameWithoutExtension(fileName);
            CreatedDateTime         = DateTime.UtcNow;
            LastModifiedDateTime    = DateTime.UtcNow;

            FileType                = fileType;
            BlobData                = data;
        }

        /// <summary>
        /// Decodes the base64 text in RawBlobData; a null value makes Convert.FromBase64String
        /// throw ArgumentNullException.
        /// </summary>
        public byte[] getByteData()
        {
            return Convert.FromBase64String(RawBlobData);
        }


        public Guid PersistSourceGuid { get; set; }
        public BiomeObjectTypeID PersistSourceTypeId { get; set; }

        public Guid SecondaryPersistSourceGuid { get; set; }
        public BiomeObjectTypeID SecondaryPersistSourceTypeId { get; set; }

        public long BlobSize { get; set; }

        public bool IsPublic { get; set; }

        public string Name { get; set; }

        public string RawBlobData { get; set; }

        public byte[] BlobData { get; set; }

        public Guid ClientGuid { get; set; }
        public string Extension { get; set; }

        public ImageStoreFileType FileType { get; set; }

        public string MIMEType { get; set; }
        public string BlobPath { get; set; }
        public Guid UniqueGuid { get; set; }
        public string MediaServer { get; set; }
        /// <summary>
        /// Leading slashes and backslashes are trimmed because Path.Combine returns the second
        /// argument alone when it is rooted. For example, "media" and "/a/b.jpg" give
        /// "media/a/b.jpg" on a '/' platform. Both MediaServer and BlobPath must be non-null.
        /// </summary>
        public string FullPath { get { return Path.Combine(MediaServer, BlobPath.TrimStart('\\', '/')); } }

        public string Hash { get; set; }

        public override QueuedObject GetQueuedObject()
        {
            var qo = base.GetQueuedObject();
            qo.SetTypeName(GetType());

            qo.Add("PersistSourceGuid", PersistSourceGuid);
            qo.Add("PersistSourceTypeId", PersistSourceTypeId);
            qo.Add("SecondaryPersistSourceGuid", SecondaryPersistSourceGuid);
            qo.Add("SecondaryPersistSourceTypeId", SecondaryPersistSourceTypeId);
            qo.Add("BlobSize", BlobSize);
            qo.Add("IsPublic", IsPublic);
            qo.Add("Name", Name);
            qo.Add("BlobData", BlobData);
            // ClientGuid is stored under the key PartyGuid, and LoadFromQueuedObject reads that
            // key back into ClientGuid.
            qo.Add("PartyGuid", ClientGuid);
            qo.Add("Extension", Extension);
            qo.Add("FileType", FileType);
            qo.Add("MIMEType", MIMEType);
            qo.Add("BlobPath", BlobPath);
            qo.Add("UniqueGuid", UniqueGuid);
            qo.Add("MediaServer", MediaServer);

            return qo;
        }

        public override void LoadFromQueuedObject(QueuedObject queuedObject)
        {
            base.LoadFromQueuedObject(queuedObject);

            // The four persist-source values are read only when their keys are present, so an
            // entry without them keeps the values already on the object.
            if (queuedObject.ContainsKey("PersistSourceGuid"))
            {
                PersistSourceGuid = queuedObject.GetGuid("PersistSourceGuid");
            }
            if (queuedObject.ContainsKey("PersistSourceTypeId"))
            {
                PersistSourceTypeId = queuedObject.GetEnum<BiomeObjectTypeID>("PersistSourceTypeId");
            }
            if (queuedObject.ContainsKey("SecondaryPersistSourceGuid"))
            {
                SecondaryPersistSourceGuid = queuedObject.GetGuid("SecondaryPersistSourceGuid");
            }
            if (queuedObject.ContainsKey("SecondaryPersistSourceTypeId"))
            {
                SecondaryPersistSourceTypeId = queuedObject.GetEnum<BiomeObjectTypeID>("SecondaryPersistSourceTypeId");
            }

            BlobSize = queuedObject.GetLong("BlobSize");
            IsPublic = queuedObject.GetBool("IsPublic");
            Name = queuedObject.GetString("Name");
            ClientGuid = queuedObject.GetGuid("PartyGuid");

            // A missing extension becomes an empty string rather than null.
            Extension = queuedObject.GetString("Extension") ?? string.Empty;
            FileType = (ImageStoreFileType)queuedObject.Get("FileType");
            MIMEType = queuedObject.GetString("MIMEType");
            BlobPath = queuedObject.GetString("BlobPath");
            UniqueGuid = queuedObject.GetGuid("UniqueGuid");
            MediaServer = queuedObject.GetString("MediaServer");

            var rawStoreData = queuedObject.GetString("RawBlobData");

            // Base64 text under RawBlobData takes precedence; the raw BlobData array is used only
            // when that text is null or empty.
            BlobData = String.IsNullOrEmpty(rawStoreData) ? queuedObject.GetByteArray("BlobData") : Convert.FromBase64String(rawStoreData);


            
        }


    }
}
