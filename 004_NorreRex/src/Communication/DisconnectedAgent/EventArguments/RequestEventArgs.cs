/*
 * Carries a Request to event handlers; the request is fixed at construction and read-only
 * afterwards.
 */
using NorreRex.DisconnectedAgent;
using System;

namespace NorreRex.Communication.DisconnectedAgent.EventArguments
{
	public class RequestEventArgs : EventArgs
	{
		public RequestEventArgs( Request request )
		{
			this.Request = request;
		}

		public Request Request { get; private set; }
	}
}
