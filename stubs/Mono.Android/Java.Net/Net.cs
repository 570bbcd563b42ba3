// Stands in for Java.Net.URLEncoder (Mono.Android): form encoding (UTF-8).
namespace Java.Net
{
    public static class URLEncoder
    {
        public static string Encode(string s) => Encode(s, "UTF-8");
        public static string Encode(string s, string enc) => System.Web.HttpUtility.UrlEncode(s, System.Text.Encoding.GetEncoding(enc)).Replace("(", "%28").Replace(")", "%29").Replace("!", "%21").Replace("*", "*");
    }
}
