/*
 * Calls a SOAP discovery service to list client names and look up client URLs, failing over across
 * several endpoint addresses. The default constructor fills an address list from the endpoint
 * catalog once, reading "Discovery", "Discovery2", "Discovery3" and so on, and every instance
 * shares that list. Each web method goes through InternalInvoke, which tries the addresses in
 * order under a shared lock and moves the first one that answers to the front. GetBaseClientURL
 * trims a returned service URL down to its site root.
 */
namespace NorreRex.WebServiceAgents
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using NorreRex.Endpoints;
    using System.Linq;
    using System.Net;
    using NorreRex.Objects;
    using NorreRex.Helpers;

    /// <remarks/>
    [System.Web.Services.WebServiceBindingAttribute(Name = "DiscoveryDataSoap", Namespace = "http://melvedex.com/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NorreRex.Objects.AbstractObject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NorreRex.Objects.InputMethods.AbstractInputMethod))]
    public class DiscoveryDataAgent : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <summary>
        /// Shared by all instances and reordered by InternalInvoke, with m_LockObject guarding it.
        /// </summary>
        private static List<string> m_urls = new List<string>();
        private const int TIMEOUT = 30000;
        private static readonly object m_LockObject = new object();
        private static bool m_bUrlCertsChecked = false;

        /// <remarks/>
        public DiscoveryDataAgent() {
            CollectEndpoints();
            // With no catalog address, Url stays unset here, and InternalInvoke makes no call and
            // returns null.
            if (m_urls.Count > 0)
            {
                Url = m_urls[0];
                try
                {
                    TraceFileHelper.Debug("Discovery URL: {0}", Url);
                }
                catch (Exception)
                {
                }
            }
        }

        private void CollectEndpoints()
        {
            lock (m_LockObject)
            {
                EndpointCatalog cat = EndpointCatalog.GetEndpointCatalog();
                // The list is filled only while it is empty, so later instances reuse what the
                // first one collected.
                if (m_urls.Count == 0 && cat != null && cat.Count > 0)
                {
                    string url = cat.GetAddressForEndpoint("Discovery");
                    // The first name has no suffix and numbering starts at 2. The first missing
                    // name ends the scan, so "Discovery4" is never read if "Discovery3" is absent.
                    int i = 2;
                    while (!string.IsNullOrEmpty(url))
                    {
                        m_urls.Add(url);
                        url = cat.GetAddressForEndpoint("Discovery" + i.ToString());
                        i++;
                    }
                }
            }
        }

        /// <remarks/>
        public DiscoveryDataAgent(string _discoveryUrl) {
            // This constructor does not collect catalog endpoints. InternalInvoke still sets Url
            // from the shared list on each attempt.
            Url = _discoveryUrl;
        }

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://melvedex.com/GetClientNames", RequestNamespace="http://melvedex.com/", ResponseNamespace="http://melvedex.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public List<string> GetClientNames(string _username, string _vertical) {
            
            object[] results = InternalInvoke("GetClientNames", new object[] {
                        _username,
                        _vertical}, TIMEOUT);
            // Returns null unless the first result is a List<string>. Exceptions from
            // InternalInvoke are not caught here.
            if (results != null && results.Any() && results[0] is List<string>)
            {
                return (results[0] as List<string>);
            }
            return null;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://melvedex.com/GetClientURL", RequestNamespace="http://melvedex.com/", ResponseNamespace="http://melvedex.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetClientURL(string _strClientName, string _strEnvironmentName) {
            
            return AttemptGetClientURL(_strClientName, _strEnvironmentName);
        }

        /// <summary>
        /// Every exception is traced and turned into null, including the first failure that
        /// InternalInvoke rethrows after all addresses fail.
        /// </summary>
        private string AttemptGetClientURL(string _strClientName, string _strEnvironmentName)
        {
            try
            {
            object[] results = InternalInvoke("GetClientURL", new object[] {
                        _strClientName,
                        _strEnvironmentName}, TIMEOUT);
                if (results != null && results.Length > 0)
                {
                    return results[0] as string;
                }
                return null;
            }
            catch (Exception e)
            {
                TraceFileHelper.Verbose(e);
                return null;
            }
        }

        public string GetBaseClientURL(string _strClientName, string _strEnvironmentName)
        {
            string strURL = GetClientURL(_strClientName, _strEnvironmentName);


            if (strURL == null)
            {

                return null;
            }

            int i = strURL.IndexOf("/ws/tidata.asmx", StringComparison.InvariantCultureIgnoreCase);
            if (i > 0)
            {
                return strURL.Substring(0, i + 1);
            }
            return strURL;
        }

        private object[] InternalInvoke(string _method, object[] _parameters, int _timeout)
        {
            lock (m_LockObject)
            {
                Timeout = _timeout;

                bool bFound = false;

                int iTry = 0;
                Exception e = null;
                object [] results = null;
                // Stops at the first address whose first result is non-null. With an empty list,
                // nothing is invoked and null is returned.
                while (!bFound && iTry < m_urls.Count)
                {
                    this.Url = m_urls[iTry];

                    try
                    {
                        results = Invoke(_method, _parameters);
                        // A null first result counts as a miss. An empty array throws here and is
                        // handled like any other failure.
                        if (results != null && results[0] != null)
                        {
                            bFound = true;
                            lock (m_LockObject)
                            {
                                // Moves the working address to the front, so [A, B, C] with B
                                // succeeding becomes [B, A, C]. The nested lock is already held by
                                // this thread and does not block.
                                m_urls.RemoveAt(iTry);
                                m_urls.Insert(0, Url);
                            }
                        }
                        else
                        {
                            TraceFileHelper.Warning("Was not able to run method {0} at url {1} with params {2}", _method, Url, _parameters.Aggregate((o, j) => { return (o != null ? o.ToString() : null) + " " + (j != null ? j.ToString() : null); }));
                            iTry++;
                        }
                    }
                    catch (Exception exp)
                    {
                        // Keeps only the first exception, so the caller sees why the first address
                        // failed.
                        if (e == null)
                        {
                            e = exp;
                        }
                        iTry++;
                    }
                }
                // If every address returned a null result without throwing, nothing is thrown and
                // the last results are returned.
                if (!bFound && e != null)
                {
                    throw e;
                }
                return results;
            }
        }

        /// <summary>
        /// A proxy address for Url that differs from Url means requests go through a proxy. In that
        /// case the default proxy is set if none is set yet, and both get default credentials when
        /// a 407 comes back.
        /// </summary>
        private void TestForProxy()
        {
            bool bPotentialProxy = false;
            try
            {
                if (WebRequest.DefaultWebProxy.GetProxy(new Uri(Url)).ToString() != Url) //The multiconnect url was reported as the proxy
                {
                    bPotentialProxy = true;
                }

                if (bPotentialProxy)
                {
                    //test for proxy, set default credentials
                    if (Proxy == null)
                    {
                        Proxy = WebRequest.DefaultWebProxy;
                    }

                    if (RequiresAuthentication())
                    {
                        Credentials = CredentialCache.DefaultCredentials;
                        Proxy.Credentials = CredentialCache.DefaultCredentials;
                    }    
                }
                else
                {
                    if (RequiresAuthentication())
                    {
                        Credentials = CredentialCache.DefaultCredentials;
                    }
                }
            }
            catch (Exception)
            {
            }                   
        }

        /// <summary>
        /// Opens Url with a throwaway WebClient. Success returns false, only an HTTP 407 Proxy
        /// Authentication Required returns true, and any other failure returns false.
        /// </summary>
        private bool RequiresAuthentication()
        {
            using (WebClient webClient = new WebClient ())
                try
                {
                    using (webClient.OpenRead (this.Url))
                        return false;
                }
                catch (WebException webException)
                { 
                    // The cast gives null for a non-HTTP response, and the is check then
                    // short-circuits before StatusCode is read.
                    using (var response = (HttpWebResponse) webException.Response)
                        if (webException.Response is HttpWebResponse && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                            return true;
                }
                catch{}
            return false;
        }
    }
}
