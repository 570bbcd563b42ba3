/*
 * Contract that returns an untyped online proxy for a request on a named network.
 */
namespace NorreRex.DisconnectedAgent.WebServices
{
    public interface IProxyFactory
    {
        object GetOnlineProxy(Request request, string networkName);
    }
}
