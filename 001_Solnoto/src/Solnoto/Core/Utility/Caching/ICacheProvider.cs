/*
 * Declares a string-keyed object cache with put, get, remove and full reset operations.
 */
namespace Solnoto.Core.Utility.Caching
{
    public interface ICacheProvider
    {
        void Put(string key ,object value);
        object Get(string key);
        void Remove(string key);
        void Reset();
    }
}
