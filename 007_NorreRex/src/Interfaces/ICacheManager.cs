namespace NorreRex.Interfaces
{
    /// <summary>
    /// Provides a Cache Manager. The DataObject controllers will invoke the appropriate cache manager, and a queue will be activated to
    /// process the information in the CacheManager to populate the DAOs.
    /// There is not a 1:1 relationship between Managers and DAOs. DAOs are search particular, hence they may contain ItemCaches and InspectionCaches.
    /// </summary>
    public interface ICacheManager
    {
        /// <summary>
        /// Getters only, so callers can use the DAOs but cannot replace them.
        /// </summary>
        IInstanceDAO InstanceDAO { get; }
        IListValueDAO ListValueDAO { get; }
        IMediaRequestDAO MediaRequestDAO { get; }
        IQueuedObjectDAO QueuedObjectDAO { get; }
    }
}
