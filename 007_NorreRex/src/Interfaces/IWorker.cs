/*
 * Declares a worker's start and stop methods, with no arguments and no result.
 */
namespace NorreRex.Interfaces
{
    public interface IWorker
    {
        void start();
        void stop();
    }
}
