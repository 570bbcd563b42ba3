/*
 * Holds one feature key string whose value is the same as its constant name.
 */
namespace NorreRex.UI.Constants
{
    public static partial class MIConstants
    {
        public static class Features
        {
            public const string FEAT_TI_OPTIONS = "FEAT_TI_OPTIONS";
        }
    }
}
