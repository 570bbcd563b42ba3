/*
 * Probes the server by asking the agent for the server time, and turns the outcome into a status
 * message. A null agent returns early with its own message.
 */
using System;
using NorreRex.Objects;
using NorreRex.RestAgents;
using NorreRex.Helpers;

namespace NorreRex.Helpers
{
	public static class ServerTestHelper
	{
		public static string TestServerConnection(AppCommAgent _agent)
		{
			DateTime? lServerTime = new DateTime?(default(DateTime));
			if (_agent == null)
			{
				return "Mobile Core Controller not ready.";
			}
			// Any exception is swallowed, so lServerTime keeps its default-valued start, which the
			// check below reports as a communication failure.
			try
			{
				lServerTime = _agent.GetServerDateTime();
			}
			catch (Exception)
			{
			}
			string lConnectResponse;
			if (lServerTime.Equals(default(DateTime)))
				lConnectResponse = "Unable to communicate with web server.";
			else
				lConnectResponse = "Server communication successful";

			return lConnectResponse;
		}
	}
}
