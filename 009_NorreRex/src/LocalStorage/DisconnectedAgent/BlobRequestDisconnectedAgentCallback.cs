/*
 * Handles the outcome of a queued GetBlob request and settles its state. OnGetBlobReturn passes an
 * HTTP response to subscribers of the static GetBlob event, then ends the request through
 * closeRequest or failRequest. Those two set DispatchState and raise the static CloseRequest or
 * FailRequest events. OnGetBlobException marks the request failed, lets RequestException
 * subscribers choose the OnExceptionAction to return, and traces non-web exceptions. Because the
 * events are static, subscribers hear from every instance.
 */
using System;
using NorreRex.Helpers;
using NorreRex.DisconnectedAgent;
using NorreRex.DisconnectedAgent.EventArguments;
using System.Net;
using NorreRex.Enums;
using NorreRex.Communication.DisconnectedAgent.EventArguments;


namespace NorreRex.LocalStorage.DisconnectedAgent
{
    public class BlobRequestDisconnectedAgentCallback
    {
        public delegate void CloseRequestHandler(object _sender, RequestEventArgs e);
        public static event CloseRequestHandler CloseRequest;
        /// <summary>
        /// DispatchState is set before the event is raised, so listeners already see Complete. A
        /// listener's exception is traced and swallowed, so it never reaches the dispatcher.
        /// </summary>
        public void closeRequest(Request _request)
        {
            try
            {
                _request.DispatchState = "Complete";
                if (CloseRequest != null) { CloseRequest(this, new RequestEventArgs(_request)); }
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }
        }

        public delegate void FailRequestHandler(object _sender, RequestEventArgs e);
        public static event FailRequestHandler FailRequest;

        /// <summary>
        /// Same pattern as closeRequest: listeners see Failed, and their exceptions are traced, not
        /// rethrown.
        /// </summary>
        public void failRequest(Request _request)
        {
            try
            {
                _request.DispatchState = "Failed";
                if (FailRequest != null) { FailRequest(this, new RequestEventArgs(_request)); }
            }
            catch (Exception _e)
            {
                TraceFileHelper.Exception(_e);
            }
        }

        /// <summary>
        /// Handler event that allows listeners to retrieve a disconnected agent response blob.
        /// </summary>
        public static event EventHandler<GetBlobEventArgs> GetBlob;

        /// <include file='Document.xml' path='Documentation/Member[@name="M:ZalveLor.ImageStore.DisconnectedAgent.BlobRequestDisconnectedAgentCallback.OnGetBlobReturn(ZalveLor.Communication.DisconnectedAgent.Request,System.Object[],System.Net.HttpWebResponse)"]/OnGetBlobReturn/*'/>
        public void OnGetBlobReturn(Request _request, object[] _parameters, System.Net.HttpWebResponse _result)
        {
            if (GetBlob != null)
            {
                // With subscribers present, a null response counts as a failure.
                if (_result != null)
                {
                    TraceFileHelper.Verbose(String.Format("Executing Callback for OnGetBlobReturn - ({0})", _request.Guid));
                    Guid targetStoreGuid = System.Guid.Empty;
                    try
                    {
                        // The header is only used if it holds a bare GUID string. Any other
                        // content, or an error while reading it, leaves targetStoreGuid as
                        // Guid.Empty.
                        string headerTargetStoreGuid = System.Convert.ToString(_result.Headers["Content-Disposition"]);
                        if (GuidHelper.IsValidGuidString(headerTargetStoreGuid))
                        {
                            targetStoreGuid = new System.Guid(headerTargetStoreGuid);
                        }
                    }
                    catch (Exception) { }

                    // Parameters are cast by position in the order GetBlob enqueues them: blob
                    // GUID, object GUID, file type, auto-download flag. Any other order or type
                    // makes a cast throw here.
                    GetBlobEventArgs args = new GetBlobEventArgs(_request, (System.Guid)_parameters[0], targetStoreGuid, (System.Guid)_parameters[1], (ImageStoreFileType)_parameters[2], (bool)_parameters[3]);
                    GetBlob(this, args);

                    // Subscribers report failure by setting DisconnectedGetBlobFailure on the
                    // shared args, and that flag decides the final state.
                    if (args.DisconnectedGetBlobFailure)
                    { this.failRequest(_request); }
                    else
                    { this.closeRequest(_request); }
                }
                else { this.failRequest(_request); }
            }
            else { this.closeRequest(_request); } // if there are no event subscribers, consider the request completed
        }

        public static event EventHandler<RequestExceptionEventArgs> RequestException;

        public OnExceptionAction OnGetBlobException(Request _request, Exception _ex)
        {
            OnExceptionAction onExceptionAction = OnExceptionAction.Default;
            // The request is failed before listeners run. The Default action is returned unless a
            // RequestException subscriber changes it on the args.
            this.failRequest(_request);

            if (RequestException != null)
            {
                RequestExceptionEventArgs args = new RequestExceptionEventArgs(_request, _ex, onExceptionAction);
                RequestException(this, args);
                onExceptionAction = args.OnExceptionAction;
            }

            // WebExceptions are left untraced; every other exception type is written to the trace
            // file.
            if (!(_ex is System.Net.WebException))
            { TraceFileHelper.Exception(_ex); }

            return onExceptionAction;
        }
    }
}
