/*
 * Converts a packed ARGB integer into an Android Color.
 */
using Android.Graphics;

namespace sytaFen.Helpers {
	public static class ColorHelper {
        public static Color FromInt(int _color) {
            // Splits the integer into its four channels, then recombines them in alpha, red,
            // green, blue order.
            return Color.Argb(Color.GetAlphaComponent (_color), Color.GetRedComponent (_color), Color.GetGreenComponent (_color), Color.GetBlueComponent (_color));
        }
	}
}
