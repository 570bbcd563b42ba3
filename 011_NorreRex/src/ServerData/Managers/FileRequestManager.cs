/*
 * Declares a class with only an empty parameterless constructor; it holds no state and performs no
 * work.
 */
namespace NorreRex.ServerData.Managers
{
    public class FileRequestManager
    {
        public FileRequestManager()
        {
        }
    }
}
