using System.Net;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NorreRex.Controllers
{
    public class WindowsCookieController
    {
        /// <summary>
        /// Asks WinINet to include HttpOnly cookies, which are otherwise left out of the result.
        /// </summary>
        const int INTERNET_COOKIE_HTTPONLY = 0x2000; 

        [DllImport(@"wininet.dll", SetLastError = true)]
        public static extern bool InternetGetCookieEx(
            string url,
            string cookieName,
            StringBuilder cookieData,
            ref int size,
            Int32 dwFlags,
            IntPtr lpReserved);

        public static CookieContainer GetUriCookieContainer(Uri uri)
        {
            CookieContainer cookies = null;
            // Starting buffer of 131072 characters; on failure the API may report the size it
            // needs.
            int datasize = 8192 * 16;
            StringBuilder cookieData = new StringBuilder(datasize);
            if (!InternetGetCookieEx(uri.ToString(), null, cookieData, ref datasize, INTERNET_COOKIE_HTTPONLY , IntPtr.Zero))   
            {
                // A negative size cannot be allocated, so give up.
                if (datasize < 0)
                    return null;
                // Allocate stringbuilder large enough to hold the cookie
                cookieData = new StringBuilder(datasize);
                if (!InternetGetCookieEx(uri.ToString(), null, cookieData, ref datasize, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
                {
                    return null;
                }
            }
            // A successful call with no cookies leaves the result null rather than an empty
            // container.
            if (cookieData.Length > 0)
            {
                cookies = new CookieContainer();
                // WinINet separates cookies with ';' but SetCookies expects ','.
                cookies.SetCookies(uri, cookieData.ToString().Replace(';', ','));
            }
            return cookies;


        }
    }
}
