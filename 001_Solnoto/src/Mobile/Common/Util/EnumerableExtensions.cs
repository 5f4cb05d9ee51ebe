using System;
using System.Collections.Generic;

namespace Mobile.Common.Util
{
    /// <summary>
    /// List's ForEach for any sequence (arrays, query results).
    /// </summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}
