namespace NorreRex.Interfaces
{
    /// <summary>
    /// The store of document instances that a cache manager offers (ICacheManager.InstanceDAO).
    /// </summary>
    public interface IInstanceDAO
    {
    }
}
