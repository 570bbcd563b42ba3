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
    SQLExpressLocalDB
}
