/*
 * Asks a discovery web service for client names and for the application server URL of a client and
 * environment. The last URL it finds is kept in the registry as a fallback. Lookups through the
 * default service fall back to that stored value on failure, while the lookup against an explicit
 * discovery address rethrows instead.
 */
namespace NorreRex.Managers
{
    using System;
    using System.Data.Common;
    using System.Collections.Generic;
    using NorreRex;
    using NorreRex.Controllers;
    using NorreRex.Helpers;
    using NorreRex.Managers;
    using NorreRex.Objects;
    using NorreRex.Objects.Constants;
    using NorreRex.Objects.EventArguments;
    using NorreRex.Security;
    using NorreRex.WebServiceAgents;
    using NorreRex.Data;
    using NorreRex.Enums;
    using NorreRex.Factories;
    using NorreRex.Interfaces;

    public class DiscoveryManager
    {
        const string APP_NAME = "TIDiscovery";
        const string SETTING_NAME_URL = "TIDataURL";


        /// <summary>
        /// Returns null, not an empty list, when the service call throws.
        /// </summary>
        public List<string> GetClientNames(string _username, string _vertical)
        {
            try
            {
                return new WebServiceAgents.DiscoveryDataAgent().GetClientNames(_username, _vertical);
            }
            catch (Exception e)
            {
                TraceFileHelper.Verbose(e);
                TraceFileHelper.Verbose("Failed reaching discovery server attempting to load client name");
            }

            return null;
        }

        /// <summary>
        /// Any exception from creating or querying the agent is logged and answered with the URL
        /// last saved in the registry, which may be null.
        /// </summary>
        public string GetURL(string _strClientName, string _strEnvironment)
        {
            try
            {
                var agent = new WebServiceAgents.DiscoveryDataAgent();
                return GetUrl(_strClientName, _strEnvironment, agent);
            }
			catch (Exception e)
            {
                TraceFileHelper.Verbose(e);
                TraceFileHelper.Verbose("Failed reaching discovery server attempting to load application server location from registry");

                return RegistryHelper.Load(APP_NAME, SETTING_NAME_URL) as string;
            }
        }

        /// <summary>
        /// A null or empty answer from the service reads the saved URL instead. A non-empty answer
        /// overwrites the saved one, so a later failed lookup returns it.
        /// </summary>
        public static string GetUrl(string _strClientName, string _strEnvironment, WebServiceAgents.DiscoveryDataAgent agent)
        {
            string url = agent.GetClientURL(_strClientName, _strEnvironment);

            if (string.IsNullOrEmpty(url))
            {
                url = RegistryHelper.Load(APP_NAME, SETTING_NAME_URL) as string;
            }
            else
            {
                RegistryHelper.Save(APP_NAME, SETTING_NAME_URL, url);
            }
            return url;
        }

        /// <summary>
        /// Unlike the two-argument overload, a failure here is rethrown after logging, with no
        /// registry fallback. The registry is still used when the service replies with an empty
        /// URL.
        /// </summary>
        public string GetURL(string _companyName, string _environment, string _discoveryURL)
        {
            try
            {
                var agent = new WebServiceAgents.DiscoveryDataAgent(_discoveryURL);
                return GetUrl(_companyName, _environment, agent);
            }
			catch (Exception e)
            {
                TraceFileHelper.Verbose("Failed reaching discovery server attempting to load application server location from registry");

                throw e;
            }
        }
    }
}
