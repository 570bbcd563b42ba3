/*
 * Wraps a message object with envelope data: identifier, session, user, client and party Guids,
 * timestamp, server, device and IP address.
 */
using System;

namespace NorreRex.Interfaces
{
    public interface IMessagePayload
    {
        String PayloadIdentifier { get; set; }
        System.Guid SessionGuid { get; set; }
        System.Guid SystemUserGuid { get; set; }
        System.Guid ClientGuid { get; set; }
        System.Guid PartyGuid { get; set; }
        DateTime DateTimeStamp { get; set; }
        String SourceServer { get; set; }
        String DeviceID { get; set; }
        String IPAddress { get; set; }

        Object GetMessageObject();
    }
}
