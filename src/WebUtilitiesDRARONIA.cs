/*
 * Builds a URL query string from a name-value collection, with the keys sorted.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Specialized;

namespace obvalor
{
    public class WebUtilitiesDRARONIA
    {
        public WebUtilitiesDRARONIA()
        {
        }

        public static string queryStringFromQueryTermsDictionary(NameValueCollection termsDictionary)
        {
            string queryString = "?";

            ArrayList keysArr = new ArrayList(termsDictionary.Keys);
            keysArr.Sort();

            foreach (string key in keysArr)
            {
                // Values go in as they are, with no URL encoding, and every term ends in &. For
                // example, keys b=2 and a=1 give "?a=1&b=2&"; an empty collection gives "?".
                string formattedTerm = string.Format("{0}={1}&", key, termsDictionary[key]);
                queryString += formattedTerm;
            }

            return queryString;
        }
    }
}
