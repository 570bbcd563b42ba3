/*
 * Reads the Android WebView cookie string for a URL and turns it into System.Net.Cookie objects
 * that are yielded one at a time. A lock serialises the reads, and an empty cookie string yields a
 * single placeholder cookie.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Android.OS;
using NorreRex.Helpers;

namespace seldaVel.Controllers
{
    public class AndroidCookieController
    {
        private readonly object _refreshLock = new object();

        public IEnumerable<Cookie> GetCurrentCookies(string _url)
        {
            // The method is an iterator, so the lock is taken on the first MoveNext and held until
            // enumeration finishes or the enumerator is disposed, not when the method is called.
            lock (_refreshLock)
            {
                TraceFileHelper.Verbose("Loading cookies for {0}", _url);

                var cookieString = Android.Webkit.CookieManager.Instance.GetCookie(_url);

                if (string.IsNullOrWhiteSpace(cookieString))
                {
                    TraceFileHelper.Verbose(string.Format("No cookies found for '{0}'. Exiting.", _url));
                    // Even an empty result yields one placeholder cookie named none with value
                    // none, so callers never get an empty sequence.
                    yield return new Cookie("none","none");
                    yield break;
                }

                // The cookie string has the form "a=1; b=2", so splitting on spaces gives "a=1;"
                // and "b=2".
                var splitCookieString = cookieString.Split(' ');

                foreach (var nameValuePair in splitCookieString.Where(cp => cp.Contains("=")))
                {
                    // Only the first two '=' pieces are used, so "t=x=y" gives the value x.
                    var splitValuePair = nameValuePair.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                    if (splitValuePair.Length < 2)
                    {
                        continue;
                    }

                    // A name is cut at its first colon, and a trailing semicolon is removed from
                    // the value.
                    splitValuePair[0] = splitValuePair[0].Contains(":") ?
                                            splitValuePair[0].Substring(0, splitValuePair[0].IndexOf(":")) :
                                            splitValuePair[0];
                    splitValuePair[1] = splitValuePair[1].EndsWith(";") ?
                                            splitValuePair[1].Substring(0, splitValuePair[1].Length - 1) :
                                            splitValuePair[1];

                    // Path is always / and Domain is set to the whole URL that was passed in.
                    yield return new Cookie() { Name = splitValuePair[0], Value = splitValuePair[1], Path = "/", Domain = _url };
                }

                
            }


        }
        
    }
}
