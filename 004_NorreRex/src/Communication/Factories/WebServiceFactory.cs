/*
 * Maps a function-name string and an untyped argument array onto one of four AppCommAgent methods.
 * Each positional argument is cast to the type that method needs. Callers must pass arguments in
 * the exact order and types, because a wrong type throws InvalidCastException and a short array
 * throws IndexOutOfRangeException.
 */
namespace NorreRex.Communication.Factories
{
    using System;
    using Constants;
    using NorreRex.Objects.Constants;
    using NorreRex.RestAgents;

    public static class WebServiceFactory
    {
        public const string WS_GET_BLOB = "GetBlob";
        public const string WS_PERSIST_ARCHIVE = "PersistArchive";
        public const string WS_PERSIST_BLOB = "PersistBlob";
        public const string WS_CHANGE_PWD = "ChangeSystemUserPassword";

        public static Object Invoke(AppCommAgent _agent, string _function, params Object[] _params)
        {
            switch (_function)
            {
                case WS_GET_BLOB: return _agent.GetBlob((Guid)_params[0], (Guid)_params[1], (NorreRex.Enums.ImageStoreFileType)_params[2]);
                // The third argument is optional: with exactly three arguments it is passed
                // through, and with any other count Guid.Empty is used instead.
                case WS_PERSIST_ARCHIVE:
                    if (_params.Length == 3)
                        return _agent.PersistArchive((Guid)_params[0], (String)_params[1], (Guid)_params[2]);
                    else
                        return _agent.PersistArchive((Guid)_params[0], (String)_params[1], Guid.Empty);
                case WS_PERSIST_BLOB:
                    // Needs at least ten arguments, cast in order: Guid, Guid, String,
                    // ImageStoreFileType, String, DateTime, Guid, BiomeObjectTypeID, String,
                    // String.
                    return _agent.PersistBlob((Guid)_params[0], (Guid)_params[1], (String)_params[2], (NorreRex.Enums.ImageStoreFileType)_params[3], (String)_params[4],
                                              (DateTime)_params[5], (Guid)_params[6], (BiomeObjectTypeID)_params[7], (String)_params[8], (String)_params[9]);
                // ChangeSystemUserPassword returns nothing, so null is returned to keep the Object
                // signature.
                case WS_CHANGE_PWD:
                    _agent.ChangeSystemUserPassword((Guid)_params[0], (String)_params[1]);
                    return null;
                // Any name not matched above, including a null name, ends in this exception.
                default: throw new NotImplementedException("Method not found");
            }
        }
    }
}
