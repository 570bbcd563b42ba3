/*
 * Defines a Ghost/NonGhost state and node heights: 50 full, 25 thin.
 */
namespace NorreRex.UI.Constants
{
    public class Trees
    {
        public Trees()
        { }

        public enum State { Ghost, NonGhost };

        public static int FullNodeHeight = 50;
        public static int ThinNodeHeight = 25;
    }
}
