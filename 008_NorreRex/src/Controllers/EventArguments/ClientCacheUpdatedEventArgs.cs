/*
 * Event data that carries a Party as the updated client. Construction is internal and the property
 * is read-only to handlers.
 */
using System;
using NorreRex.Objects;

namespace NorreRex.Controllers.EventArguments
{
    public class ClientCacheUpdatedEventArgs : EventArgs
    {
        internal ClientCacheUpdatedEventArgs(Party client)
        {
            Client = client;
        }

        public Party Client { get; private set; }
    }
}
