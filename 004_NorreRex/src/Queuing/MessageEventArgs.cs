/*
 * Carries one received MSMQ Message to the listener's message-received handlers.
 */
using System;
using System.Messaging;

namespace NorreRex.Queuing
{
	public class MessageEventArgs : EventArgs
	{
		public MessageEventArgs( Message message )
		{
			Message = message;
		}

		public Message Message { get; set; }
	}
}
