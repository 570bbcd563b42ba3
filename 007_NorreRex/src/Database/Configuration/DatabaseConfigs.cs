/*
 * A list of database configs with a case-sensitive lookup by exact name that returns null when
 * nothing matches.
 */
using System.Collections.Generic;

namespace NorreRex.Database.Configuration
{
	public class DatabaseConfigs : List<DatabaseConfig>
	{
		public DatabaseConfig FindDatabaseConfig(string _name)
		{
			foreach (DatabaseConfig c in this)
			{
				if (c.Name == _name)
				{
					return c;
				}
			}
			return null;
		}
	}
}
