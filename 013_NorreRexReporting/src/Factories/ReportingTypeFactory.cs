/*
 * Initialises the database type factory, then attaches a FindType handler that leaves the event
 * arguments untouched; each Initalize call adds another subscription.
 */
using NorreRex.Database.Factories;
using NorreRex.Factories;
using NorreRex.Objects.EventArguments;

namespace NorreRex.Reporting.Factories
{
    public static class ReportingTypeFactory
    {
        public static void Initalize()
        {
            DatabaseTypeFactory.Initalize();
            TypeFactory.FindType += TypeFactory_FindType;
        }

        static void TypeFactory_FindType(object _sender, FindTypeEventArgs _eventArgs)
        {
        }
    }
}
