/*
 * Parses the parts of an incoming HTTP request that REST handlers need: the body as a
 * QueuedObject, and typed values from the slash-separated segments of PathInfo or from the q query
 * string. PathInfo begins with a slash, so splitting it puts an empty string at index 0, and the
 * positional parsers read their first real segment at index 1. Missing trailing segments fall back
 * to defaults. Segments that are present but malformed make Enum.Parse, Convert or UInt64.Parse
 * throw. The methods share no state and can be called in any order.
 */
using System.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using NorreRex.Helpers;
using NorreRex.Enums;
using NorreRex.Objects;
using System.IO;
using NorreRex.ServerSession.Enums;

namespace NorreRex.ServerSession.Helpers
{
    public static class RestHelper
    {
        public static QueuedObject GetQueuedObject(HttpContext _context)
        {
            Stream stream = _context.Request.InputStream;

            // Reads the whole body in one call, using the stream's Length cast to int; disposing
            // the reader also closes the request input stream.
            using (BinaryReader br = new BinaryReader(stream))
            {
                return QueuedObject.DeserializeFromBytes(br.ReadBytes((int)stream.Length), true);
            }
        }
        /// <summary>
        /// Returns the text after the last slash, e.g. "api/objects/Party" gives "Party"; a URL
        /// ending in a slash gives an empty string.
        /// </summary>
        public static string GetObjectType(string _url)
        {
            string[] parts = _url.Split("/".ToCharArray());

            if (parts.Length > 0)
            {
                return parts[parts.Length - 1];
            }

            return null;
        }

        /// <summary>
        /// Drops the empty leading segment, e.g. PathInfo "/a/b" gives ["a", "b"].
        /// </summary>
        public static string[] GetParameters(HttpContext _context)
        {

            return _context.Request.PathInfo.Split("/".ToCharArray()).Skip(1).ToArray();
        }

        /// <summary>
        /// Reads "/{guid}/{fileType}". An absent or invalid guid yields Guid.Empty and a missing
        /// type segment yields Original, but a type name that is not an ImageStoreFileType member
        /// makes Enum.Parse throw.
        /// </summary>
        public static void GetBlobDataParameters(HttpContext _context, out Guid _blobGuid, out ImageStoreFileType _fileType)
        {
            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());

            _blobGuid = GetGuid(parts, 1);

            if (parts.Length > 2)
            {
                _fileType = (ImageStoreFileType)Enum.Parse(typeof(ImageStoreFileType), parts[2]);
            }
            else
            {
                _fileType = ImageStoreFileType.Original;
            }
        }

        /// <summary>
        /// Returns Guid.Empty instead of throwing when the index is past the end or the text fails
        /// GuidHelper's check.
        /// </summary>
        private static Guid GetGuid(string[] parts, int _index)
        {
            if (parts.Length > _index && GuidHelper.IsValidGuidString(parts[_index]))
            {
                return new Guid(parts[_index]);
            }

            return Guid.Empty;
        }

        

        /// <summary>
        /// Expects "/{dataLayerType}"; with no segment, parts[1] throws IndexOutOfRangeException,
        /// and Enum.Parse matches names case-sensitively.
        /// </summary>
        public static void GetFullCacheFileParameter(HttpContext _context, out DataLayerTypes _dataLayerType)
        {
            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());
            _dataLayerType = (DataLayerTypes)Enum.Parse(typeof(DataLayerTypes), parts[1]);
        }

        /// <summary>
        /// Expects "/{rowVersion}/{dataLayerType}"; both segments are required, and a shorter path
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static void GetIncCacheFileParameter(HttpContext _context, out UInt64 _rowVer, out DataLayerTypes _dataLayerType)
        {
            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());

            _rowVer = UInt64.Parse(parts[1]);
            _dataLayerType = (DataLayerTypes)Enum.Parse(typeof(DataLayerTypes), parts[2]);
        }

        /// <summary>
        /// Reads "/{guid}/{start}/{length}/{dataLayerType}", and each missing trailing segment
        /// takes its default (Guid.Empty, 0, 0, PrimaryDataLayer), so "/{guid}/1024" gives start
        /// 1024 and length 0.
        /// </summary>
        public static void GetChunkParameters(HttpContext _context, out Guid _cacheFileGuid, out int _start, out int _length, out DataLayerTypes _dataLayerType)
        {
            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());


            if (parts.Length > 1 && GuidHelper.IsValidGuidString(parts[1]))
            {
                _cacheFileGuid = new Guid(parts[1]);
            }
            else
            {
                _cacheFileGuid = Guid.Empty;
            }

            if (parts.Length > 2)
            {
                _start = Convert.ToInt32(parts[2]);
            }
            else
            {
                _start = 0;
            }

            if (parts.Length > 3)
            {
                _length = Convert.ToInt32(parts[3]);
            }
            else
            {
                _length = 0;
            }

            if (parts.Length > 4)
            {
                _dataLayerType = (DataLayerTypes)Enum.Parse(typeof(DataLayerTypes), parts[4]);
            }
            else
            {
                _dataLayerType = DataLayerTypes.PrimaryDataLayer;
            }
        }



        /// <summary>
        /// Returns the q query-string value passed through UrlDecode.
        /// </summary>
        public static string GetIndexedQueryText(HttpContext _context)
        {
            string encoded = _context.Request.QueryString["q"];

            return _context.Server.UrlDecode(encoded);
        }

        /// <summary>
        /// An empty PathInfo gives PrimaryDataLayer; any first segment that is present, even an
        /// empty one, goes to Enum.Parse.
        /// </summary>
        public static DataLayerTypes GetDataLayerType(HttpContext _context)
        {
            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());

            if (parts.Length > 1)
            {
                return (DataLayerTypes)Enum.Parse(typeof(DataLayerTypes), parts[1]);
            }

            return DataLayerTypes.PrimaryDataLayer;
        }

        /// <summary>
        /// Only the last segment is checked, so "/anything/{guid}" works, while a trailing slash
        /// leaves an empty last segment and returns null.
        /// </summary>
        public static Guid? GetSpecificGuid(HttpContext _context)
        {
            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());

            if (parts.Length > 0)
            {
                string guidString = parts[parts.Length - 1];

                if (GuidHelper.IsValidGuidString(guidString))
                {
                    return new Guid(guidString);
                }
            }
            return null;
        }

        /// <summary>
        /// Matches the first segment case-insensitively: "/List/5" gives List and "/GeoBox" gives
        /// Geobox, while any other segment, or none, gives All.
        /// </summary>
        public static RestQueryType GetRestQueryType(HttpContext _context)
        {
            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());

            if (parts.Length > 1)
            {
                string query = parts[1].ToLower();
                if (string.IsNullOrEmpty(query) == false)
                {
                    if (query == "list")
                    {
                        return RestQueryType.List;
                    }
                    else if (query == "geobox")
                    {
                        return RestQueryType.Geobox;
                    }
                }
            }

            return RestQueryType.All;
        }

        /// <summary>
        /// Defaults are row version 0 and 100 rows. Only a "list" first segment reads more, e.g.
        /// "/list/500/50" gives 500 and 50, and "/list/500" keeps 100 rows.
        /// </summary>
        public static void GetListParameters(HttpContext _context, out UInt64 _rowVersion, out int _maxRows)
        {
            _rowVersion= 0;
            _maxRows = 100;

            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());
            if (parts.Length > 1)
            {
                string query = parts[1].ToLower();
                if (string.IsNullOrEmpty(query) == false)
                {
                    if (query == "list")
                    {
                        if (parts.Length >= 3)
                        {
                            _rowVersion = Convert.ToUInt64(parts[2]);
                        }
                        
                        if(parts.Length >=4)
                        {
                            _maxRows = Convert.ToInt32(parts[3]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults are no box, row version 0 and 200 rows. "/geobox/1/2/3/4/77/10" gives box
        /// (1,2,3,4), row version 77 and 10 rows; with fewer than four coordinates the box stays
        /// null, but later segments are still read.
        /// </summary>
        public static void GetGeoboxParameters(HttpContext _context, out GeoBox _geoBox, out UInt64 _rowVersion, out int _maxRows)
        {
            _geoBox = null;
            _maxRows = 200;
            _rowVersion = 0;

            string[] parts = _context.Request.PathInfo.Split("/".ToCharArray());
            if (parts.Length > 1)
            {
                string query = parts[1].ToLower();
                if (string.IsNullOrEmpty(query) == false)
                {
                    if (query == "geobox")
                    {
                        if (parts.Length >= 6)
                        {
                            double cXMin = Convert.ToDouble(parts[2]);
                            double cYMin = Convert.ToDouble(parts[3]);
                            double cXMax = Convert.ToDouble(parts[4]);
                            double cYMax = Convert.ToDouble(parts[5]);

                            _geoBox = new GeoBox(cXMin, cYMin, cXMax, cYMax);
                        }

                        if(parts.Length >= 7)
                        {
                            _rowVersion = Convert.ToUInt64(parts[6]);
                        }

                        if(parts.Length >= 8)
                        {
                            _maxRows = Convert.ToInt32(parts[7]);
                        }
                    }
                }
            }
        }
    }
}
