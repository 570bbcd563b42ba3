/*
 * Builds a CommandCallback from a type that TypeFactory resolves from its name, plus a method name
 * passed through unchanged.
 */
using NorreRex.DisconnectedAgent;
using NorreRex.Factories;
using NorreRex.Handlers;
using NorreRex.Objects;

namespace NorreRex.Helpers
{
	public class CallbackHelper
	{
        public static CommandCallback GetCallbackFrom(string typeName, string methodName)
        {
             return new CommandCallback(TypeFactory.GetType(typeName), methodName);
        }  
	}
}
