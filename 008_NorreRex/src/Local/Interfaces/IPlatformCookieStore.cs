/*
 * Abstraction over a platform cookie store that returns the cookies held for a given URL.
 */
using System.Collections.Generic;
using System.Net;

namespace NorreRex.Local.Interfaces
{
    public interface IPlatformCookieStore
    {
        IEnumerable<Cookie> GetCurrentCookies(string _url);
    }
}
