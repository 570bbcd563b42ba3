// Stand-in for VistaDB's VistaDBType: the column types the core maps its data types to.
namespace VistaDB
{
    public enum VistaDBType
    {
        Int,
        BigInt,
        Float,
        DateTime,
        VarChar,
        NText,
        Image
    }
}
