/*
 * Declares the GlanceDirection enumeration, nested in MIConstants.Enums, with three values.
 */
namespace NorreRex.UI.Constants
{
    public static partial class MIConstants
    {
	    public static class Enums
	    {
		    public enum GlanceDirection
		    {
			    LEFT,
			    RIGHT,
                CLOSING
		    }
	    }
    }
}
