namespace NorreRex.ServerMedia.Managers
{
    using System;
    using System.IO;

    /// <summary>
    /// Base class for storing media
    /// </summary>
    public abstract class BaseMediaStorage : IDisposable
    {
        #region Methods -- Public -- Operations

        /// <summary>
        /// Retrieves blob data from a specific key/location
        /// </summary>
        /// <param name="_server"> Server type </param>
        /// <param name="_key"> Key </param>
        /// <returns> Binary data stored or null if not found. </returns>
        public abstract byte[] GetBlobData(string _server, string _key);

        /// <summary>
        /// Stores blob data to a specific key/location
        /// </summary>
        /// <param name="_filename"> File holding the data to store </param>
        /// <param name="_server"> Server type</param>
        /// <param name="_key"> Key </param>
        public virtual void StoreBlobData(string _filename, string _server, string _key)
        {
            // Checks up front so a missing path raises FileNotFoundException carrying the file
            // name.
            if (File.Exists(_filename) == false)
            {
                throw new FileNotFoundException(string.Format("File {0} was not found", _filename), _filename);
            }

            // FileShare.None keeps other handles from opening the file while it is stored, and
            // opening fails if another process already holds it. The using closes the file even
            // when the stream overload throws.
            using (FileStream inputStream = new FileStream(_filename, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                // Both convenience overloads funnel into the abstract stream overload, so a
                // backend only has to implement that one.
                this.StoreBlobData(inputStream, _server, _key);
            }
        }

        /// <summary>
        /// Stores blob data to a specific key/location
        /// </summary>
        /// <param name="_stream"> Stream to source with this data </param>
        /// <param name="_server"> Server type</param>
        /// <param name="_key"> Key </param>
        public abstract void StoreBlobData(Stream _stream, string _server, string _key);

        /// <summary>
        /// Stores blob data to a specific key/location
        /// </summary>
        /// <param name="_data"> Binary data to store </param>
        /// <param name="_server"> Server type</param>
        /// <param name="_key"> Key </param>
        public virtual void StoreBlobData(byte[] _data, string _server, string _key)
        {
            // A null array throws ArgumentNullException here. An empty array yields a zero-length
            // stream positioned at 0.
            using (MemoryStream dataStream = new MemoryStream(_data))
            {
                this.StoreBlobData(dataStream, _server, _key);
            }
        }

        /// <summary>
        /// Deletes blob data at a specific key/location
        /// </summary>
        /// <param name="_server"> Server type</param>
        /// <param name="_key"> Key </param>
        public abstract void DeleteBlob(string _server, string _key);

        #endregion

        #region Methods -- Public -- IDisposable

        /// <summary>
        /// Performs actual cleanup code here.  In this case, nothing needed
        /// </summary>
        /// <param name="disposing"> Whether in the process of being gargage collected or not </param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Dispose method for IDisposable, virtual to handle in case derived class already implements Dispose
        /// </summary>        
        public virtual void Dispose()
        {
            // Passes true so overrides also release managed resources.
            this.Dispose(true);
            // Keeps a finalizer added by a derived class from running after explicit disposal.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
