/*
 * Control message kinds numbered from one; zero matches no member.
 */
namespace NorreRex.Enums
{
    public enum ControlMessageType
    {
        Ping = 1,
        Republish = 2,

        INCOMING = 3
    }
}
