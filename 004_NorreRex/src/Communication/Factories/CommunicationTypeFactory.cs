/*
 * Resolves two REST agent type names to concrete types by subscribing to TypeFactory's FindType
 * event; each Initalize call adds another subscription.
 */
using NorreRex.Objects.EventArguments;
using NorreRex.Database.Factories;
using NorreRex.Factories;
using System;

namespace NorreRex.Communication.Factories
{
	public static class CommunicationTypeFactory
	{
		public static void Initalize()
		{
			DatabaseTypeFactory.Initalize();

			TypeFactory.FindType += TypeFactory_FindType;
		}

		private static void TypeFactory_FindType( object _sender, FindTypeEventArgs _eventArgs )
		{
			// Unlisted names fall through without setting Type, leaving it for other handlers on
			// the same event.
			switch( _eventArgs.TypeName )
			{
				case "NorreRex.RestAgents.TIRestAgent":
					_eventArgs.Type = typeof( NorreRex.RestAgents.TIRestAgent );
					break;

				case "NorreRex.RestAgents.DiscoveryRestAgent":
					_eventArgs.Type = typeof( NorreRex.Communication.RestAgents.DiscoveryRestAgent );
					break;
			}
		}
	}
}
