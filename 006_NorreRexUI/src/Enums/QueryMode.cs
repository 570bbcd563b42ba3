/*
 * Selects a query mode, backed by int with values 0, 1 and 2.
 */
namespace NorreRex.UI.Enums
{
    public enum QueryMode : int
    {
        Normal,     
        A2EMode,
        BonSelection 
    }
}
