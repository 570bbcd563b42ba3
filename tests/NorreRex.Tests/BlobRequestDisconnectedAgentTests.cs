/*
 * Queues a blob download through the disconnected agent into a SQLite request queue and reads the
 * stored request back. The check covers its method name, behavior tag, exception callback type and
 * typed parameters. It then dispatches that request to a loopback port with no listener. The
 * failure must reach the static RequestException event as a WebException and leave the request in
 * the Failed state. Once that state is written to the queue, the request leaves the pending list
 * and the agent stops reporting the blob as requested.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NorreRex.DAOs;
using NorreRex.Database;
using NorreRex.DisconnectedAgent;
using NorreRex.DisconnectedAgent.EventArguments;
using NorreRex.Enums;
using NorreRex.LocalStorage.DisconnectedAgent;
using NorreRex.RestAgents;
using Xunit;

namespace NorreRex.Tests
{
    public class BlobRequestDisconnectedAgentTests
    {
        [Fact]
        public void QueuedBlobRequestIsReadBackAndFailsWhereTheServerIsMissing()
        {
            string dir = Path.Combine(Path.GetTempPath(), "BlobRequestTests-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            var config = DBFactory.GetDBConfig(dir, "bImageQueue.db", "", DataLayerTypes.SQLite);
            var dao = new RequestQueueDAO(DBFactory.GetConnectionManager(DataLayerTypes.SQLite), config, RequestQueueDAO.TABLE_DOWNLOAD);
            Exception raised = null;
            // The lambda stores the exception, so its type can be checked after Dispatch returns.
            EventHandler<RequestExceptionEventArgs> onException = (s, e) => raised = e.Exception;
            BlobRequestDisconnectedAgentCallback.RequestException += onException;
            try
            {
                using (var agent = new BlobRequestDisconnectedAgent(dao))
                {
                    Guid blob = Guid.NewGuid();
                    // The returned GUID names the queued request, and the stored row must carry
                    // the same value.
                    Guid requestGuid = agent.GetBlob(null, blob, ImageStoreFileType.Drawing, 2, true, true);
                    // Right after queuing, the blob counts as requested but not yet dispatched.
                    Assert.True(agent.IsObjectRequestedButUndispatched(blob));

                    // Up to ten pending rows are read, and Assert.Single fails unless exactly one
                    // is there.
                    Request request = Assert.Single(dao.GetRequests(10));
                    Assert.Equal(requestGuid, request.Guid);
                    Assert.Equal("GetBlob", request.MethodName);
                    Assert.Equal("CacheDataBlob", request.Behavior.Tag);
                    Assert.Equal(typeof(BlobRequestDisconnectedAgentCallback), request.Behavior.ExceptionCallback.TargetType);
                    // The parameters come back with their own types, in the order the callbacks cast them.
                    Assert.Equal(new object[] { blob, request.Guid, ImageStoreFileType.Drawing, true }, request.CallParameters);

                    // Nothing listens on the port: the agent meets the network and the request fails.
                    var appComm = new AppCommAgent();
                    // A loopback URL keeps the failure inside the local network stack, with no
                    // outside host involved.
                    appComm.SetAppCommBaseUrl("http://127.0.0.1:" + AppCommAgentTests.FreePort());
                    var dispatcher = new WebServiceRequestDispatcher(null, appComm);

                    // Dispatch returns Failed instead of throwing, and the exception reaches the
                    // callback type recorded on the request.
                    Assert.Equal(DispatchResult.Failed, dispatcher.Dispatch(request, null));
                    Assert.IsType<WebException>(raised);
                    Assert.Equal("Failed", request.DispatchState);

                    // As the request manager does on FailRequest: the state reaches the queue.
                    dao.SetDispatchState(request, request.DispatchState);
                    // Once Failed is stored, GetRequests no longer returns the request.
                    Assert.Empty(dao.GetRequests(10));
                    Assert.False(agent.IsObjectRequestedButUndispatched(blob));
                }
            }
            finally
            {
                // The event is static, so the handler is detached in finally, even after a failed
                // assertion, to keep it from outliving this test.
                BlobRequestDisconnectedAgentCallback.RequestException -= onException;
                Directory.Delete(dir, true);
            }
        }
    }
}
