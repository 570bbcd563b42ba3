/*
 * A serializable holder for one ControlMessageType, which is INCOMING unless set otherwise.
 */
using System;
using NorreRex.Enums;

namespace NorreRex.Queuing
{
	[Serializable]
	public class MsmqontrolMessage
	{
		public ControlMessageType ControlMessageType
		{
			get { return mControlMessageType; }
			set { mControlMessageType = value; }
		}
		private ControlMessageType mControlMessageType = Enums.ControlMessageType.INCOMING;
	}
}
