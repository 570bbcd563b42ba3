/*
 * Looks up an endpoint by name in a list, comparing both names after ToLower so case is ignored.
 * The first match in list order wins, and null means no match.
 */
using System;
using System.Collections.Generic;
using NorreRex.Endpoints.Configuration;

namespace NorreRex.Helpers
{
	/// <summary>
	/// Helper to collate to grab the address
	/// </summary>
	public static class EndPointHelper
	{
		public static string GetAddressForEndpoint(List<EndpointItem> mEndpoints, string name)
		{
			foreach (var item in mEndpoints)
			{
				// A null Name on any item checked, or a null name argument, throws here.
				if (item.Name.ToLower() == name.ToLower())
				{
					return item.Address;
				}
			}

			return null;
		}

		public static EndpointItem GetEndpoint(List<EndpointItem> mEndpoints, string name)
		{
			foreach (var item in mEndpoints)
			{
				if (item.Name.ToLower() == name.ToLower())
				{
					return item;
				}
			}

			return null;
		}
	}
}
