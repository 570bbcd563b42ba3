/*
 * Contract that sends one Request over a named network and reports a DispatchResult.
 */
namespace NorreRex.DisconnectedAgent
{
    using NorreRex.RestAgents;

    public interface IRequestDispatcher
    {
        /// <summary>
        /// The agent is optional and defaults to null.
        /// </summary>
        DispatchResult Dispatch(Request request, string networkName, AppCommAgent agent = null);
    }
}
