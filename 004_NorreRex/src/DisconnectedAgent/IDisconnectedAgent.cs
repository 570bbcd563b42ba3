namespace NorreRex.DisconnectedAgent
{
    /// <summary>
    /// An agent that queues calls while offline (BiomeDisconnectedAgent, BlobRequestDisconnectedAgent).
    /// </summary>
    public interface IDisconnectedAgent
    {
    }
}
