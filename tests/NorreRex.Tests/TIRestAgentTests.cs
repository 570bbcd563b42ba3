/*
 * Runs a local web server on a free port. The server records the requested path and answers with a
 * party's queued object serialised as XML. The test then checks that the REST agent requested
 * /rest/party/{guid} and rebuilt the party's Guid and Name from the reply, and it stops the server
 * in finally even when an assertion fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using NorreRex.Helpers;
using NorreRex.Objects;
using NorreRex.RestAgents;
using NorreRex.WebAgent;
using Xunit;

namespace NorreRex.Tests
{
    public class TIRestAgentTests
    {
        [Fact]
        public void ObjectIsReadFromTheXmlTheServerSends()
        {
            // FreePort is borrowed from AppCommAgentTests.
            int port = AppCommAgentTests.FreePort();
            Party party = new Party { Guid = Guid.NewGuid(), Name = "North yard" };
            string path = null;
            WebServer server = new WebServer(r =>
            {
                path = r.Url.AbsolutePath;
                return XmlSerializationHelper.SerializeObject(party.GetQueuedObject());
            }, "http://127.0.0.1:" + port + "/");
            server.Run();
            try
            {
                TIRestAgent agent = new TIRestAgent { BaseURL = "http://127.0.0.1:" + port + "/rest/" };

                // The request is made to the BaseURL above, which ends in /rest/, so the agent
                // adds only party/{guid} to it.
                Party read = agent.GetParty(party.Guid);

                Assert.Equal("/rest/party/" + party.Guid, path);
                Assert.Equal(party.Guid, read.Guid);
                Assert.Equal("North yard", read.Name);
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
