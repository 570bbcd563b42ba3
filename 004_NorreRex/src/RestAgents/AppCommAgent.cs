/*
 * Acts as a REST client for a server's "appcomm" endpoints. It builds its base URL from a domain,
 * either given directly or found through DiscoveryDataAgent from the credentials' client name and
 * the "Environment" setting. Read calls fetch byte payloads, turn them into QueuedObject instances
 * and read named values or typed objects out of them. Query and reporting calls post serialized
 * objects and save archive responses to temporary files. File and blob downloads start an
 * asynchronous request and block on the request state's ResetEvent until DownloadFileCallback
 * writes the file, checks its size and records any exception. Uploads send a local file with
 * X-ME-prefixed headers and count only a "<success/>" reply as success.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Interfaces;
using NorreRex.Objects;
using NorreRex.Objects.Constants;
using NorreRex.Security;
using NorreRex.WebServiceAgents;

namespace NorreRex.RestAgents
{
    /// <summary>
    /// Endpoint names such as "itemtypes" or "getblobdata" are passed to base-class helpers as URL
    /// suffixes, as the _urlSuffix parameter of GetPostResponse shows.
    /// </summary>
    public class AppCommAgent : AbstractRestAgent
    {
        #region Construction

        public AppCommAgent()
        {
        }

        /// <summary>
        /// Copy calls this overload with its own m_validationInfo, so a copy is built from the same
        /// ValidationInfo reference.
        /// </summary>
        public AppCommAgent(ValidationInfo _validationInfo)
            : base(_validationInfo)
        {
        }

        #endregion

        #region - Static Methods -

        /// <summary>
        /// Returns the Http URL for the RESTful services
        /// </summary>
        /// <param name="Domain">Server domain</param>
        /// <returns></returns>
        public static string GetAppCommBaseUrl(string Domain)
        {

            // A null or empty domain returns null, and SetAppCommBaseUrl then stores that null as
            // BaseURL.
            if (!string.IsNullOrEmpty(Domain))
            {
                if (Domain.Substring(Domain.Length - 1) != "/")
                {
                    Domain += "/";
                }

                return Domain + "appcomm/";
            }

            return null;
        }

        #endregion

        #region Helpers

        private const string SUCCESS = "success";
        private const string FAILURE = "failure";
        private const string RESULT = "result";

        public void SetAppCommBaseUrl(string Domain)
        {
            BaseURL = GetAppCommBaseUrl(Domain);
        }

        /// <summary>
        /// BaseURL is cleared first, so it stays null if discovery throws; the environment name
        /// defaults to "Prod" when the setting is absent.
        /// </summary>
        protected override void GetBaseURL()
        {
            BaseURL = null;
            DiscoveryDataAgent discoveryData = new DiscoveryDataAgent();
            string environment = Config.GetSettingValue("Environment", "Prod");
            // m_validationInfo.Credentials is dereferenced here, so this lookup needs validation
            // info with credentials.
            string clientUrl = discoveryData.GetBaseClientURL(m_validationInfo.Credentials.ClientName, environment);

            SetAppCommBaseUrl(clientUrl);
        }

        /// <summary>
        /// The new agent gets the same validation info plus the current base URL, session token and
        /// device ID, so it targets the same endpoint with the same session values.
        /// </summary>
        public AppCommAgent Copy()
        {
            return new AppCommAgent(m_validationInfo)
            {
                BaseURL = BaseURL,
                SessionToken = SessionToken,
                SessionDeviceID = SessionDeviceID
            };
        }

        #endregion

        #region REST Methods

        /// <summary>
        /// Returns true for every app GUID without contacting the server.
        /// </summary>
        public bool GetUserRunAppAllowed(Guid _appGuid)
        {
            return true;
        }

        public DateTime? GetServerDateTime()
        {
            return GetServerDateTime(false);
        }

        /// <summary>
        /// A normal call waits 100000; a quick call uses the "ConnectionTestTimout" setting, or
        /// 20000 if it is unset, so connection tests fail sooner.
        /// </summary>
        public DateTime? GetServerDateTime(bool _bQuick)
        {
            int iTimeOut = 100000;
            if (_bQuick)
            {
                iTimeOut = Config.GetIntegerValue("ConnectionTestTimout", 20000);
            }

            // The timeout goes to GetBytes, and the date is read with GetDate under the key
            // "serverdatetime".
            return QueuedObject.DeserializeFromBytes(
                GetBytes("serverdatetime",
                    iTimeOut), true).
                GetDate("serverdatetime");
        }

        /// <summary>
        /// The client GUID is passed to GetBytes with the endpoint name, and the value is read with
        /// GetNullableDate, unlike GetServerDateTime, which uses GetDate.
        /// </summary>
        public DateTime? GetResetCacheDateTime(Guid _clientGuid)
        {
            return QueuedObject.DeserializeFromBytes(
                GetBytes("cacheresetdatetime",
                    _clientGuid), true)
                .GetNullableDate("cacheresetdatetime");
        }



        /// <summary>
        /// The version string and app GUID go into one request, and all four VersionInfo fields are
        /// read from the same response object.
        /// </summary>
        public VersionInfo CheckForValidVersion(Guid _appGuid, string _version)
        {
            var version = QueuedObject
                .DeserializeFromBytes(GetBytes("checkvalidversion", _version, _appGuid), true);
            return new VersionInfo() {
                ValidVersion = version.GetBool("checkvalidversion"),
                LatestVersion = version.GetString("latestversion"),
                DownloadUrl = version.GetString("downloadurl"),
                OutdatedVersion = version.GetBool("outdatedversion")
            };
        }


        /// <summary>
        /// Each list getter returns every object in the response, or null if the request or
        /// deserialization throws, because GetAndHandleResults logs and swallows the exception.
        /// </summary>
        public BiomeDictionary<ItemType> GetItemTypes()
        {
            return GetAndHandleResults<ItemType>("itemtypes", "itemtypes");
        }

        /// <summary>
        /// Single-object getters request "&lt;name&gt;/&lt;guid&gt;", for example
        /// "itemtype/&lt;guid&gt;", and return null when anything fails.
        /// </summary>
        public ItemType GetItemType(Guid _itemTypeGuid)
        {
            return GetAndHandleResult<ItemType>("itemtype", _itemTypeGuid);
        }
        
        /// <summary>
        /// Shares its name with the single-item overload below; this version takes no argument and
        /// returns all inspection types.
        /// </summary>
        public BiomeDictionary<InspectionType> GetInspectionType()
        {
            return GetAndHandleResults<InspectionType>("inspectiontypes", "inspectiontypes");
        }

        public InspectionType GetInspectionType(Guid _inspectionTypeGuid)
        {
            return GetAndHandleResult<InspectionType>("inspectiontype", _inspectionTypeGuid);
        }

        public BiomeDictionary<FormType> GetFormTypes()
        {
            return GetAndHandleResults<FormType>("formtypes", "formtypes");
        }

        public FormType GetFormType(Guid _formTypeGuid)
        {
            return GetAndHandleResult<FormType>("formtype", _formTypeGuid);
        }

        public BiomeDictionary<ListType> GetListTypes()
        {
            return GetAndHandleResults<ListType>("listtypes", "listtypes");
        }

        public ListType GetListType(Guid _listTypeGuid)
        {
            return GetAndHandleResult<ListType>("listtype", _listTypeGuid);
        }
        
        public BiomeDictionary<ListTypeGroup> GetListTypeGroups()
        {
            return GetAndHandleResults<ListTypeGroup>("listtypegroups", "listtypegroups");
        }

        public ListTypeGroup GetListTypeGroup(Guid _listTypeGroupGuid)
        {
            return GetAndHandleResult<ListTypeGroup>("listtypegroup", _listTypeGroupGuid);
        }

        public BiomeDictionary<Party> GetParties()
        {
            return GetAndHandleResults<Party>("parties", "parties");
        }

        public Party GetParty(Guid _partyGuid)
        {
            return GetAndHandleResult<Party>("party", _partyGuid);
        }

        public BiomeDictionary<SystemUser> GetSystemUsers()
        {
            return GetAndHandleResults<SystemUser>("systemusers", "systemusers");
        }

        public SystemUser GetSystemUser(Guid _systemUserGuid)
        {
            return GetAndHandleResult<SystemUser>("systemuser", _systemUserGuid);
        }

        /// <summary>
        /// Builds a paged list path, for example rowVersion 1500 and maxRows 200 give
        /// "items/list/1500/200".
        /// </summary>
        public BiomeDictionary<Item> GetItems(ulong _rowVersion, int _maxRows)
        {
            string query = string.Format("{0}/list/{1}/{2}", 
                "items", 
                _rowVersion, 
                _maxRows);
            return GetAndHandleResults<Item>(query, "items");
        }

        public Item GetItem(Guid _itemGuid)
        {
            return GetAndHandleResult<Item>("item", _itemGuid);
        }

        /// <summary>
        /// Uses the same paged path shape as GetItems:
        /// "inspections/list/&lt;rowVersion&gt;/&lt;maxRows&gt;".
        /// </summary>
        public BiomeDictionary<Inspection> GetInspections(ulong _rowVersion, int _maxRows)
        {
            string query = string.Format("{0}/list/{1}/{2}",
                "inspections",
                _rowVersion,
                _maxRows);
            return GetAndHandleResults<Inspection>(query, "inspections");
        }

        public Inspection GetInspection(Guid _inspectionGuid)
        {
            return GetAndHandleResult<Inspection>("inspection", _inspectionGuid);
        }

        /// <summary>
        /// Uses the same paged path shape as GetItems:
        /// "forms/list/&lt;rowVersion&gt;/&lt;maxRows&gt;".
        /// </summary>
        public BiomeDictionary<Form> GetForms(ulong _rowVersion, int _maxRows)
        {
            string query = string.Format("{0}/list/{1}/{2}", 
                "forms", 
                _rowVersion, 
                _maxRows);
            return GetAndHandleResults<Form>(query, "forms");
        }

        public Form GetForm(Guid _formGuid)
        {
            return GetAndHandleResult<Form>("form", _formGuid);
        }


        /// <summary>
        /// Not wrapped by GetAndHandleResult, so request and deserialization exceptions reach the
        /// caller instead of producing null.
        /// </summary>
        public SystemUser GetCurrentSystemUser()
        {
            return QueuedObject.DeserializeAndGetObject<SystemUser>(
                GetBytes("currentsystemuser"), true);
        }

        public string GetChandelierIdentifier()
        {
            // Reads the single value stored under "chandelieridentifier" in the response;
            // exceptions reach the caller.
            return QueuedObject.DeserializeFromBytes(
                GetBytes("chandelieridentifier"),
                true).GetString("chandelieridentifier");
        }


        /// <summary>
        /// Both results come from one response: the dictionary under "librarypasswords" fills the
        /// out parameter and the string under "cachepassword" is returned. If the request or
        /// deserialization throws, the exception propagates and neither is produced.
        /// </summary>
        public string GetCachePassword(out Dictionary<Guid, string> _libraryPasswords)
        {
            QueuedObject retVal = QueuedObject.DeserializeFromBytes(
                GetBytes("cachepassword"), true);

            _libraryPasswords = retVal.GetDictionary<Guid, string>("librarypasswords");

            return retVal.GetString("cachepassword");
        }

        public Dictionary<string, string> GetElasticLibraryObjects()
        {
            var result = GetBytes("getelasticlibraryobjects");
            // A null or empty body returns null without attempting deserialization, so callers get
            // null rather than an exception for no content.
            if (result == null || result.Length == 0)
            {
                return null;
            }

            // The returned dictionary is read from the key "VALUE".
            return QueuedObject.DeserializeFromBytes(result, true).GetDictionary<string, string>("VALUE");
        }


        /// <summary>
        /// Posts the query to the test endpoint and returns the "hits" count from the response. A
        /// 404 or 401 also returns 0, so callers cannot tell a real zero from those cases; 401 only
        /// logs a warning here.
        /// </summary>
        public long TestServerIndexQuery(ServerIndexQuery _query)
        {
            long retVal = 0;
            try
            {
                using (var response = GetTestQueryDataResponse(_query))
                {
                    byte[] results = StreamHelper.ReadToEnd(response.GetResponseStream());
                    QueuedObject obj = QueuedObject.DeserializeFromBytes(results, true);
                    retVal = obj.GetLong("hits");
                }
            }
            catch (WebException wex)
            {
                // A WebException without a response, such as a timeout or connection failure,
                // skips both status checks and is logged and rethrown.
                if (wex.Response != null)
                {
                    if (wex.Response is HttpWebResponse && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.NotFound)
                    {
                        return 0;
                    }
                    else if (wex.Response is HttpWebResponse && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.Unauthorized)
                    {
                        TraceFileHelper.Warning("RemoteSession lost, reauthentication will occur");
                        return 0;
                    }
                }

                TraceFileHelper.Exception(wex);
                throw;
            }

            return retVal;
        }
        /// <summary>
        /// Uses the same status handling as TestServerIndexQuery but returns null; the response is
        /// saved to disk by ProcessArchiveResponse before the using block disposes it.
        /// </summary>
        public ArchiveFilePointer GetServerIndexQueryResults(ServerIndexQuery _query)
        {
            try
            {
                using (var response = GetQueryDataResponse(_query))
                {
                    return ProcessArchiveResponse(response);
                }
            }
            catch (WebException wex)
            {
                if (wex.Response != null)
                {
                    if (wex.Response is HttpWebResponse && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.NotFound)
                    {
                        return null;
                    }
                    else if (wex.Response is HttpWebResponse && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.Unauthorized)
                    {
                        TraceFileHelper.Warning("RemoteSession lost, reauthentication will occur");
                        return null;
                    }
                }

                TraceFileHelper.Exception(wex);
                throw;
            }

        }

        /// <summary>
        /// The user GUID goes in a header and the password goes in the body as UTF-16 bytes
        /// (Encoding.Unicode). The text reply is parsed as an int and cast to PasswordResult, so a
        /// non-numeric reply throws FormatException.
        /// </summary>
        public PasswordResult ChangeSystemUserPassword(Guid _userGuid, string _password)
        {
            var headers = new Dictionary<string, string> {
                {"X-ME-UserGuid", _userGuid.ToString()}
            };

            // post data
            byte[] data = Encoding.Unicode.GetBytes(_password);

            return (PasswordResult)int.Parse(Put("changeuserpassword", data, headers));
        }

        /// <summary>
        /// Hits the same endpoint as GetBlobDataResponse but with explicit headers, position 0 and
        /// an empty unique GUID. The caller owns the returned response and must dispose it.
        /// </summary>
        public HttpWebResponse GetReportingMedia(Guid _fileBlobGuid, ImageStoreFileType _fileType)
        {
            Dictionary<string, string> headers = new Dictionary<string, string>{
                {"X-ME-FilePosition", 0.ToString()},
                {"X-ME-Unique_Guid", Guid.Empty.ToString()}
            };

            return GetResponse("getblobdata", headers, _fileBlobGuid, _fileType);
        }

        public HttpWebResponse GetBlobDataResponse(Guid _blobGuid, ImageStoreFileType _fileType)
        {
            return GetResponse("getblobdata", _blobGuid, _fileType); 
        }

        /// <summary>
        /// Usefull when you dont know that the results are going to actually be there.
        /// </summary>
        /// <param name="_serverIndexQuery"></param>
        /// <returns></returns>
        protected HttpWebResponse GetQueryDataResponse(ServerIndexQuery _serverIndexQuery)
        {
            // Sends the query's queued object serialized to bytes; the test and reporting variants
            // below serialize their argument the same way.
            return GetPostResponse("filtersortquery", _serverIndexQuery.GetQueuedObject().SerializeToBytes(true));
        }

        protected HttpWebResponse GetTestQueryDataResponse(ServerIndexQuery _serverIndexQuery)
        {
            return GetPostResponse("testfiltersortquery", _serverIndexQuery.GetQueuedObject().SerializeToBytes(true));
        }

        protected HttpWebResponse GetReportingDataResponse(CacheInfo _cacheInfo)
        {
            // Posts the serialized CacheInfo; GetReportingData turns the response into an archive
            // on disk.
            return GetPostResponse("getreportingdata", _cacheInfo.GetQueuedObject().SerializeToBytes(true));
        }

        public byte[] GetEffectiveCurrentSystemUserSettingsBytes()
        {
            // The endpoint name keeps its mixed case as written, and the raw bytes are returned
            // without deserialization.
            return GetBytes("GetEffectiveCurrentSystemUserSettingsBytes");
        }

        public byte[] GetReportDynamicParamBytes(ReportDynamicParameter _parameter)
        {
            byte[] data = _parameter.GetQueuedObject().SerializeToBytes(true);
            // Both the response and its stream are disposed after the whole body has been read
            // into memory.
            using (var response = GetPostResponse("dynamicreportparam", data))
            using (var stream = response.GetResponseStream())
            {
                return StreamHelper.ReadToEnd(stream);
            }
        }

        #region Primitave Methods

        public HttpWebResponse GetPostResponse(string _urlSuffix, byte[] _data)
        {
            // Passes null headers, so no X-ME headers are added by this wrapper.
            return Post(_urlSuffix, _data, null);
        }

        public RequestState GetCacheFileResponse(DataLayerTypes _dataLayerType, Guid _partyGuid, BiomeFileDownload _biomeFileDownload)
        {
            var headers = new Dictionary<string, string>();
             
            // The resume position for the full cache is keyed by the party GUID string alone.
            long filePosition = DownloadHelper.GetCurrentFilePosition(_partyGuid.ToString());
            var request = GetHttpRequest("cachefilefull", headers, -1, _dataLayerType);  
                        
            // When part of the file exists, a Range request asks the server only for the bytes
            // from that offset onward.
            if (filePosition > 0)
            {
                TraceFileHelper.Verbose("Resuming PreBuilt Cache at {0}", filePosition);
                request.AddRange(filePosition);
            }

            headers.Add("X-ME-FilePosition", filePosition.ToString());

            RequestState state = new RequestState();
            state.request = request;
            state.UniqueIdentifier = _partyGuid.ToString();
            state.AppGuid = Guid.Empty;
            state.FileDownload = _biomeFileDownload;
            state.FilePosistion = filePosition;

            // The request runs asynchronously, but WaitOne blocks this thread until
            // DownloadFileCallback sets ResetEvent in its finally block, so the method behaves
            // synchronously. Exceptions caught in the callback are stored on the state and
            // rethrown here on the calling thread.
            request.BeginGetResponse(DownloadFileCallback, state);

            //Block this thread until reset is signaled.
            state.ResetEvent.WaitOne();
            
            if (state.Exception != null)
            {
                throw state.Exception;
            }
            return state;
        }

        public RequestState GetIncrementalFileDataResponse(ulong _requestRowVer, DataLayerTypes _dataLayerType, Guid _partyGuid, BiomeFileDownload _biomeFileDownload)
        {
            return GetIncremental("incrementalfiledatafull", _requestRowVer, _dataLayerType, _partyGuid, _biomeFileDownload);
        }

        public RequestState GetIncrementalFileIndexResponse(ulong _requestRowVer, DataLayerTypes _dataLayerType, Guid _partyGuid, BiomeFileDownload _biomeFileDownload)
        {
            return GetIncremental("incrementalfileindexfull", _requestRowVer, _dataLayerType, _partyGuid, _biomeFileDownload);
        }

        /// <summary>
        /// Shared by the incremental data and index downloads, which differ only in the endpoint
        /// name.
        /// </summary>
        private RequestState GetIncremental(string _restCall, ulong _requestRowVer, DataLayerTypes _dataLayerType, Guid _partyGuid, BiomeFileDownload _biomeFileDownload)
        {
            RequestState state = new RequestState();

            try
            {
                var headers = new Dictionary<string, string>();

                // The key mixes row version, endpoint and party, for example 42,
                // "incrementalfiledatafull" and a GUID give "42incrementalfiledatafull<guid>".
                // Data and index downloads for each row version therefore resume separately.
                string uniqueIdentifier = _requestRowVer + _restCall + _partyGuid.ToString();
                long filePosistion = DownloadHelper.GetCurrentFilePosition(uniqueIdentifier);

                // Unlike GetCacheFileResponse, the position header is added before GetHttpRequest
                // receives the headers.
                headers.Add("X-ME-FilePosition", filePosistion.ToString());

                HttpWebRequest request = GetHttpRequest(_restCall, headers, -1, _requestRowVer, _dataLayerType);

                if (filePosistion > 0)
                {
                    TraceFileHelper.Verbose("Resuming Incremental Cache at {0}", filePosistion);
                    request.AddRange(filePosistion);
                }
                

                state.request = request;
                state.UniqueIdentifier = uniqueIdentifier;
                state.AppGuid = Guid.Empty;
                state.FileDownload = _biomeFileDownload;
                state.FilePosistion = filePosistion;

                request.BeginGetResponse(DownloadFileCallback, state);

                //Block this thread until reset is signaled.
                state.ResetEvent.WaitOne();

                if (state.Exception != null)
                {
                    throw state.Exception;
                }
            }
            catch (WebException wex)
            {
                // Web exceptions from the request, including those rethrown from the callback's
                // stored state, go through CheckForLostSession before being rethrown.
                CheckForLostSession(wex);
                throw;
            }
            return state;
        }

        /// <summary>
        /// Uploads an archive file. A null path throws, and the catch block logs and rethrows it. A
        /// file missing on disk counts as already uploaded and returns true. Otherwise it returns
        /// true only when the server replies exactly "&lt;success/&gt;", and false for any other
        /// reply.
        /// </summary>
        public bool PersistArchive(Guid _uniqueGuid, string _path, Guid _cacheInstanceId)
        {
            try
            {
                if (_path == null)
                {
                    TraceFileHelper.Warning("File is null being sent to PersistBiomeArchive");
                    throw new Exception("Null File may not be sent to the server.");
                }

                // Path.Combine returns _path unchanged when it is already rooted, so absolute
                // paths bypass the archive folder.
                _path = Path.Combine(FileSystem.GetArchivePath(), _path);

                // Check to see if archive was processed before
                if (!File.Exists(_path))
                {
                    TraceFileHelper.Warning("Archive {0} with Guid {1} already processed. ", _path, _uniqueGuid);
                    return true;
                }

                FileInfo fileInfo = new FileInfo(_path);

                // The server gets the file name, byte length and cache instance ID as headers; the
                // body is the file stream.
                Dictionary<string, string> headers = new Dictionary<string, string>
                {
                    {"X-ME-Name", fileInfo.Name},
                    {"X-ME-FileSize", fileInfo.Length.ToString()},
                    {"X-ME-CacheInstanceId", _cacheInstanceId.ToString()}
                };

                // The file stream is closed after the upload whether or not the reply is a
                // success.
                using (var dataStream = File.OpenRead(_path))
                {
                    TraceFileHelper.Info("Uploading archive {0} of size {1} with UniqueGuid {2}", _path, fileInfo.Length, _uniqueGuid);
                    if (UploadFile("archive", _uniqueGuid, headers, dataStream) == "<success/>")
                    {
                        TraceFileHelper.Info("Successfully uploaded archive with UniqueGuid {0}", _uniqueGuid);
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                // _path here is the combined path once the combine step has run.
                TraceFileHelper.Warning("Failed to upload archive {0} with UniqueGuid {1}", _path, _uniqueGuid);
                TraceFileHelper.Exception(e);
                throw;
            }

            return false;
        }

        #region Download methods

        /// <summary>
        /// Retrieve a file from the service through blob download
        /// BiomeFileDownload file System.IO.File that might be being offline stored
        /// this will store the file in the appropriate package folder for the app download
        /// </summary>
        /// <param name="_fileDownload"></param>
        /// <param name="_localUniqueGuid"></param>
        /// <param name="_appGuid"></param>
        /// <returns></returns>
        public HttpWebResponse DownloadBlob(BiomeFileDownload _fileDownload, Guid _localUniqueGuid, Guid _appGuid)
        {
            // Takes the blob GUID and file type from the download descriptor, so
            // _fileDownload.BlobPointer must be set.
            return DownloadFileBlob(_fileDownload.BlobPointer.FileBlobGuid, _localUniqueGuid, _fileDownload.FileType, _fileDownload, _appGuid);
        }

        public HttpWebResponse GetBlob(Guid _blobGuid, Guid _localUniqueGuid, ImageStoreFileType _fileType)
        {
            // Uses a new BiomeFileDownload for progress and an empty app GUID.
            return DownloadFileBlob(_blobGuid, _localUniqueGuid, _fileType, new BiomeFileDownload(), Guid.Empty);
        }

        /// <summary>
        /// Retrieve a file from the service through blob download
        /// </summary>
        /// <param name="_localUniqueGuid"></param>
        /// <param name="_blobGuid"></param>
        /// <param name="_fileType"></param>
        /// <returns></returns>
        private HttpWebResponse DownloadFileBlob(Guid _blobGuid, Guid _localUniqueGuid, ImageStoreFileType _fileType, BiomeFileDownload _fileDownload, Guid _appGuid)
        {
            // The blob GUID and download descriptor are set first, so the callback can log the
            // blob and update progress even if the request fails.
            RequestState state = new RequestState()
            {
                FileBlobGuid = _blobGuid,
                FileDownload = _fileDownload
            };
            try
            {
                long filePosistion = 0;

                // This call always requests the blob from position zero, sending a position of 0
                // and an empty unique GUID.
                TraceFileHelper.Verbose("Downloading FileBlobGuid {0}, LocalUniqueGuid {1}, ImageType {2}", _blobGuid, _localUniqueGuid, _fileType);
                // Build headers dictionary
                Dictionary<string, string> headers = new Dictionary<string, string>{
                    {"X-ME-FilePosition", filePosistion.ToString()},
                    {"X-ME-Unique_Guid", Guid.Empty.ToString()}
                };
                var request = GetHttpRequest("getblobdata", headers, -1, _blobGuid, _fileType);

                state.FilePosistion = filePosistion;

                if (filePosistion > 0)
                {
                    TraceFileHelper.Verbose("Resuming FileBlobGuid {0} at position {1}", _blobGuid, filePosistion);
                    request.AddRange(filePosistion);
                }

                state.request = request;
                // The local unique GUID becomes the file name that the callback and DownloadHelper
                // use, including for deleting a partial file on error.
                state.UniqueIdentifier = _localUniqueGuid.ToString();
                state.AppGuid = _appGuid;

                request.BeginGetResponse(DownloadFileCallback, state);

                //Block this thread until reset is signaled.
                state.ResetEvent.WaitOne();

                if (state.Exception != null)
                {
                    throw state.Exception;
                }
            }
            catch (WebException wex)
            {
                CheckForLostSession(wex);
                throw;
            }

            // Returns the response stored by the callback; by then DownloadHelper has already read
            // its content to disk.
            return state.response;
        }

        /// <summary>
        /// Runs on the thread that completes the asynchronous request. It obtains the response,
        /// works out the expected total size, writes the file through DownloadHelper and checks the
        /// size on disk. Every exception is stored in state.Exception rather than thrown, and the
        /// finally block always sets ResetEvent so the waiting thread is released.
        /// </summary>
        private void DownloadFileCallback(IAsyncResult _asynchronousResult)
        {
            RequestState state = (RequestState)_asynchronousResult.AsyncState;
            HttpWebRequest request = state.request;

            try
            {

                long fileSize;

                try
                {
                    state.response = (HttpWebResponse)request.EndGetResponse(_asynchronousResult);

                    TraceFileHelper.Verbose(string.Format("Received blob {0} Response from server", state.FileBlobGuid));

                    // X-ME-FileSize gives the full size directly. Otherwise the size is the resume
                    // offset plus the content length, for example offset 1000 plus content-length
                    // 4000 gives 5000. A missing content-length makes long.Parse throw, and the
                    // outer catch stores that exception.
                    if (state.response.Headers.AllKeys.Contains("X-ME-FileSize"))
                    {
                        fileSize = long.Parse(state.response.Headers["X-ME-FileSize"]);
                    }
                    else
                    {
                        fileSize = state.FilePosistion + long.Parse(state.response.Headers["content-length"]);
                    }
                }
                catch (WebException wex)
                {
                    // With no response there is no status to examine, so the exception goes to the
                    // outer handler.
                    if (wex.Response == null)
                    {
                        throw;
                    }

                    // Check for range not satisfiable.
                    if (((HttpWebResponse)wex.Response).StatusCode != HttpStatusCode.RequestedRangeNotSatisfiable)
                    {
                        // Remove Partial file from file list
                        string filename = Path.Combine(DownloadHelper.DownloadFilePath, state.UniqueIdentifier);
                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }
                        throw;
                    }
                    // A 416 means the requested offset is at or past the end, so the file already
                    // on disk is treated as complete and its expected size is the resume offset.
                    state.response = (HttpWebResponse)wex.Response;
                    fileSize = state.FilePosistion;
                }

                // Sets the download progress before the body is written: the total from the
                // computation above and the current size at the resume offset.
                state.FileDownload.TotalSize = fileSize;
                state.FileDownload.CurrentSize = state.FilePosistion;

                // Read the content and drop it in the right location.
                FileInfo blobFile;

                // Passes the server's X-ME-Unique_Guid header to DownloadHelper when present,
                // otherwise the empty GUID string.
                if (state.response.Headers.AllKeys.Contains("X-ME-Unique_Guid"))
                {
                    blobFile = DownloadHelper.DownloadFile(state.UniqueIdentifier, state.response.Headers["X-ME-Unique_Guid"], state.response, state.FileDownload, state.AppGuid);
                }
                else
                {
                    blobFile = DownloadHelper.DownloadFile(state.UniqueIdentifier, System.Guid.Empty.ToString(), state.response, state.FileDownload, state.AppGuid);
                }

                state.DownloadFileInfo = blobFile;

                TraceFileHelper.Verbose("Downloaded FileBlobGuid {0}, DownloadSize {1}, DiskSize {2}", state.FileBlobGuid, fileSize, blobFile.Length);
                // A size mismatch deletes the file and throws a WebException. The outer catch
                // stores it, and the waiting caller then rethrows it after CheckForLostSession.
                if (blobFile.Length != fileSize)
                {
                    TraceFileHelper.Exception("DownloadFileCallback: Filename = {0}", blobFile.FullName);
                    TraceFileHelper.Exception("FileInfo.Length({0}) != Download Size ({1})", blobFile.Length, fileSize);
                    File.Delete(blobFile.FullName);
                    throw new WebException(string.Format("Blob {0} size mismatch, deleting {1}", state.FileBlobGuid, blobFile.FullName));
                }
            }
            catch (WebException wex)
            {
                state.Exception = wex;
            }
            catch (Exception e)
            {
                state.Exception = e;
            }
            finally
            {
                //Signal that we are finished and the reponse is read.
                state.ResetEvent.Set();
            }

        }

        #endregion

        #region persist methods


        /// <summary>
        /// Uploads one blob file with its metadata as headers, following the same rules as
        /// PersistArchive: a missing file returns true, an exact "&lt;success/&gt;" reply returns
        /// true, other replies return false, and exceptions are logged and rethrown.
        /// </summary>
        public bool PersistBlob(Guid _uniqueGuid, Guid _fileBlobGuid, string _fileName, ImageStoreFileType _fileType, string _mimeType, DateTime _createdDateTime, Guid _persistSourceGuid, BiomeObjectTypeID _persistSourceTypeId, string _extension, string _filePath)
        {
            try
            {
                // Check to see if blob was processed before
                _filePath = Path.Combine(FileSystem.GetBlobPersistPath(), _filePath);
                if (!File.Exists(_filePath))
                {
                    TraceFileHelper.Warning("File {0} with Guid {1} already processed. ", _filePath, _fileBlobGuid);
                    return true;
                }

                FileInfo fileInfo = new FileInfo(_filePath);

                // Build headers dictionary
                Dictionary<string, string> headers = new Dictionary<string, string>{
                    {"X-ME-Guid", _fileBlobGuid.ToString()},
                    {"X-ME-Name", _fileName},
                    {"X-ME-FileSize", fileInfo.Length.ToString()},
                };

                string imageStoreFileType = null;
                // Enum.GetName returns null for a value that is not a defined ImageStoreFileType
                // member, so the header would then carry null.
                imageStoreFileType = Enum.GetName(typeof(ImageStoreFileType), _fileType);

                headers.Add("X-ME-ImageStoreFileType", imageStoreFileType);
                headers.Add("X-ME-MimeType", _mimeType);
                // Invariant culture keeps the date text independent of the machine's regional
                // settings; the upload log line below formats it the same way.
                headers.Add("X-ME-CreatedDateTime", _createdDateTime.ToString(CultureInfo.InvariantCulture));
                headers.Add("X-ME-PersistSourceGuid", _persistSourceGuid.ToString());
                headers.Add("X-ME-PersistSourceTypeId", _persistSourceTypeId.ToString());
                headers.Add("X-ME-Extension", _extension);

                // Post The Data
                string data = null;
                using (var dataStream = File.OpenRead(_filePath))
                {
                    TraceFileHelper.Info("Uploading blob {0}\r\nSize: {1}\r\nFileBlobGuid: {2}\r\nUniqueGuid: {3}\r\nDateTime: {4}", _filePath, fileInfo.Length, _fileBlobGuid, _uniqueGuid, _createdDateTime.ToString(CultureInfo.InvariantCulture));
                    data = UploadFile("blob", _uniqueGuid, headers, dataStream);
                }

                // Only an exact "<success/>" reply counts; any other reply falls through to return
                // false.
                if (data == "<success/>")
                {
                    TraceFileHelper.Info("Successfully uploaded blob with FileBlobGuid {0}", _fileBlobGuid);
                    return true;
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Warning("Failed to upload blob {0} with FileBlobGuid {1}", _filePath, _fileBlobGuid);
                TraceFileHelper.Exception(e);
                throw;
            }

            return false;
        }

        #endregion

        #endregion

        #endregion


        #region Complex Data Classes

        #region ReportingData

        /// <summary>
        /// Maps 404 and 401 to null like GetServerIndexQueryResults. The response is not in a using
        /// block here; ProcessArchiveResponse closes it after copying.
        /// </summary>
        public ArchiveFilePointer GetReportingData(CacheInfo _cacheInfo)
        {
            try
            {
                HttpWebResponse response = GetReportingDataResponse(_cacheInfo);
                return ProcessArchiveResponse(response);
            }
            catch (WebException wex)
            {
                if (wex.Response != null)
                {
                    if (wex.Response is HttpWebResponse && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.NotFound)
                    {
                        return null;
                    }
                    else if (wex.Response is HttpWebResponse && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.Unauthorized)
                    {
                        TraceFileHelper.Warning("RemoteSession lost, reauthentication will occur");
                        return null;
                    }
                }

                TraceFileHelper.Exception(wex);
                throw;
            }

        }

        /// <summary>
        /// Saves an archive response to the temp folder and splits it. All three file names share
        /// one new GUID, so concurrent calls never collide. The body is copied to the .temp file,
        /// the response is closed, and SplitArchiveParts is given the temp and .fat names. The
        /// returned pointer holds the .fat and .data names.
        /// </summary>
        private ArchiveFilePointer ProcessArchiveResponse(HttpWebResponse _response)
        {
            string tempPath = FileSystem.GetTempPath();
            // The temp folder is created on demand, so the first call on a fresh machine does not
            // fail on a missing directory.
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            string uniqueIdentifier = Guid.NewGuid().ToString();

            string uniqueFilename = Path.Combine(tempPath, string.Format("{0}.fat", uniqueIdentifier));
            string uniqueDataFilename = Path.Combine(tempPath, string.Format("{0}.data", uniqueIdentifier));
            string uniqueTemporaryFilename = Path.Combine(tempPath, string.Format("{0}.temp", uniqueIdentifier));


            // File.OpenWrite does not truncate, but the file name is new, so there is no earlier
            // content left to overwrite.
            using (var source = _response.GetResponseStream())
            using (var destination = File.OpenWrite(uniqueTemporaryFilename))
                source.CopyTo(destination);

            // The response is released before splitting so the connection is freed while the disk
            // work runs.
            _response.Close();
            _response.Dispose();

            // Split them up so we can use them.
            StreamHelper.SplitArchiveParts(uniqueTemporaryFilename, uniqueFilename, true);

            return new ArchiveFilePointer(uniqueFilename, uniqueDataFilename);
        }
        #endregion

        #region ParseWebResponses

        private bool VerifyFile(string _filename, string _md5, long _expectedSize)
        {
            // The size is checked first, and && skips the costlier MD5 of the whole file when the
            // sizes already differ.
            return VerifyFileSize(_filename, _expectedSize) && VerifyFileHash(_filename, _md5);
        }

        private bool VerifyFileHash(string _filename, string _md5)
        {
            // The comparison ignores case, so upper- and lower-case hex forms of the same hash are
            // treated as equal.
            if (!string.Equals(_md5, MD5Hash.GetMD5HashFromFile(_filename), StringComparison.CurrentCultureIgnoreCase))
            {
                TraceFileHelper.Warning("{0} file hash check failed", _filename);
                return false;
            }

            return true;
        }

        private bool VerifyFileSize(string _filename, long _expectedSize)
        {
            FileInfo fileInfo = new FileInfo(_filename);

            // A mismatch logs both sizes and returns false rather than throwing.
            if (fileInfo.Length != _expectedSize)
            {
                TraceFileHelper.Warning("{0} file size {1} did not match expected size {2}", _filename, fileInfo.Length, _expectedSize);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Read filesize bytes from stream to create new file
        /// </summary>
        /// <param name="_source"></param>
        /// <param name="_filename"></param>
        /// <param name="_length"></param>
        private void WriteFileFromStream(Stream _source, string _filename, long _length)
        {
            // Reads exactly _length bytes into a buffer of that size, looping because Stream.Read
            // may return fewer bytes than requested. For example, with length 10, reads of 6 then
            // 4 leave filesize at 4, then 0.
            long filesize = _length;
            long readBytes = 0;
            byte[] buffer = new byte[filesize];
            using (FileStream target = File.Create(_filename))
            {
                while (filesize > 0)
                {
                    readBytes = _source.Read(buffer, 0, (int)filesize);
                    target.Write(buffer, 0, (int)readBytes);
                    filesize -= readBytes;
                }
            }
        }

        /// <summary>
        /// Reads eight bytes and converts them with BitConverter, which uses the machine's byte
        /// order.
        /// </summary>
        private static long GetLongFromStream(FileStream fs)
        {
            byte[] bytebuffer = new byte[8];
            fs.Read(bytebuffer, 0, 8);
            return BitConverter.ToInt64(bytebuffer, 0);
        }
        #endregion

        #region Limited Use Methods (Resource access)

        /// <summary>
        /// Serializes the object's queued form to XML and sends it with Put to "persist". Unlike
        /// PersistBlob and PersistArchive, exceptions are logged and turned into false instead of
        /// rethrown; true is returned only for an exact "&lt;success/&gt;" reply.
        /// </summary>
        public bool Persist<T>(T _obj) where T : IBiomeObject, IQueueSerializable
        {
            try
            {
                string obj = XmlSerializationHelper.SerializeObject(_obj.GetQueuedObject(), true, false);
                if (Put("persist", obj) == "<success/>")
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return false;
        }

        #endregion

        #region Generic Query Methods (Agent access)

        /// <summary>
        /// Deserializes one response and converts the value under each key into a T. Any exception
        /// is logged and yields null, while a response with no keys yields an empty dictionary, so
        /// callers can tell an empty result from a failure.
        /// </summary>
        private BiomeDictionary<T> GetAndHandleResults<T>(string _query, string _name) where T : IBiomeObject, IQueueSerializable
        {
            try
            {
                QueuedObject returned = QueuedObject.DeserializeFromBytes(
                    GetBytes(_query), true);

                BiomeDictionary<T> retVal = new BiomeDictionary<T>();
                foreach (string key in returned.Keys)
                {
                    T obj = returned.GetObject<T>(key);
                    retVal.Add(obj);
                }

                return retVal;
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return null;
        }

        /// <summary>
        /// Builds "&lt;query&gt;/&lt;guid&gt;" and reads a single T from the whole response;
        /// failures are logged and give default(T), which is null for reference types.
        /// </summary>
        private T GetAndHandleResult<T>(string _query, Guid _guid) where T : IBiomeObject, IQueueSerializable
        {
            try
            {
                return QueuedObject.GetObject<T>(
                    QueuedObject.DeserializeFromBytes(
                        GetBytes(_query + "/" + _guid.ToString()),
                            true));
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return default(T);
        }

        /// <summary>
        /// Appends each extra value's text form as a further path segment, for example ("form", g,
        /// 3, "x") gives "form/&lt;g&gt;/3/x".
        /// </summary>
        private T GetAndHandleResult<T>(string _query, Guid _guid, params object[] _additional) where T : IBiomeObject, IQueueSerializable
        {
            try
            {
                StringBuilder url = new StringBuilder();
                url.AppendFormat("{0}/{1}", _query, _guid);

                foreach (object item in _additional)
                {
                    url.AppendFormat("/{0}", item);
                }

                return QueuedObject.GetObject<T>(
                    QueuedObject.DeserializeFromBytes(
                        GetBytes(url.ToString()),
                            true));
            }
            catch (Exception e)
            {
                TraceFileHelper.Exception(e);
            }

            return default(T);
        }

        #endregion

        #region Abstracts and Overrides

        /// <summary>
        /// Supplies the content type from MIMETypes.QO through MIMETypeHelper.
        /// </summary>
        protected override string GetContentType()
        {
            return MIMETypeHelper.MIMETypeToString(MIMETypes.QO);
        }


        /// <summary>
        /// Changes only the locally held credentials and sends no request. It does nothing when
        /// validation info or credentials are missing.
        /// </summary>
        public void UpdateUsersPassword(string _password)
        {
            if (m_validationInfo != null && m_validationInfo.Credentials != null)
            {
                m_validationInfo.Credentials.UpdatePassword(_password);
            }
        }
        #endregion

        #endregion
    }
}
