/*
 * Checks the HTTP requests AppCommAgent builds. ChangeSystemUserPassword sends a real PUT to a
 * local WebServer, whose handler records the method, path, headers and body, and the reply text
 * becomes the returned PasswordResult. GetHttpRequest is only inspected and never sent. FreePort
 * is internal so other test classes can ask the OS for an unused loopback port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using NorreRex.Enums;
using NorreRex.Helpers;
using NorreRex.RestAgents;
using NorreRex.WebAgent;
using Xunit;

namespace NorreRex.Tests
{
    public class AppCommAgentTests
    {
        [Fact]
        public void PutReachesTheServerWithMethodPathHeadersAndBody()
        {
            int port = FreePort();
            string method = null, path = null, userGuid = null, contentType = null, session = null;
            byte[] body = null;
            WebServer server = new WebServer(r =>
            {
                method = r.HttpMethod;
                path = r.Url.AbsolutePath;
                userGuid = r.Headers["X-ME-UserGuid"];
                contentType = r.ContentType;
                session = r.Headers["SessionToken"];
                using (MemoryStream ms = new MemoryStream()) { r.InputStream.CopyTo(ms); body = ms.ToArray(); }
                // The handler answers with the enum's number as text. The first assertion shows
                // the agent turns that text back into PasswordResult.PasswordIncorrect.
                return ((int)PasswordResult.PasswordIncorrect).ToString();
            }, "http://127.0.0.1:" + port + "/");
            server.Run();
            try
            {
                AppCommAgent agent = new AppCommAgent();
                // This base URL has no trailing slash and the other test's does; both give paths
                // under /appcomm/.
                agent.SetAppCommBaseUrl("http://127.0.0.1:" + port);
                Guid user = Guid.NewGuid();

                Assert.Equal(PasswordResult.PasswordIncorrect, agent.ChangeSystemUserPassword(user, "pässword"));
                Assert.Equal("PUT", method);
                Assert.Equal("/appcomm/changeuserpassword", path);
                Assert.Equal(user.ToString(), userGuid);
                Assert.Equal(MIMETypeHelper.MIMETypeToString(MIMETypes.QO), contentType);
                // Before any login the PUT carries Guid.Empty as SessionToken, whereas
                // GetHttpRequest leaves that header out entirely.
                Assert.Equal(Guid.Empty.ToString(), session);
                // The body is the UTF-16 little-endian bytes of the password with no byte-order
                // mark. The "ä" makes the result differ from a UTF-8 encoding.
                Assert.Equal(Encoding.Unicode.GetBytes("pässword"), body);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void GetTakesItsParametersAsPathSegmentsAndNoSessionHeadersBeforeLogin()
        {
            AppCommAgent agent = new AppCommAgent();
            agent.SetAppCommBaseUrl("http://server.example/");
            Guid blob = Guid.NewGuid();

            // 42 and blob become path segments in that order, after the relative path.
            HttpWebRequest request = agent.GetHttpRequest("items/list",
                new Dictionary<string, string> { { "X-ME-FilePosition", "0" } }, -1, 42UL, null, blob);

            Assert.Equal("GET", request.Method);
            // A null parameter is left out of the path.
            Assert.Equal("http://server.example/appcomm/items/list/42/" + blob, request.RequestUri.ToString());
            Assert.Equal("0", request.Headers["X-ME-FilePosition"]);
            Assert.Null(request.Headers["SessionToken"]);
            // A request built without a given timeout gets 30000 ms.
            Assert.Equal(30000, request.Timeout);
        }

        internal static int FreePort()
        {
            // Port 0 lets the OS pick a free port, and stopping the listener releases it for the
            // caller. Nothing stops another process from taking it first.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
