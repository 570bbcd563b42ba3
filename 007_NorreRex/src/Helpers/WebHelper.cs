using System.Net;
using System.Web;

namespace NorreRex.Helpers
{
    public static class WebHelper
    {
        /// <summary>
        /// Sends a HEAD request to the address; true when it answers with a success code. Network
        /// errors are thrown to the caller.
        /// </summary>
        public static bool tryConnection(string _url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
            request.Method = "HEAD";
            request.Timeout = Config.GetIntegerValue(Enums.ConfigNames.ConnectionTestTimeout, 10000);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                return (int)response.StatusCode < 400;
            }
        }

        /// <summary>
        /// The client's address: the first X-Forwarded-For entry when a proxy sent one, else the
        /// connection's address.
        /// </summary>
        public static string GetRemoteIP(HttpRequest _request)
        {
            string forwarded = _request.Headers["X-Forwarded-For"];
            if (!string.IsNullOrEmpty(forwarded))
                return forwarded.Split(',')[0].Trim();
            return _request.UserHostAddress;
        }
    }
}
