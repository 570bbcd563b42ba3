using System;
using System.Collections.Generic;
using NorreRex.Configuration;
using NorreRex.Endpoints.Configuration;

namespace NorreRex.Endpoints
{
	/// <summary>
	/// A catalog of endpoints.
	/// </summary>
	public class EndpointCatalog
	{
		private static EndpointCatalog mEndpointCatalog;

		/// <summary>
		/// Lazy singleton. It stays null, and is retried on the next call, while the configuration
		/// or its endpoint list is missing. It is not thread-safe.
		/// </summary>
		public static EndpointCatalog GetEndpointCatalog()
		{
			if (mEndpointCatalog == null)
			{
				var lConfig = ConfigurationManager.GetConfiguration();
				if (lConfig != null && lConfig.Endpoints != null)
				{
					mEndpointCatalog = new EndpointCatalog(lConfig.Endpoints);
				}
			}

			return mEndpointCatalog;
		}


		/// <summary>
		/// Endpoints.
		/// </summary>
		private readonly Dictionary<string, EndpointItem> mEndpoints = new Dictionary<string, EndpointItem>();


		internal EndpointCatalog(List<EndpointItem> endpoints)
		{
			foreach (EndpointItem aEndpoint in endpoints)
			{
                // Add throws on duplicate names, so the configuration must not repeat an endpoint
                // name.
                mEndpoints.Add(aEndpoint.Name, aEndpoint);
			}
		}

		/// <summary>
		/// Returns the number of endpoints available
		/// </summary>
		public int Count
		{
			get
			{
				return mEndpoints.Count;
			}
		}

        /// <summary>
        /// Checks to see if an endpoint address exists or not.
        /// </summary>
        /// <param name="endpointName">Endpoint name to check for</param>
        /// <returns>If endpoint address found</returns>
		public bool AddressExistsForEndpoint(string endpointName)
		{
            // Exact, case-sensitive key lookup, unlike GetAddressForEndpoint.
            if (mEndpoints.ContainsKey(endpointName)) return true;
            return false;
		}

		/// <summary>
		/// Gets a webservice URL by endpointName.
		/// </summary>
		/// <param name="name">Endpoint name.</param>
		/// <returns>WebService URL.</returns>
		public string GetAddressForEndpoint(string name)
		{
			// Case-insensitive linear scan. If names differ only by case, the first match in
			// enumeration order wins. A null name throws.
			foreach (EndpointItem endpoint in mEndpoints.Values)
			{
				if (endpoint.Name.ToLower() == name.ToLower())
				{
					return endpoint.Address;
				}
			}

			return null;
		}

		/// <summary>
		/// Sets or updates the definition for an endpoint in the catalog.
		/// </summary>
		/// <param name="endpoint">An endpoint definition object.</param>
		public void SetEndpoint(EndpointItem endpoint)
		{
            // A null or empty name is rejected before it could become a dictionary key.
            if (String.IsNullOrEmpty(endpoint.Name))
			{
                throw new ArgumentException("endpoint.Name");
			}

            // Remove-then-add replaces an existing definition without the duplicate-key exception
            // that Add would otherwise throw.
            if (mEndpoints.ContainsKey(endpoint.Name))
			{
                mEndpoints.Remove(endpoint.Name);
			}

            mEndpoints.Add(endpoint.Name, endpoint);
		}

		/// <summary>
		/// Returns true if an endpoint definition exists for the passed in endpointName.
		/// </summary>
		/// <param name="endpointName">An endpoint name</param>
		public bool EndpointExists(string endpointName)
		{
			// The null check keeps ContainsKey from throwing, so a null name returns false.
			return endpointName != null && (mEndpoints.ContainsKey(endpointName));
		}
	}
}
