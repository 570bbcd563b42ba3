using NorreRex.RestAgents;

namespace NorreRex.Communication.RestAgents
{
    /// <summary>
    /// The REST agent that TypeFactory hands out for "NorreRex.RestAgents.DiscoveryRestAgent": the
    /// base agent with its default discovery of the client URL.
    /// </summary>
    public class DiscoveryRestAgent : AbstractRestAgent
    {
    }
}
