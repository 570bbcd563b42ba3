/*
 * Wraps an Amazon S3 client so media blobs can be stored, fetched, deleted and renamed as objects.
 * The storage base class's server argument is used as the bucket name and its key as the object
 * key. The constructor builds the one client that every method shares, and Dispose releases it.
 * Bucket-level helpers list buckets, delete a bucket and gather object metadata page by page. Some
 * methods report failure by throwing and others only log it: StoreBlobData and MoveFile throw on a
 * non-OK status, while DeleteBucket and DeleteBlob catch every exception and log it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using NorreRex.Helpers;
using NorreRex.ServerMedia.Helpers;

namespace NorreRex.ServerMedia.Managers
{
    /// <summary>
    /// Storage Manager for AmazonS3 blob data storage
    /// </summary>
    public class AmazonS3Storage : BaseMediaStorage
    {
        /// <summary>
        /// Amazon S3 client
        /// </summary>
        protected IAmazonS3 m_S3Client;

        /// <summary>
        /// Amazon S3 Storage constructor
        /// </summary>
        /// <param name="_accessKey">Amazon access key</param>
        /// <param name="_secretKey">Amazon secret key</param>
        /// <param name="_region">Service region</param>
        public AmazonS3Storage(string _accessKey, string _secretKey, string _region)
            : base()
        {
            // The client must exist before any other member runs, since every operation except
            // Dispose goes through m_S3Client with no null check.
            InitializeAmazonS3(_accessKey, _secretKey, _region);
        }

        /// <summary>
        /// Setup the S3 client
        /// </summary>
        private void InitializeAmazonS3(string _accessKey, string _secretKey, string _region)
        {
            // The endpoint is set as a service URL derived from the region string by
            // AmazonHelper.GetServiceUrl, and the keys are passed to the client constructor
            // alongside this config.
            AmazonS3Config cfg = new AmazonS3Config
            {
                ServiceURL = AmazonHelper.GetServiceUrl(_region)
            };

            m_S3Client = new AmazonS3Client(_accessKey, _secretKey, cfg);
        }

        /// <summary>
        /// Get a list of all the bucket (servers) in S3
        /// </summary>
        /// <returns>List of bucket names</returns>
        public List<string> GetBucketList()
        {
            // Makes one ListBuckets call and projects each bucket to its name, so the list keeps
            // the order S3 returns.
            return m_S3Client.ListBuckets().Buckets.Select(b => b.BucketName).ToList();
        }

        /// <summary>
        /// Returns true only when S3 answers 200 or 204. Any other status or any exception is
        /// logged and yields false, so callers never see an exception from this method.
        /// </summary>
        public bool DeleteBucket(string _bucket)
        {
            bool retVal = false;
            try
            {
                var response = m_S3Client.DeleteBucket(_bucket);
                if (response.HttpStatusCode == HttpStatusCode.OK || response.HttpStatusCode == HttpStatusCode.NoContent)
                {
                    TraceFileHelper.Info("Deleted bucket {0} from S3", _bucket);
                    retVal = true;
                }
                else
                    TraceFileHelper.Exception(string.Format("DeleteBucket failed to delete bucket {0} from S3, error code {1}", _bucket, response.HttpStatusCode));
            }
            catch (System.Exception ex)
            { 
                TraceFileHelper.Exception(string.Format("DeleteBucket failed to delete bucket {0} from S3, error message {1}", _bucket, ex.Message));
            }

            return retVal;
        }

        /// <summary>
        /// Get metadata for all blobs in one or more buckets (servers)
        /// </summary>
        /// <param name="_servers">List of bucket names</param>
        /// <returns>Dictionary of bucket name to blob key metadata</returns>
        public Dictionary<string, Dictionary<string, S3Object>> GetAllBlobs(List<string> _servers)
        {
            // The result maps each bucket name to a dictionary of object key to that object's
            // S3Object metadata.
            var retVal = new Dictionary<string, Dictionary<string, S3Object>>();

            foreach (var server in _servers)
            {
                Dictionary<string, S3Object> metadata = null;
                // A bucket named twice in _servers reuses the same inner dictionary, so it is
                // listed again but its keys are not duplicated.
                if (retVal.ContainsKey(server))
                    metadata = retVal[server];
                else
                {
                    metadata = new Dictionary<string, S3Object>();
                    retVal.Add(server, metadata);
                }

                // Objects are read in pages: each response's NextMarker is fed back as the request
                // Marker, and the loop repeats while S3 flags the page as truncated.
                var request = new ListObjectsRequest { BucketName = server };
                // Any exception while listing silently ends that bucket's listing. Its entry stays
                // in the result with whatever keys were gathered before the failure, possibly
                // none.
                try
                {
                    ListObjectsResponse response;
                    do
                    {
                        response = m_S3Client.ListObjects(request);
                        foreach (var obj in response.S3Objects)
                        {
                            // A key already present keeps the first S3Object recorded for it.
                            if (!metadata.ContainsKey(obj.Key))
                                metadata.Add(obj.Key, obj);
                        }

                        // Set marker to request next set of objects
                        request.Marker = response.NextMarker;

                    } while (response.IsTruncated == true);
                }
                catch (System.Exception)
                {
                }
            }

            return retVal;
        }

        /// <summary>
        /// Renames an object within one bucket by copying it to the new key and then deleting the
        /// old key. If the copy does not return 200, an AmazonS3Exception is thrown before the
        /// delete, so the original object stays in place.
        /// </summary>
        public void MoveFile(string _server, string _currentKey, string _newKey)
        {
            var request = new CopyObjectRequest
            {
                SourceBucket = _server,
                SourceKey = _currentKey,
                DestinationBucket = _server,
                DestinationKey = _newKey
            };

            var cpResponse = m_S3Client.CopyObject(request);
            if (cpResponse.HttpStatusCode != HttpStatusCode.OK)
            {
                throw new AmazonS3Exception(string.Format("AmazonS3Storage: Failed to copy object from {0} to {1} in bucket {2}", _currentKey, _newKey, _server));
            }

            // Delete the old object
            var deleteRequest = new DeleteObjectRequest
            {
                BucketName = _server,
                Key = _currentKey
            };

            m_S3Client.DeleteObject(deleteRequest);
        }

        /// <summary>
        /// Retreive media data from Amazon S3
        /// </summary>
        /// <param name="_server">S3 bucket name</param>
        /// <param name="_key">S3 key of object</param>
        public override byte[] GetBlobData(string _server, string _key)
        {
            var request = new GetObjectRequest
            {
                BucketName = _server,
                Key = _key
            };
            // The using block disposes the response. The whole object body is read into memory and
            // returned as one array.
            using (var response = m_S3Client.GetObject(request))
            {
                byte[] response_data = response.ResponseStream.ReadToEnd();
                response.ResponseStream.Close();
                return response_data;
            }
        }

        /// <summary>
        /// Store media data in the specified bucket (server)
        /// </summary>
        /// <param name="_stream">media data stream</param>
        /// <param name="_server">S3 bucket (server)</param>
        /// <param name="_key">S3 Object key</param>
        public override void StoreBlobData(Stream _stream, string _server, string _key)
        {
            // AutoCloseStream false leaves the caller's stream open after the upload, so the
            // caller keeps ownership of it and must dispose it.
            var request = new PutObjectRequest
            {
                 AutoCloseStream = false,
                BucketName = _server,
                Key = _key,
                InputStream = _stream
            };

            var response = m_S3Client.PutObject(request);
            // Only 200 counts as success; any other status becomes a System.Exception naming the
            // bucket, key and status code.
            if (response.HttpStatusCode == HttpStatusCode.OK)
            {
                TraceFileHelper.Verbose("Stored media at S3 in bucket {0} using key {1}", _server, _key);
                return;
            }

            throw new System.Exception(string.Format("StoreBlobData failed to store blob on server {0} path {1} error code {2}",
                _server, _key, response.HttpStatusCode));
        }

        /// <summary>
        /// Like DeleteBucket, never throws. A 200 or 204 is logged as success; any other status or
        /// exception is logged as a failure and otherwise ignored.
        /// </summary>
        public override void DeleteBlob(string _server, string _key)
        {
            try
            {
                var request = new DeleteObjectRequest
                {
                    BucketName = _server,
                    Key = _key
                };
                var response = m_S3Client.DeleteObject(request);
                if (response.HttpStatusCode == HttpStatusCode.OK || response.HttpStatusCode == HttpStatusCode.NoContent)
                {
                    TraceFileHelper.Verbose("Deleted media from S3 in bucket {0} using key {1}", _server, _key);
                }
                else
                    TraceFileHelper.Exception(string.Format("DeleteBlob failed to delete blob from server {0} path {1} error code {2}",
                        _server, _key, response.HttpStatusCode));
            }
            catch (System.Exception ex)
            {
                TraceFileHelper.Exception(string.Format("DeleteBlob failed to delete blob from server {0} path {1} error message {2}",
                    _server, _key, ex.Message));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The client is released only when disposing is true; otherwise nothing is released.
            if (disposing && m_S3Client != null)
                m_S3Client.Dispose();
        }
    }
}
