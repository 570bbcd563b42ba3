// Stands in for Android.Net.Uri and ConnectivityManager/NetworkInfo (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text ?? ""; }
        /// <summary>
        /// Parse(null) gives a Uri over empty text here, while Android throws a
        /// NullPointerException.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        /// <summary>
        /// Null gives an empty string here, where Android returns null; ! ' ( ) * are escaped,
        /// which Android leaves as they are.
        /// </summary>
        public static string Encode(string s) => System.Uri.EscapeDataString(s ?? "");
        public static string Decode(string s) => System.Uri.UnescapeDataString(s ?? "");
        public static readonly Uri Empty = new Uri("");

        int SchemeEnd => text.IndexOf(':');
        public string Scheme { get { int i = SchemeEnd; return i > 0 && text.Substring(0, i).All(c => char.IsLetterOrDigit(c) || c == '+' || c == '-' || c == '.') ? text.Substring(0, i) : null; } }
        string Rest => Scheme == null ? text : text.Substring(Scheme.Length + 1);
        string WithoutFragment { get { var r = Rest; int h = r.IndexOf('#'); return h >= 0 ? r.Substring(0, h) : r; } }
        public string Authority { get { var r = WithoutFragment; if (!r.StartsWith("//")) return null; r = r.Substring(2); int e = r.IndexOfAny(new[] { '/', '?' }); return Decode(e >= 0 ? r.Substring(0, e) : r); } }
        public string Host { get { var a = Authority; if (a == null) return null; int at = a.LastIndexOf('@'); if (at >= 0) a = a.Substring(at + 1); int c = a.LastIndexOf(':'); return c >= 0 ? a.Substring(0, c) : a; } }
        public int Port { get { var a = Authority; int c = a == null ? -1 : a.LastIndexOf(':'); int p; return c >= 0 && int.TryParse(a.Substring(c + 1), out p) ? p : -1; } }
        string RawPath { get { var r = WithoutFragment; if (r.StartsWith("//")) { int e = r.IndexOfAny(new[] { '/', '?' }, 2); r = e >= 0 ? r.Substring(e) : ""; } int q = r.IndexOf('?'); return q >= 0 ? r.Substring(0, q) : r; } }
        public string Path => Decode(RawPath);
        public string EncodedPath => RawPath;
        public string EncodedQuery { get { var r = WithoutFragment; int q = r.IndexOf('?'); return q >= 0 ? r.Substring(q + 1) : null; } }
        public string Query => EncodedQuery == null ? null : Decode(EncodedQuery);
        public string Fragment { get { int h = text.IndexOf('#'); return h >= 0 ? Decode(text.Substring(h + 1)) : null; } }
        public override string ToString() => text;
        public override bool Equals(object o) => o is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();

        public sealed class Builder : Java.Lang.Object
        {
            string scheme, authority, path = "", query, fragment;
            public Builder() { }
            internal Builder(string text)
            {
                var u = Parse(text); scheme = u.Scheme; authority = u.Authority; path = u.EncodedPath; query = u.EncodedQuery;
                int h = text.IndexOf('#'); fragment = h >= 0 ? text.Substring(h + 1) : null;
            }
            public Builder Scheme(string s) { scheme = s; return this; }
            public Builder Authority(string a) { authority = a; return this; }
            /// <summary>
            /// The path is stored unencoded, unlike Android, which encodes all but '/'; Fragment
            /// below also skips Android's encoding.
            /// </summary>
            public Builder Path(string p) { path = p; return this; }
            public Builder AppendPath(string seg) { path = path.TrimEnd('/') + "/" + Encode(seg); return this; }
            public Builder EncodedPath(string p) { path = p; return this; }
            public Builder Fragment(string f) { fragment = f; return this; }
            /// <summary>
            /// With an authority, path "a" gives "//hosta", where Android would make the path
            /// absolute first.
            /// </summary>
            public Uri Build() => new Uri((scheme != null ? scheme + ":" : "") + (authority != null ? "//" + authority : "") + path + (query != null ? "?" + query : "") + (fragment != null ? "#" + fragment : ""));
            public override string ToString() => Build().ToString();
        }
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1}

    /// <summary>Network state of the host: connected when the machine has a network that is up.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => true;
        public ConnectivityType Type => ConnectivityType.Wifi;
        public string TypeName => "WIFI";
        public NetworkInfoState GetState() => NetworkInfoState.Connected;
    }

    public enum NetworkInfoState { Connecting = 0, Connected = 1, Unknown = 5 }
}
