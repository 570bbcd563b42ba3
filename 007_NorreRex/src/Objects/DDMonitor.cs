/*
 * Declares an empty class with a parameterless constructor and no other members.
 */
namespace NorreRex.Objects
{
    public class Ddmonitor
    {
        public Ddmonitor()
        {
        }
    }
}
