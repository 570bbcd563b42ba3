/*
 * Empty class that holds only a parameterless constructor.
 */
namespace NorreRex.Application
{
    public class AbstractConsoleApplication
    {
        public AbstractConsoleApplication()
        {
        }
    }
}
