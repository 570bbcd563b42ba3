using NorreRex.Database.Configuration;

namespace NorreRex.Objects
{
    /// <summary>
    /// An abstract parent class, which Managers extend
    /// </summary>
    public abstract class AbstractManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_dbConfig"></param>
        protected AbstractManager (DatabaseConfig _dbConfig)
        {
            // The configuration is fixed at construction; subclasses can read it but cannot
            // replace it.
            DBConfig = _dbConfig;
        }

        /// <summary>
        /// The database configuration for the manager.
        /// </summary>
        protected DatabaseConfig DBConfig { get; private set; }
    }
}
