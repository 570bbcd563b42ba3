using System;
using NorreRex.Objects.EventArguments;
using NorreRex.Communication.Enums;
using NorreRex.Communication.Factories;
using NorreRex.LocalStorage.DisconnectedAgent;

namespace NorreRex.LocalStorage.Factories
{
    /// <summary>
    /// Provides factory method for instanciation of the needed types in NorreRex.LocalStorage.
    /// </summary>
    public static class LocalStorageTypeFactory
    {
        /// <summary>
        /// Initializes subscription to type factory.
        /// </summary>
        public static void Initalize()
        {
            // Registers the communication layer's handlers first, so a lookup that this factory
            // does not answer can still be resolved by the communication types.
            CommunicationTypeFactory.Initalize();

            // The subscriptions add to static events, so calling Initalize twice attaches every
            // handler twice; each handler only assigns a result, so a second run sets the same
            // value again.
            NorreRex.Factories.TypeFactory.FindType += new EventHandler<FindTypeEventArgs>(TypeFactory_FindType);
            NorreRex.Factories.TypeFactory.FindInstance += new EventHandler<FindInstanceEventArgs>(TypeFactory_FindInstance);
            NorreRex.Factories.TypeFactory.FindInstanceMethod += new EventHandler<FindInstanceMethodEventArgs>(TypeFactory_FindInstanceMethod);
        }

        /// <summary>
        /// Handler for type factory event to find a type.
        /// </summary>
        /// <param name="_sender">The sender of the event.</param>
        /// <param name="_eventArgs">The event data.</param>
        private static void TypeFactory_FindType(object _sender, FindTypeEventArgs _eventArgs)
        {
            // The type name must match the full namespace-qualified name exactly; any other name
            // leaves Type unset so another subscriber can answer it.
            switch (_eventArgs.TypeName)
            {
                case ("NorreRex.LocalStorage.DisconnectedAgent.BlobRequestDisconnectedAgentCallback"):
                    _eventArgs.Type = typeof(BlobRequestDisconnectedAgentCallback);
                    break;
                default: break;
            }
        }
        /// <summary>
        /// Handler for type factory event to find an instance of a type.
        /// </summary>
        /// <param name="_sender">The sender of the event.</param>
        /// <param name="_eventArgs">The event data.</param>
        private static void TypeFactory_FindInstance(object _sender, FindInstanceEventArgs _eventArgs)
        {
            // Only the callback type gets an instance here; other types are left for other
            // subscribers to handle.
            if (_eventArgs.Type.Equals(typeof(BlobRequestDisconnectedAgentCallback))) { _eventArgs.Instance = new BlobRequestDisconnectedAgentCallback(); }
        }
        /// <summary>
        /// Handler for type factory event to find an instance of a type.
        /// </summary>
        /// <param name="_sender">The sender of the event.</param>
        /// <param name="_eventArgs">The event data.</param>
        private static void TypeFactory_FindInstanceMethod(object _sender, FindInstanceMethodEventArgs _eventArgs)
        {
            if (_eventArgs.Instance is BlobRequestDisconnectedAgentCallback)
            {
                BlobRequestDisconnectedAgentCallback instance = _eventArgs.Instance as BlobRequestDisconnectedAgentCallback;

                // These method names must stay identical to the strings passed to CommandCallback
                // in BlobRequestDisconnectedAgent, otherwise the queued request cannot find its
                // callback.
                switch (_eventArgs.MethodName)
                {
                    case ("OnGetBlobReturn"):
                        // The delegate signature must match OnGetBlobReturn exactly, or creating
                        // the delegate throws at run time.
                        _eventArgs.Method = new Action<NorreRex.DisconnectedAgent.Request, object[], System.Net.HttpWebResponse>(instance.OnGetBlobReturn);
                        break;
                    case ("OnGetBlobException"):
                        _eventArgs.Method = new Func<NorreRex.DisconnectedAgent.Request, Exception, NorreRex.DisconnectedAgent.OnExceptionAction>(instance.OnGetBlobException);
                        break;
                    default: break;
                }
            }
        }
    }
}
