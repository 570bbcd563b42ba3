/*
 * Wraps an HTTP REST client that talks to a server address found through DiscoveryDataAgent,
 * resolving the base URL from the client name and the configured environment. Login sends the
 * serialized credentials with a PUT and stores the SessionToken and SessionDeviceID response
 * headers, which later GET, PUT, POST and DELETE requests send back as headers. When a request
 * fails with HTTP 401, CheckForLostSession logs in again and sets SessionLost if that login does
 * not succeed, and the original exception is still rethrown. Stream uploads run asynchronously
 * through two callbacks that share a RequestState, while the calling thread blocks on its reset
 * event until the upload finishes or fails. GetUploadStatus and UploadFile use the server's
 * reported size to resume an upload part way through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Amazon;
using Amazon.CognitoIdentity;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.WebServiceAgents;

namespace NorreRex.RestAgents
{
    /// <summary>
    /// Subclasses build endpoint-specific calls on these protected helpers and may override
    /// GetBaseURL and GetContentType to change where and how requests are sent.
    /// </summary>
    public abstract class AbstractRestAgent
    {
        /// <summary>
        /// Default in milliseconds for both the RestTimeout and LoginTimeout settings when the
        /// config has no value.
        /// </summary>
        private const int TIMEOUT = 30000; //30 seconds

        private const string CONTENT_TYPE = "application/octet-stream";

        /// <summary>
        /// A negative value means the RestTimeout setting has not been read yet; the Timeout getter
        /// fills it on first use and caches it.
        /// </summary>
        private int m_nTimeout = -1;

        /// <summary>
        /// Sent as the SessionToken header on authenticated requests; it is set only by Login, when
        /// the response carries a parseable GUID.
        /// </summary>
        protected Guid SessionToken { get; set; }

        protected string SessionDeviceID { get; set; }

        /// <summary>
        /// Set to true only when a 401 triggers a re-login that fails, and cleared again by a
        /// successful Login.
        /// </summary>
        public bool SessionLost { get; private set; }

        protected ValidationInfo m_validationInfo;

        public string BaseURL { get; set; }

        /// <summary>
        /// Returns an empty string rather than null when there is no validation info or no
        /// credentials.
        /// </summary>
        public string ClientName {
            get {
                if(m_validationInfo != null && m_validationInfo.Credentials != null) {
                    return(m_validationInfo.Credentials.ClientName);
                }

                return(string.Empty);
            }
        }

        /// <summary>
        /// The config is read once per instance, so with no RestTimeout setting every later call
        /// returns 30000 without consulting the config again.
        /// </summary>
        public int Timeout {
            get {
                if(m_nTimeout < 0) {
                    m_nTimeout = NorreRex.Helpers.Config.GetIntegerValue("RestTimeout", TIMEOUT);
                }

                return(m_nTimeout);
            }
        }

        protected AbstractRestAgent()
        {
        }

        /// <summary>
        /// The base URL is resolved immediately, so discovery runs once when the agent is
        /// constructed.
        /// </summary>
        protected AbstractRestAgent(ValidationInfo _validationInfo)
        {
            m_validationInfo = _validationInfo;
            GetBaseURL();
        }

        /// <summary>
        /// BaseURL is reset to null first, so a failed discovery leaves it null and Login then
        /// reports InvalidNetworkSetting.
        /// </summary>
        protected virtual void GetBaseURL()
        {
            BaseURL = null;

            var agent = new DiscoveryDataAgent();
            var environment = Config.GetSettingValue("Environment", "Prod");
            var url = agent.GetClientURL(m_validationInfo.Credentials.ClientName, environment);

            if(!string.IsNullOrEmpty(url)) {
                var uri = new Uri(url);
                BaseURL = uri.Scheme + "://" + uri.Host.Trim() + "/rest/";
            }
        }

        /// <summary>
        /// Resolves the base URL again if it is missing, then PUTs the serialized RestLogin and
        /// reads the LoginResult code from the response body.
        /// </summary>
        public virtual LoginResult Login()
        {
            var retVal = LoginResult.FailedDueToException;

            if(string.IsNullOrEmpty(BaseURL)) {
                GetBaseURL();
            }

            if(BaseURL != null) {
                var loginSuffix = "login";

                // Credentials of type CognitoValidationCredentials are posted to the loginsso
                // endpoint instead of login.
                if(m_validationInfo.Credentials is CognitoValidationCredentials) {
                    loginSuffix = "loginsso";
                }

                var urlSuffix = BaseURL + loginSuffix;

                var login = new RestLogin
                            {
                                ClientName = m_validationInfo.Credentials.ClientName,
                                UserName = m_validationInfo.Credentials.DisplayName,
                                Password = m_validationInfo.Credentials.DatabaseUnlockKey,
                                LoginProvider = m_validationInfo.Credentials.LoginProvider,
                                DeviceID = m_validationInfo.DeviceID,
                                VersionNumber = m_validationInfo.VersionNumber,
                                AppGuid = m_validationInfo.AppGuid,
                                DeviceDescription = m_validationInfo.DeviceDescription,
                                OSVersion = m_validationInfo.OSVersion,
                                DataLayerType = DataLayerTypes.EncryptedREST
                            };

                // The request body is the byte form of the login's queued object, and its length
                // becomes the ContentLength set below.
                var serializeThis = login.GetQueuedObject().SerializeToBytes(true);

                var request = (HttpWebRequest)WebRequest.Create(urlSuffix);
                AddProxy(request);
                request.ContentType = GetContentType();
                request.Method = "PUT";
                request.ContentLength = serializeThis.Length;
                // Login uses its own LoginTimeout setting instead of the cached Timeout value used
                // by other requests.
                request.Timeout = Config.GetIntegerValue("LoginTimeout", TIMEOUT);

                using(var stream = request.GetRequestStream()) {
                    using(var bw = new BinaryWriter(stream)) {
                        bw.Write(serializeThis);
                    }
                }

                // AllKeys.Contains compares names case-sensitively, so each header is looked for
                // under both its mixed-case and lower-case spelling.
                using(var response = (HttpWebResponse)request.GetResponse()) {
                    // get the session token
                    if(response.Headers.AllKeys.Contains("SessionToken")) {
                        var custom = response.Headers["SessionToken"];
                        // A value that is not a valid GUID leaves any previous session token in
                        // place.
                        if(custom.IsValidGuidString()) {
                            SessionToken = new Guid(custom);
                        }
                    }
                    else if(response.Headers.AllKeys.Contains("sessiontoken")) {
                        var custom = response.Headers["sessiontoken"];
                        if(custom.IsValidGuidString()) {
                            SessionToken = new Guid(custom);
                        }
                    }

                    if(response.Headers.AllKeys.Contains("SessionDeviceID")) {
                        SessionDeviceID = response.Headers["SessionDeviceID"];
                    }
                    else if(response.Headers.AllKeys.Contains("sessiondeviceid")) {
                        SessionDeviceID = response.Headers["sessiondeviceid"];
                    }

                    // check status

                    using(var responseStream = response.GetResponseStream()) {
                        if(responseStream != null) {
                            using(var sr = new StreamReader(responseStream, Encoding.ASCII)) {
                                // The ASCII body is expected to be the integer value of a
                                // LoginResult; for example, a body equal to the integer of
                                // LoginResult.Success clears SessionLost.
                                retVal = (LoginResult) int.Parse(sr.ReadToEnd());

                                if(retVal == LoginResult.Success) {
                                    SessionLost = false;
                                }
                            }
                        }
                        else {
                            // With no response body there is no result code to parse, so the login
                            // is reported as a network setting problem.
                            retVal = LoginResult.InvalidNetworkSetting;
                        }
                    }

                    response.Close();
                }
            }
            else {
                // Reached when discovery produced no base URL even after retrying GetBaseURL.
                retVal = LoginResult.InvalidNetworkSetting;
            }

            return (retVal);
        }

        private bool RevaldiateCognitoCredentials(CognitoValidationCredentials _creds)
        {
            try {
                var cognitoCredentials = new CognitoAWSCredentials(Config.GetSettingValue("AWSIdentityPoolId"), RegionEndpoint.USEast1);
                cognitoCredentials.AddLogin(_creds.LoginProviderPrefix, _creds.LoginProviderToken);
                _creds.IdentityId = cognitoCredentials.GetIdentityId();
                cognitoCredentials.GetCredentials();
                return true;
            }
            catch(Exception e) {
                TraceFileHelper.Warning(e.Message);
            }

            return false;
        }

        private void AddProxy(HttpWebRequest _request)
        {
        }

        /// <summary>
        /// Always sends the session headers, even before any login, and does not route failures
        /// through CheckForLostSession.
        /// </summary>
        protected string Get(string _urlSuffix)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseURL + _urlSuffix);
            AddProxy(request);
            request.ContentType = GetContentType();
            request.Method = "GET";
            request.Headers.Add("SessionToken", SessionToken.ToString());
            request.Headers.Add("SessionDeviceID", SessionDeviceID);
            request.Timeout = Timeout;
            return ReadResponse(request);
        }

        /// <summary>
        /// Returns the UTF-8 body as a string, or null when the response has no stream.
        /// </summary>
        private string ReadResponse(HttpWebRequest request)
        {
            using(var response = (HttpWebResponse)request.GetResponse()) {
                using(var responseStream = response.GetResponseStream()) {
                    if(responseStream != null) {
                        using(var sr = new StreamReader(responseStream, Encoding.UTF8)) {
                            return (sr.ReadToEnd());
                        }
                    }
                }

                response.Close();
            }

            return (null);
        }

        protected byte[] GetBytes(string _urlSuffix)
        {
            return GetBytes(_urlSuffix, -1);
        }

        protected byte[] GetBytes(string _urlSuffix, int _customTimeout)
        {
            return GetBytes(_urlSuffix, _customTimeout, new object[] { });
        }

        protected byte[] GetBytes(string _urlSuffix, params object[] _additional)
        {
            return GetBytes(_urlSuffix, -1, _additional);
        }

        /// <summary>
        /// All GetBytes overloads end here; -1 as the timeout means the cached Timeout value, and
        /// each extra object becomes one URL path segment.
        /// </summary>
        protected byte[] GetBytes(string _urlSuffix, int _customTimeout, params object[] _additional)
        {
            try {
                using(var response = GetResponse(_urlSuffix, null, _customTimeout, _additional)) {
                    using(var responseStream = response.GetResponseStream()) {
                        var retVal = responseStream.ReadToEnd();
                        response.Close();
                        return (retVal);
                    }
                }
            }
            catch(WebException ex) {
                CheckForLostSession(ex);
                throw;
            }
        }

        public HttpWebResponse GetResponse(string _urlSuffix, params object[] _additional)
        {
            return GetResponse(_urlSuffix, null, _additional);
        }

        public HttpWebResponse GetResponse(string _urlSuffix, Dictionary<string, string> _additionalHeaders, params object[] _additional)
        {
            return GetResponse(_urlSuffix, _additionalHeaders, -1, _additional);
        }

        /// <summary>
        /// The returned response is open and owned by the caller, who must dispose it.
        /// </summary>
        public HttpWebResponse GetResponse(string _urlSuffix, Dictionary<string, string> _additionalHeaders, int _customTimeout, params object[] _additional)
        {
            var request = GetHttpRequest(_urlSuffix, _additionalHeaders, _customTimeout, _additional);

            try {
                return ((HttpWebResponse)request.GetResponse());
            }
            catch(WebException ex) {
                CheckForLostSession(ex);
                throw;
            }
        }

        /// <summary>
        /// Builds a GET request without sending it; callers can use it to issue the request
        /// themselves.
        /// </summary>
        public HttpWebRequest GetHttpRequest(string _urlSuffix, Dictionary<string, string> _additionalHeaders, int _customTimeout, params object[] _additional)
        {
            var uri = GenerateUri(_urlSuffix, _additional);

            var request = (HttpWebRequest)WebRequest.Create(uri);
            AddProxy(request);
            request.ContentType = GetContentType();
            request.Method = "GET";
            // A negative timeout, such as the -1 passed by the shorter overloads, falls back to
            // Timeout; for example, 120000 is used as given.
            if(_customTimeout < 0) {
                request.Timeout = Timeout;
            }
            else {
                request.Timeout = _customTimeout;
            }

            // Session headers are added only once a token exists, so this path can be used before
            // Login.
            if(!GuidHelper.IsNullOrEmpty(SessionToken)) {
                request.Headers.Add("SessionToken", SessionToken.ToString());
                request.Headers.Add("SessionDeviceID", SessionDeviceID);
            }

            if(_additionalHeaders != null) {
                foreach(var kvp in _additionalHeaders) {
                    request.Headers.Add(kvp.Key, kvp.Value);
                }
            }

            return (request);
        }

        /// <summary>
        /// Only an HTTP 401 response triggers the re-login; any other status or a missing response
        /// leaves the session state unchanged, and the result is false on every path.
        /// </summary>
        public bool CheckForLostSession(WebException _ex)
        {
            if(_ex.Response is HttpWebResponse && ((HttpWebResponse)_ex.Response).StatusCode == HttpStatusCode.Unauthorized) {
                // try to login again
                if(Login() != LoginResult.Success) {
                    SessionLost = true;
                }
            }

            return (false);
        }

        /// <summary>
        /// Joins BaseURL, the suffix and each non-null extra value as a slash-separated segment:
        /// with suffix status and one GUID the result is BaseURL plus status/ and the GUID.
        /// </summary>
        private Uri GenerateUri(string _urlSuffix, object[] _additional)
        {
            var sb = new StringBuilder();
            sb.Append(BaseURL);
            sb.Append(_urlSuffix);
            foreach(var obj in _additional)
            {
                if (obj != null)
                    sb.AppendFormat("/{0}", obj);
            }
            Uri uri;
            // The result is null when the combined text is not a valid absolute URI.
            Uri.TryCreate(sb.ToString(), UriKind.Absolute, out uri);
            return uri;
        }

        /// <summary>
        /// Asks the server how many bytes it already holds for this GUID and passes that number as
        /// the file position to the streaming Put.
        /// </summary>
        public string UploadFile(string _fileType, Guid _uniqueFileGuid, Dictionary<string, string> _additionalHeaders, Stream _inputStream)
        {
            // For example, a reported size of 4096 is logged as a resume and passed on as position
            // 4096; zero means a fresh upload.
            var serverPos = GetUploadStatus(_additionalHeaders, _uniqueFileGuid);
            if(serverPos != 0) {
                TraceFileHelper.Info("Resuming {0} with UniqueGuid {1} at position {2}", _fileType, _uniqueFileGuid, serverPos);
            }

            return (Put("upload", _inputStream, serverPos, _additionalHeaders, _fileType, _uniqueFileGuid));
        }

        /// <summary>
        /// Starts at position 0 without checking status and sends count as the X-ME-FileSize
        /// header.
        /// </summary>
        public string UploadFile(string _fileType, Guid _uniqueFileGuid, Dictionary<string, string> _additionalHeaders, Stream _inputStream, long count)
        {
            return (Put("upload", _inputStream, 0, count, _additionalHeaders, _fileType, _uniqueFileGuid));
        }

        /// <summary>
        /// Sends a GET to status/ followed by the GUID and reads the byte count from the
        /// X-ME-SizeOnServer header; int.Parse throws if that header is missing or not numeric.
        /// </summary>
        public int GetUploadStatus(Dictionary<string, string> _additionalHeaders, Guid _uniqueFileGuid)
        {
            int retVal;

            using(var response = GetResponse("status", _additionalHeaders, _uniqueFileGuid)) {
                retVal = int.Parse(response.Headers["X-ME-SizeOnServer"]);
            }

            return (retVal);
        }

        /// <summary>
        /// Sends the bytes in a chunked POST and returns the open response for the caller to
        /// dispose.
        /// </summary>
        protected HttpWebResponse Post(string _urlSuffix, byte[] _content, Dictionary<string, string> _headers, params string[] _additional)
        {
            var request = CreatePostRequest(_urlSuffix, _additional);

            AddProxy(request);

            if(_headers != null) {
                foreach(var kvp in _headers) {
                    request.Headers.Add(kvp.Key, kvp.Value);
                }
            }

            try {
                // The whole array is written in one call, so its length must match ContentLength.
                request.ContentLength = _content.Length;

                using(Stream stream = request.GetRequestStream()) {
                    stream.Write(_content, 0, _content.Length);
                }

                return ((HttpWebResponse)request.GetResponse());
            }
            catch(WebException ex) {
                CheckForLostSession(ex);
                throw;
            }
        }

        /// <summary>
        /// Like the byte POST above, but uses PUT and returns the body as a string instead of the
        /// response.
        /// </summary>
        protected string Put(string _urlSuffix, byte[] _content, Dictionary<string, string> _headers, params string[] _additional)
        {
            var request = CreatePutRequest(_urlSuffix, _additional);

            AddProxy(request);

            if(_headers != null) {
                foreach(var kvp in _headers) {
                    request.Headers.Add(kvp.Key, kvp.Value);
                }
            }

            try {
                request.ContentLength = _content.Length;

                using(Stream stream = request.GetRequestStream()) {
                    stream.Write(_content, 0, _content.Length);
                }

                return (ReadResponse(request));
            }
            catch(WebException ex) {
                CheckForLostSession(ex);
                throw;
            }
        }

        /// <summary>
        /// The text is encoded as ASCII, so characters outside ASCII are not sent as written.
        /// </summary>
        protected string Put(string _urlSuffix, string _data)
        {
            var encoding = new ASCIIEncoding();
            var content = encoding.GetBytes(_data);

            return (Put(_urlSuffix, content));
        }

        /// <summary>
        /// A buffered, non-chunked PUT with ContentLength set; failures do not go through
        /// CheckForLostSession.
        /// </summary>
        protected string Put(string _urlSuffix, byte[] _data)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseURL + _urlSuffix);
            AddProxy(request);
            request.ContentType = GetContentType();
            request.Method = "PUT";
            request.Headers.Add("SessionToken", SessionToken.ToString());
            request.Headers.Add("SessionDeviceID", SessionDeviceID);
            request.Timeout = Timeout;

            request.ContentLength = _data.Length;

            using(Stream stream = request.GetRequestStream()) {
                stream.Write(_data, 0, _data.Length);
            }

            return (ReadResponse(request));
        }

        /// <summary>
        /// Sends the whole stream from position 0 with its Length as X-ME-FileSize; the strings in
        /// _headers are passed as extra URL segments, not as headers.
        /// </summary>
        protected string Put(string _urlSuffix, Stream _stream, string[] _headers)
        {
            return (Put(_urlSuffix, _stream, 0, _stream.Length, null, _headers));
        }

        /// <summary>
        /// Runs the upload asynchronously but blocks the calling thread until one of the callbacks
        /// sets the reset event.
        /// </summary>
        protected string Put(string _urlSuffix, Stream _stream, long _filePos, Dictionary<string, string> _headers, params object[] _additional)
        {
            var request = CreatePutRequest(_urlSuffix, _additional);

            AddProxy(request);

            if(_headers != null) {
                foreach(var kvp in _headers) {
                    request.Headers.Add(kvp.Key, kvp.Value);
                }
            }

            try {
                var state = new RequestState
                            {
                                request = request,
                                UploadDataStream = _stream,
                                FilePosistion = _filePos
                            };

                // The callbacks receive everything through this shared state object, which carries
                // the request, source stream, start position, result and any exception.
                request.BeginGetRequestStream(GetRequestStreamCallback, state);

                state.ResetEvent.WaitOne();

                // Failures caught on callback threads are rethrown here on the caller's thread, so
                // a WebException still reaches the lost-session check.
                if(state.Exception != null) {
                    throw state.Exception;
                }
                return (state.Retval.ToString());
            }
            catch(WebException ex) {
                CheckForLostSession(ex);
                throw;
            }
        }

        /// <summary>
        /// First stage of the upload: it obtains the request stream, copies the data into it, then
        /// starts the second stage, GetResponseCallback.
        /// </summary>
        private void GetRequestStreamCallback(IAsyncResult _asynchronousResult)
        {
            var state = (RequestState)_asynchronousResult.AsyncState;
            Stream stream = null;

            try {
                var request = state.request;
                stream = request.EndGetRequestStream(_asynchronousResult);
                // The stored start position is handed to the CopyTo extension together with the
                // destination stream, and this is how a resumed upload picks up its offset.
                state.UploadDataStream.CopyTo(stream, state.FilePosistion);
                TraceFileHelper.Info("GetRequestStreamCallback, Finished sending bytes to server");
                // On success the event is not set here; GetResponseCallback sets it once the
                // response is read.
                request.BeginGetResponse(GetResponseCallback, state);
            }
            catch(Exception ex) {
                TraceFileHelper.Exception("GetRequestStreamCallback failed, {0}", ex.Message);

                // On failure the waiting caller is released right away, because the response stage
                // will never run.
                state.response = null;
                state.Exception = ex;
                state.ResetEvent.Set();
            }
            finally {
                // Close and Dispose are tried separately so that a failure in one is logged and
                // does not stop the other.
                if(stream != null) {
                    try {
                        stream.Close();
                    }
                    catch(Exception _emex) {
                        TraceFileHelper.Exception("Unable to Close put stream in AbstractRestAgent.");
                        TraceFileHelper.Exception(_emex);
                    }
                    try {
                        stream.Dispose();
                    }
                    catch(Exception _emex) {
                        TraceFileHelper.Exception("Unable to Dispose put stream in AbstractRestAgent.");
                        TraceFileHelper.Exception(_emex);
                    }
                }
            }
        }

        /// <summary>
        /// Second stage: reads the UTF-8 body into Retval, and the finally block always releases
        /// the waiting caller, whether or not an error occurs.
        /// </summary>
        private void GetResponseCallback(IAsyncResult _asynchronousResult)
        {
            var state = (RequestState)_asynchronousResult.AsyncState;

            try {
                // Retval is cleared first so that a failure or a missing stream cannot leave an
                // older value behind.
                state.Retval = null;

                using(var response = (HttpWebResponse)state.request.EndGetResponse(_asynchronousResult)) {
                    using(var stream = response.GetResponseStream()) {
                        if(stream != null) {
                            using(var sr = new StreamReader(stream, Encoding.UTF8)) {
                                state.Retval = sr.ReadToEnd();
                            }
                        }
                    }

                    response.Close();
                }
            }
            catch(Exception ex) {
                TraceFileHelper.Exception("GetRequestStreamCallback failed, {0}", ex.Message);

                state.Exception = ex;
            }
            finally {
                state.ResetEvent.Set();
            }
        }

        /// <summary>
        /// Shared builder for the chunked PUT and POST helpers; it always adds the session headers
        /// and the cached Timeout.
        /// </summary>
        private HttpWebRequest CreateRequest(string _urlSuffix, string _method, object[] _additional)
        {
            var uri = GenerateUri(_urlSuffix, _additional);

            var request = (HttpWebRequest)WebRequest.Create(uri);

            AddProxy(request);

            request.ContentType = GetContentType();
            request.Method = _method;
            request.Headers.Add("SessionToken", SessionToken.ToString());
            request.Headers.Add("SessionDeviceID", SessionDeviceID);
            request.Timeout = Timeout;
            // Chunked sending with write buffering disabled streams the body to the server as it
            // is written, instead of holding it all in memory first.
            request.SendChunked = true;
            request.AllowWriteStreamBuffering = false;

            return (request);
        }

        private HttpWebRequest CreatePutRequest(string _urlSuffix, object[] _additional)
        {
            return (CreateRequest(_urlSuffix, "PUT", _additional));
        }

        private HttpWebRequest CreatePostRequest(string _urlSuffix, object[] _additional)
        {
            return (CreateRequest(_urlSuffix, "POST", _additional));
        }

        /// <summary>
        /// The file size is added as X-ME-FileSize before delegating; Dictionary.Add throws if the
        /// caller's headers already contain that key.
        /// </summary>
        protected string Put(string _urlSuffix, Stream _stream, long _filePos, long _fileLength, Dictionary<string, string> _headers, params object[] _additional)
        {
            if(_headers == null) {
                _headers = new Dictionary<string, string>();
            }

            // The caller's dictionary is changed in place, so reusing it for a second call fails
            // on the duplicate key.
            _headers.Add("X-ME-FileSize", _fileLength.ToString());

            return (Put(_urlSuffix, _stream, _filePos, _headers, _additional));
        }

        /// <summary>
        /// ASCIIEncoding.UTF8 resolves to the UTF-8 encoding, so unlike the string Put this keeps
        /// non-ASCII text.
        /// </summary>
        protected string Post(string _urlSuffix, string _data)
        {
            // Returns null only when the response has no body stream.
            var content = ASCIIEncoding.UTF8.GetBytes(_data);

            try {
                using(HttpWebResponse response = PostBytesResponse(_urlSuffix, content)) {
                    using(var stream = response.GetResponseStream()) {
                        if(stream != null) {
                            using(var sr = new StreamReader(stream, Encoding.UTF8)) {
                                return (sr.ReadToEnd());
                            }
                        }
                    }
                }
            }
            catch(WebException ex) {
                CheckForLostSession(ex);
                throw;
            }

            return (null);
        }

        /// <summary>
        /// Buffered POST with ContentLength set; the caller owns and disposes the returned
        /// response.
        /// </summary>
        private HttpWebResponse PostBytesResponse(string _urlSuffix, byte[] _data)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseURL + _urlSuffix);
            AddProxy(request);
            request.ContentType = GetContentType();
            request.Method = "POST";
            request.Headers.Add("SessionToken", SessionToken.ToString());
            request.Headers.Add("SessionDeviceID", SessionDeviceID);
            request.ContentLength = _data.Length;
            request.Timeout = Timeout;

            using(Stream stream = request.GetRequestStream()) {
                stream.Write(_data, 0, _data.Length);
            }

            return ((HttpWebResponse)request.GetResponse());
        }

        /// <summary>
        /// Returns the UTF-8 body, or null when the response has no stream; a 401 goes through the
        /// lost-session check before the exception is rethrown.
        /// </summary>
        protected string Delete(string _urlSuffix)
        {
            var request = (HttpWebRequest)WebRequest.Create(BaseURL + _urlSuffix);
            AddProxy(request);
            request.ContentType = GetContentType();
            request.Method = "DELETE";
            request.Headers.Add("SessionToken", SessionToken.ToString());
            request.Headers.Add("SessionDeviceID", SessionDeviceID);
            request.Timeout = Timeout;

            try {
                using(var response = (HttpWebResponse)request.GetResponse()) {
                    using(var stream = response.GetResponseStream()) {
                        if(stream != null) {
                            using(var sr = new StreamReader(stream, Encoding.UTF8)) {
                                return (sr.ReadToEnd());
                            }
                        }
                        response.Close();
                    }
                }
            }
            catch(WebException ex) {
                CheckForLostSession(ex);
                throw;
            }

            return (null);
        }

        /// <summary>
        /// Every request builder uses this value, so an override changes the content type of all
        /// requests, including login.
        /// </summary>
        protected virtual string GetContentType()
        {
            return (CONTENT_TYPE);
        }
    }
}
