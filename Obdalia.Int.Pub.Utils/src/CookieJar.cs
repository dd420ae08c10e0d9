/*
 * Collects the cookies of one request into a name-to-value dictionary, either by parsing the raw
 * Cookie header of a WebHeaderCollection or by copying an HttpCookieCollection. Lookups then
 * either throw on a miss or report it. Each constructor fills the dictionary once, and no member
 * shown here changes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Net;

namespace Obdalia.Int.Pub.Utils
{
    public class CookieJar
    {
        private const string EX_COOKIE_NOT_FOUND = "{0} cookie not found.";
        private const string EX_NO_COOKIES = "No cookies were passed into the request.";

        private const string COOKIES_KEY = "Cookie";

        /// <summary>
        /// Keys use the default comparer, so names are case-sensitive; when a name repeats, the
        /// first value seen is kept.
        /// </summary>
        private IDictionary<string, string> _cookieDictionary = new Dictionary<string, string>();

        public CookieJar(WebHeaderCollection requestHeaders)
        {
            // A request with no Cookie header is rejected outright rather than producing an empty
            // jar.
            if (!requestHeaders.AllKeys.Contains(COOKIES_KEY))
            {
                throw new Exception(EX_NO_COOKIES);
            }

            string cookies = requestHeaders[COOKIES_KEY];
            ParseCookieString(cookies);
        }

        public CookieJar(HttpCookieCollection cookies)
        {
            ParseCookieCollection(cookies);
        }

        /// <summary>
        /// Throws when the name is absent; use TryGetCookie where a missing cookie is expected.
        /// </summary>
        public string GetCookie(string sCookieName)
        {
            string cookieValue;

            bool keyFound = _cookieDictionary.TryGetValue(sCookieName, out cookieValue);
            if (!keyFound)
            {
                throw new Exception(string.Format(EX_COOKIE_NOT_FOUND, sCookieName));
            }

            return cookieValue;
        }

        public bool TryGetCookie(string sCookieName, out string sCookieValue)
        {
            return _cookieDictionary.TryGetValue(sCookieName, out sCookieValue);
        }

        private void ParseCookieString(string sCookieString)
        {
            // Both "; " and ";" act as separators, so "a=1; b=2" and "a=1;b=2" give the same
            // pairs; the empty piece after a trailing ';' has no '=' and is dropped.
            foreach (string cookiePair in sCookieString.Split(new string[] { "; ", ";" }, StringSplitOptions.None))
            {
                int splitPosition = cookiePair.IndexOf('=');
                if (splitPosition < 0)
                {
                    continue;
                }
                // A pair with no '=' makes IndexOf return -1, so such a pair is skipped.
                // Example: "id=42" splits at 2 into key "id" and value
                // "42"; only the first '=' separates, so "t=a=b" gives value "a=b".
                string key = cookiePair.Substring(0, splitPosition);
                string value = cookiePair.Substring(splitPosition + 1, cookiePair.Length - splitPosition - 1);

                if (!_cookieDictionary.ContainsKey(key))
                {
                    _cookieDictionary.Add(key, value);
                }
            }
        }

        private void ParseCookieCollection(HttpCookieCollection cookies)
        {
            foreach (var key in cookies.AllKeys)
            {
                // A name listed more than once in the collection is added only once, as in the
                // header parser.
                if (!_cookieDictionary.ContainsKey(key))
                {
                    _cookieDictionary.Add(key, cookies[key].Value);
                }
            }
        }

    }
}
