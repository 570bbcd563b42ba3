/// <summary>
/// Values are implicit by position, so append new members only, since reordering changes every
/// stored number.
/// </summary>
public enum DataLayerTypes
{
    SQLServer,
    SQLServerCe,
    VistaDB,
    SQLite,
    EffiProz,
    SQLExpressLocalDB,
    /// <summary>
    /// No database type configured.
    /// </summary>
    Unknown,
    /// <summary>
    /// Data fetched encrypted through the REST agents.
    /// </summary>
    EncryptedREST,
    /// <summary>
    /// The server's primary data store, used when a request names no type.
    /// </summary>
    PrimaryDataLayer,

    // Other spellings the callers use for the values above.
}
