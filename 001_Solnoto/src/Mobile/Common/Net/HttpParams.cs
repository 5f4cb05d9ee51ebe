/*
 * Collects query parameters in the order they are added and renders them as one escaped query
 * string. Because it has Add and is enumerable, it also supports collection-initializer syntax,
 * and enumeration gives back the raw, unescaped pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Common.Net
{
    /// <summary>
    /// Query parameters; ToString gives the query string, "?a=1&amp;b=2", to append to an endpoint.
    /// </summary>
    public class HttpParams : IEnumerable<KeyValuePair<string, string>>
    {
        /// <summary>
        /// A list rather than a dictionary, so duplicate keys are kept and each is written out:
        /// adding a=1 then a=2 gives ?a=1&amp;a=2.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _parameters = new List<KeyValuePair<string, string>>();

        public void Add(string key, string value)
        {
            _parameters.Add(new KeyValuePair<string, string>(key, value));
        }

        public override string ToString()
        {
            // With no parameters the result is empty, so appending it to an endpoint adds no stray
            // "?".
            if (_parameters.Count == 0)
                return string.Empty;
            // Keys and values are percent-escaped, and a null value becomes empty: Add("q", null)
            // gives ?q=.
            return "?" + string.Join("&", _parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return _parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
