namespace NorreRex.QueryFramework
{
    /// <summary>
    /// Marks a query runner that runs its query against the server index rather than only the
    /// local cache.
    /// </summary>
    public interface IServerIndexQueryRunner
    {
    }
}
