/*
 * Plugs the disconnected-agent callback into the TypeFactory's lookup events. Initalize first
 * initializes the local storage factory, then subscribes three handlers. These handlers resolve
 * the callback by type name, create an instance, and bind four named methods as delegates. Each
 * handler answers only for BiomeDisconnectedAgentCallback and leaves the event arguments untouched
 * otherwise.
 */
using System;
using NorreRex.DisconnectedAgent;
using NorreRex.Factories;
using NorreRex.Local.Objects;
using NorreRex.LocalStorage.Factories;
using NorreRex.Objects.EventArguments;

namespace NorreRex.Local.Factories
{
    public static class LocalTypeFactory
    {
        public static void Initalize()
        {
            // The local storage factory is initialized before these handlers are subscribed.
            LocalStorageTypeFactory.Initalize();

            TypeFactory.FindType += TypeFactory_FindType;
            TypeFactory.FindInstance += TypeFactory_FindInstance;
            TypeFactory.FindInstanceMethod += TypeFactory_FindInstanceMethod;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive against the full type name; any other name
        /// leaves Type as it was.
        /// </summary>
        private static void TypeFactory_FindType(object _sender, FindTypeEventArgs _eventArgs)
        {
            if (_eventArgs.TypeName == "NorreRex.DisconnectedAgent.BiomeDisconnectedAgentCallback")
            {
                _eventArgs.Type = typeof(BiomeDisconnectedAgentCallback);
            }
        }

        private static void TypeFactory_FindInstance(object _sender, FindInstanceEventArgs _eventArgs)
        {
            if (_eventArgs.Type.Equals(typeof(BiomeDisconnectedAgentCallback)))
            {
                _eventArgs.Instance = new BiomeDisconnectedAgentCallback();
            }
        }

        /// <summary>
        /// Binds the named method to the given callback instance. Return handlers take (Request,
        /// object[], bool), and exception handlers also take a Request and an Exception and return
        /// an OnExceptionAction.
        /// </summary>
        private static void TypeFactory_FindInstanceMethod(object _sender, FindInstanceMethodEventArgs _eventArgs)
        {
            if (_eventArgs.Instance is BiomeDisconnectedAgentCallback)
            {
                var callback = _eventArgs.Instance as BiomeDisconnectedAgentCallback;
                // An unlisted method name leaves Method unset.
                switch (_eventArgs.MethodName)
                {
                    case "OnPersistBlobReturn":
                        _eventArgs.Method = new Action<Request, object[], bool>(callback.OnPersistBlobReturn);
                        break;
                    case "OnPersistBlobException":
                        _eventArgs.Method = new Func<Request, Exception, OnExceptionAction>(callback.OnPersistBlobException);
                        break;
                    case "OnPersistArchiveReturn":
                        _eventArgs.Method = new Action<Request, object[], bool>(callback.OnPersistArchiveReturn);
                        break;
                    case "OnPersistArchiveException":
                        _eventArgs.Method = new Func<Request, Exception, OnExceptionAction>(callback.OnPersistArchiveException);
                        break;
                }
            }
        }
    }
}
