/*
 * Adds public start and stop hooks that debug mode calls in place of the service manager.
 */
using System.ServiceProcess;

namespace meService
{
    public abstract class BaseService : ServiceBase
    {
        public abstract void StartService();
        public abstract void StopService();
    }
}
