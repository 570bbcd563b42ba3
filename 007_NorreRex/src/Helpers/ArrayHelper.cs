/*
 * Fills every element of a struct array in place and returns that same array.
 */
namespace NorreRex.Helpers
{
	public static class ArrayHelper
	{
		public static T[] SetAllValues<T>(this T[] array, T value) where T : struct
		{
			for (var i = 0; i < array.Length; i++)
			{
				array[i] = value;
			}

			return array;
		}
	}
}
