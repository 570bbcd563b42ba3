/*
 * Document kind codes; Unknown is minus one, so zero means Asset.
 */
namespace NorreRex.Enums
{
    public enum DocTypeEnum
    {
        Asset = 0,
        Inspection = 1,
        Form = 2,

        Unknown = -1
    }

}
