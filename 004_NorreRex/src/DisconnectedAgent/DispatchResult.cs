/*
 * The three outcomes of dispatching a request, numbered 0, 1 and 2 implicitly.
 */
namespace NorreRex.DisconnectedAgent
{
    public enum DispatchResult
    {
        Succeeded,
        Failed,
        Expired
    }
}
