/*
 * Attaches a handler to TypeFactory.FindType when Initalize runs; the handler reads the requested
 * type name from the event arguments.
 */
using NorreRex.Factories;
using NorreRex.Objects.EventArguments;

namespace NorreRex.Database.Factories
{
    public static class DatabaseTypeFactory
    {
        /// <summary>
        /// Each call adds the handler again, so calling Initalize twice makes it run twice for
        /// every FindType raise.
        /// </summary>
        public static void Initalize()
        {
            TypeFactory.FindType += TypeFactory_FindType;
        }

        private static void TypeFactory_FindType(object _sender, FindTypeEventArgs _eventArgs)
        {
            var _typeName = _eventArgs.TypeName;
        }
    }
}
