/*
 * Turns server replies for queued requests into request state changes and static notifications.
 * Each request kind has a pair of callbacks. The Return method raises that kind's static event
 * with a PersistEventArgs and then calls closeRequest, which marks the request Complete and raises
 * CloseRequest. The Exception method raises the shared RequestException event and returns the
 * OnExceptionAction the subscribers leave in the args, or Default when none listen. The blob and
 * archive returns also delete the local file named in the request's call parameters before
 * closing, and because every event is static, subscribers hear callbacks from all instances.
 */
using System;
using System.IO;
using NorreRex.Communication.DisconnectedAgent;
using NorreRex.Communication.DisconnectedAgent.EventArguments;
using NorreRex.DisconnectedAgent.EventArguments;
using NorreRex.Helpers;

namespace NorreRex.DisconnectedAgent
{
    /// <summary>
    /// Declares no instance fields; all instances share the static events, so creating several
    /// callbacks does not split subscribers, and a subscriber stays attached until it removes
    /// itself.
    /// </summary>
    public class BiomeDisconnectedAgentCallback
    {
        #region Close Request Event
        /// <summary>
        /// Signature for CloseRequest subscribers; sender is the callback instance whose
        /// closeRequest ran.
        /// </summary>
        public delegate void CloseRequestHandler(object sender, RequestEventArgs e);
        /// <summary>
        /// Raised after a request has been marked Complete, whichever Return method completed it.
        /// </summary>
        public static event CloseRequestHandler CloseRequest;
        #endregion

        #region Fail Request Event
        /// <summary>
        /// Signature for FailRequest subscribers, with the same sender and args shape as
        /// CloseRequest.
        /// </summary>
        public delegate void FailRequestHandler(object sender, RequestEventArgs e);
        /// <summary>
        /// Raised by failRequest once the request's DispatchState has been set to Failed.
        /// </summary>
        public static event FailRequestHandler FailRequest;
        #endregion

        /// <summary>
        /// Sets Complete before notifying, so CloseRequest handlers already see the final state.
        /// The try block covers both the assignment and the handlers. A null request or a throwing
        /// handler is logged through TraceFileHelper and not rethrown, so the calling Return method
        /// still finishes normally. If one of several attached handlers throws, the handlers after
        /// it are not called.
        /// </summary>
        public void closeRequest(Request request)
        {
            try
            {
                request.DispatchState = "Complete";

                // The null check is needed because invoking an event with no subscribers would
                // throw; with none attached, no args object is built.
                if (CloseRequest != null)
                    CloseRequest.Invoke(this, new RequestEventArgs(request));
            }
            catch (System.Exception exception)
            {
                // A logged failure here can leave the request without the Complete state, and the
                // trace file is then the only record of it.
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Mirrors closeRequest for the failure path: it sets Failed, then raises FailRequest,
        /// logging instead of rethrowing any exception from the assignment or the handlers.
        /// </summary>
        public void failRequest(Request request)
        {
            try
            {
                request.DispatchState = "Failed";

                if (FailRequest != null)
                    FailRequest.Invoke(this, new RequestEventArgs(request));
            }
            catch (Exception exception)
            {
                TraceFileHelper.Exception(exception);
            }
        }

        /// <summary>
        /// Shared by every Exception method below, so handlers can tell which kind of call failed
        /// only from the Request in the args. A handler chooses the recovery by setting
        /// OnExceptionAction on the args it receives.
        /// </summary>
        public static event EventHandler<RequestExceptionEventArgs> RequestException;

        #region PersistBlob Event
        /// <summary>
        /// Raised only on a successful send, after the local blob file has been deleted and before
        /// the request is closed.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistBlob;
        /// <summary>
        /// Unlike most Return methods, this one receives a result flag and acts on it. On true it
        /// deletes the local copy, notifies and closes. On false it throws, so the request is
        /// neither closed nor its file deleted, and the exception goes back to whoever invoked this
        /// callback.
        /// </summary>
        public void OnPersistBlobReturn(Request request, object[] parameters, bool result)
        {
            // After a successful send the persisted file is removed
            if (result)
            {
                // The file name must be the tenth call parameter, at index 9. CallParameters has
                // to be an object array of at least ten items or this line throws; an item that is
                // not a string yields null, and Path.Combine then throws ArgumentNullException.
                string file = ((object[])request.CallParameters)[9] as string;
                    // A relative name is placed under the blob persist folder: a folder "persist"
                    // and a name "a.dat" give "a.dat" inside "persist". A rooted name is returned
                    // unchanged by Path.Combine, so the delete then targets that absolute path.
                    file = Path.Combine(FileSystem.GetBlobPersistPath(), file);

                // Deletion comes before the event and before closeRequest, so an exception from a
                // PersistBlob handler leaves the file deleted but the request not closed.
                FileSystem.SafeDelete(file);

                if (PersistBlob != null)
                    PersistBlob.Invoke(this, new PersistEventArgs(request));

                // Closing last means CloseRequest subscribers run only after the file step and the
                // PersistBlob handlers have finished.
                closeRequest(request);
            }
            else
            {
                // A plain Exception with a fixed message; no inner exception or request detail is
                // attached for whoever catches it.
                throw new Exception("failed to send File to server");
            }
        }

        /// <summary>
        /// Starts from OnExceptionAction.Default and lets RequestException subscribers overwrite
        /// it. All subscribers receive the same args object in the order they attached. With two
        /// handlers, the second sees the first one's choice, and its own setting is the value
        /// returned.
        /// </summary>
        public OnExceptionAction OnPersistBlobException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                // Reading the value back after Invoke is how a handler's decision reaches the
                // caller; if a handler throws, this line is skipped and the exception leaves this
                // method.
                retVal = e.OnExceptionAction;
            }
            // With no subscribers this is still Default.
            return retVal;
        }
        #endregion

        #region PersistSystemUserPosition Event
        /// <summary>
        /// Its handlers run while the request still holds its earlier DispatchState, because
        /// closing happens afterwards.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistSystemUserPosition;

        /// <summary>
        /// Follows the common shape: raise the kind's event, then close. The event is raised
        /// outside any try block, so a throwing handler stops the method before closeRequest and
        /// the request keeps its previous DispatchState.
        /// </summary>
        public void OnPersistSystemUserPositionReturn(Request request, object[] parameters)
        {
            if (PersistSystemUserPosition != null)
                PersistSystemUserPosition.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// Uses the same decision logic as OnPersistBlobException: Default unless a
        /// RequestException handler sets another action.
        /// </summary>
        public OnExceptionAction OnPersistSystemUserPositionException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }

        #endregion

        #region PersistTimeEntryRecord Event
        /// <summary>
        /// Raised for a confirmed time entry save, before the request is closed.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistTimeEntryRecord;

        /// <summary>
        /// Does no file cleanup; the only side effects are the event and closeRequest.
        /// </summary>
        public void OnPersistTimeEntryRecordReturn(Request request, object[] parameters)
        {
            if (PersistTimeEntryRecord != null)
                PersistTimeEntryRecord.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// A handler exception is not caught here and reaches the caller instead of an action
        /// value.
        /// </summary>
        public OnExceptionAction OnPersistTimeEntryRecordException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistRemoteLogEntries Event
        /// <summary>
        /// The event name is plural while the Return and Exception methods below use the singular.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistRemoteLogEntries;

        /// <summary>
        /// Raises PersistRemoteLogEntries, then closes the request.
        /// </summary>
        public void OnPersistRemoteLogEntryReturn(Request request, object[] parameters)
        {
            if (PersistRemoteLogEntries != null)
                PersistRemoteLogEntries.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// Returns Default when no RequestException subscriber is attached.
        /// </summary>
        public OnExceptionAction OnPersistRemoteLogEntryException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistInspection Event
        /// <summary>
        /// The args hold the request, not any reply data; parameters are not forwarded to handlers.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistInspection;

        /// <summary>
        /// Event first, close second; reversing the order would let CloseRequest handlers run
        /// before the inspection subscribers.
        /// </summary>
        public void OnPersistInspectionReturn(Request request, object[] parameters)
        {
            if (PersistInspection != null)
                PersistInspection.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// Each call builds a fresh args object, so an action chosen for one failure does not carry
        /// over to the next.
        /// </summary>
        public OnExceptionAction OnPersistInspectionException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistArchive Event
        /// <summary>
        /// Receives a status flag but, unlike the blob return, does not read it: the archive file
        /// is deleted and the request closed on every call. No archive-specific event exists, so
        /// CloseRequest is the only notification.
        /// </summary>
        public void OnPersistArchiveReturn(Request request, object[] parameters, bool status)
        {
            // The archive file name is the second call parameter, at index 1, with the same
            // object-array and string requirements as the blob case.
            string file = ((object[])request.CallParameters)[1] as string;

                // Joined with the archive folder rather than the blob persist folder.
                file = Path.Combine(FileSystem.GetArchivePath(), file);

            // Deleted before closeRequest, so a failure inside SafeDelete that throws would
            // prevent the request from being closed.
            FileSystem.SafeDelete(file);
            closeRequest(request);
        }

        /// <summary>
        /// Goes through the same RequestException event as every other kind, even though no
        /// archive-specific event exists.
        /// </summary>
        public OnExceptionAction OnPersistArchiveException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistFormTypeGroup Event
        /// <summary>
        /// Static, so subscribers attached through any instance are notified when any instance
        /// handles this reply.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistFormTypeGroup;

        /// <summary>
        /// Closes the request only after every PersistFormTypeGroup handler has returned.
        /// </summary>
        public void OnPersistFormTypeGroupReturn(Request request, object[] parameters)
        {
            if (PersistFormTypeGroup != null)
                PersistFormTypeGroup.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// The returned action tells the caller how to treat the failed form type group call.
        /// </summary>
        public OnExceptionAction OnPersistFormTypeGroupException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistFormType Event
        /// <summary>
        /// Raised for a confirmed form type save with a new PersistEventArgs per call.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistFormType;

        /// <summary>
        /// The same two-step pattern as the other type-definition returns.
        /// </summary>
        public void OnPersistFormTypeReturn(Request request, object[] parameters)
        {
            if (PersistFormType != null)
                PersistFormType.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistFormTypeException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistItemType Event
        /// <summary>
        /// Handlers see the request before its state becomes Complete.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistItemType;

        /// <summary>
        /// No file is touched; only the event and closeRequest.
        /// </summary>
        public void OnPersistItemTypeReturn(Request request, object[] parameters)
        {
            if (PersistItemType != null)
                PersistItemType.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistItemTypeException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistListType Event
        /// <summary>
        /// Raised for list type saves; list type groups have their own event below.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistListType;

        public void OnPersistListTypeReturn(Request request, object[] parameters)
        {
            if (PersistListType != null)
                PersistListType.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistListTypeException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistListTypeGroup Event
        /// <summary>
        /// Separate from PersistListType, so subscribers to one do not hear the other.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistListTypeGroup;

        public void OnPersistListTypeGroupReturn(Request request, object[] parameters)
        {
            if (PersistListTypeGroup != null)
                PersistListTypeGroup.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistListTypeGroupException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistParty Event
        /// <summary>
        /// Raised for party saves; party images and blob pointers use their own events further
        /// down.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistParty;

        /// <summary>
        /// Closes after notifying, as the other plain persists do.
        /// </summary>
        public void OnPersistPartyReturn(Request request, object[] parameters)
        {
            if (PersistParty != null)
                PersistParty.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistPartyException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistClient Event
        /// <summary>
        /// Raised with the request that saved a client record.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistClient;

        public void OnPersistClientReturn(Request request, object[] parameters)
        {
            if (PersistClient != null)
                PersistClient.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistClientException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistCustomLookupType Event
        /// <summary>
        /// Lookup types and lookup values are reported through two separate events.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistCustomLookupType;

        public void OnPersistCustomLookupTypeReturn(Request request, object[] parameters)
        {
            if (PersistCustomLookupType != null)
                PersistCustomLookupType.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistCustomLookupTypeException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistCustomLookupValue Event
        /// <summary>
        /// Raised for lookup value saves, before closeRequest runs.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistCustomLookupValue;

        public void OnPersistCustomLookupValueReturn(Request request, object[] parameters)
        {
            if (PersistCustomLookupValue != null)
                PersistCustomLookupValue.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistCustomLookupValueException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistPartyImage Event
        /// <summary>
        /// An image persist, yet unlike OnPersistBlobReturn, its Return method deletes no local
        /// file and gets no result flag.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistPartyImage;

        /// <summary>
        /// Success is assumed whenever this runs; there is no flag to check.
        /// </summary>
        public void OnPersistPartyImageReturn(Request request, object[] parameters)
        {
            if (PersistPartyImage != null)
                PersistPartyImage.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistPartyImageException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistItemBlobPointer Event
        /// <summary>
        /// One of four blob pointer events, for items, forms, item types and parties, each with its
        /// own subscribers.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistItemBlobPointer;

        /// <summary>
        /// Only the event and closeRequest run; no file named by the request is deleted here.
        /// </summary>
        public void OnPersistItemBlobPointerReturn(Request request, object[] parameters)
        {
            if (PersistItemBlobPointer != null)
                PersistItemBlobPointer.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistItemBlobPointerException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistFormBlobPointer Event
        /// <summary>
        /// Raised for form blob pointers, kept apart from item and party pointers.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistFormBlobPointer;

        public void OnPersistFormBlobPointerReturn(Request request, object[] parameters)
        {
            if (PersistFormBlobPointer != null)
                PersistFormBlobPointer.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistFormBlobPointerException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistItemTypeBlobPointer Event
        /// <summary>
        /// Raised for item type blob pointers before the request is closed.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistItemTypeBlobPointer;

        public void OnPersistItemTypeBlobPointerReturn(Request request, object[] parameters)
        {
            if (PersistItemTypeBlobPointer != null)
                PersistItemTypeBlobPointer.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistItemTypeBlobPointerException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistPartyBlobPointer Event
        /// <summary>
        /// Raised for party blob pointers before the request is closed.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistPartyBlobPointer;

        public void OnPersistPartyBlobPointerReturn(Request request, object[] parameters)
        {
            if (PersistPartyBlobPointer != null)
                PersistPartyBlobPointer.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistPartyBlobPointerException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistItemImage Event
        /// <summary>
        /// Raised for item images; item type images use the next event.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistItemImage;

        public void OnPersistItemImageReturn(Request request, object[] parameters)
        {
            if (PersistItemImage != null)
                PersistItemImage.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistItemImageException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistItemTypeImage Event
        /// <summary>
        /// Raised for item type images with a new args object per call.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistItemTypeImage;

        public void OnPersistItemTypeImageReturn(Request request, object[] parameters)
        {
            if (PersistItemTypeImage != null)
                PersistItemTypeImage.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistItemTypeImageException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistPerson Event
        /// <summary>
        /// Raised for person saves, before closeRequest runs.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistPerson;

        public void OnPersistPersonReturn(Request request, object[] parameters)
        {
            if (PersistPerson != null)
                PersistPerson.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistPersonException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistSystemUser Event
        /// <summary>
        /// Paired with OnCurrentPersistSystemUserReturn and OnPersistCurrentSystemUserException,
        /// whose names order the words differently from this event.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistSystemUser;

        /// <summary>
        /// Raises PersistSystemUser and closes the request, as the other plain persists do.
        /// </summary>
        public void OnCurrentPersistSystemUserReturn(Request request, object[] parameters)
        {
            if (PersistSystemUser != null)
                PersistSystemUser.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// Handles failures of the system user call through the shared RequestException event.
        /// </summary>
        public OnExceptionAction OnPersistCurrentSystemUserException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region PersistSystemRole Event
        /// <summary>
        /// Raised for system role saves.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistSystemRole;

        public void OnPersistSystemRoleReturn(Request request, object[] parameters)
        {
            if (PersistSystemRole != null)
                PersistSystemRole.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        public OnExceptionAction OnPersistSystemRoleException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;
            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }
            return retVal;
        }
        #endregion

        #region DeleteTimeEntryRecord Event
        /// <summary>
        /// A delete reply reuses PersistEventArgs and closes its request exactly as a persist does.
        /// </summary>
        public static event EventHandler<PersistEventArgs> DeleteTimeEntryRecord;

        /// <summary>
        /// Subscribers learn of a delete only through this event; CloseRequest does not say what
        /// kind of call finished.
        /// </summary>
        public void OnDeleteTimeEntryRecordReturn(Request request, object[] parameters)
        {
            if (DeleteTimeEntryRecord != null)
                DeleteTimeEntryRecord.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// Failures of the delete call go through the same RequestException path as the persists.
        /// </summary>
        public OnExceptionAction OnDeleteTimeEntryRecordException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;

            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }

            return retVal;
        }

        #endregion

        /// <summary>
        /// Raised for system user setting saves, with the same ordering of event before close.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistSystemUserSetting;
        public void OnPersistSystemUserSettingReturn(Request request, object[] parameters)
        {
            if (PersistSystemUserSetting != null)
                PersistSystemUserSetting.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// Returns Default unless a RequestException handler changes it.
        /// </summary>
        public OnExceptionAction OnPersistSystemUserSettingException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;

            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }

            return retVal;
        }

        #region PersistCellTowerSample Event
        /// <summary>
        /// Raised for a confirmed cell tower sample upload, before the request is closed.
        /// </summary>
        public static event EventHandler<PersistEventArgs> PersistCellTowerSample;

        /// <summary>
        /// A throwing PersistCellTowerSample handler skips closeRequest, as in the other plain
        /// Return methods.
        /// </summary>
        public void OnPersistCellTowerSampleReturn(Request request, object[] parameters)
        {
            if (PersistCellTowerSample != null)
                PersistCellTowerSample.Invoke(this, new PersistEventArgs(request));

            closeRequest(request);
        }

        /// <summary>
        /// The last of the Exception callbacks; like all of them, it lets handler exceptions
        /// propagate and otherwise returns the chosen action.
        /// </summary>
        public OnExceptionAction OnPersistCellTowerSampleException(Request request, Exception ex)
        {
            var retVal = OnExceptionAction.Default;

            if (RequestException != null)
            {
                var e = new RequestExceptionEventArgs(request, ex, retVal);
                RequestException.Invoke(this, e);
                retVal = e.OnExceptionAction;
            }

            return retVal;
        }
        #endregion
    }
}
