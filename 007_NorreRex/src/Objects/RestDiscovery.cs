/*
 * Plain holder for a client name and an environment string.
 */
using System;

namespace NorreRex.Objects
{
	public class RestDiscovery
	{
		public RestDiscovery ()
		{
		}

		public string ClientName { get; set; }
		public string Environment { get; set; }
	}
}
