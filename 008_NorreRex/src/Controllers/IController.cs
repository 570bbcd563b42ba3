/*
 * Contract for a controller that can be started and stopped and that reports when it next
 * executes.
 */
using System;

namespace NorreRex.Controllers
{
    public interface IController
    {
        DateTime NextExecuteTime { get; }

        void Start();

        void Stop();
    }
}
