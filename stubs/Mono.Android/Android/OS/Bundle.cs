// Stand-in for Android.OS.Bundle and Android.OS.IParcelable of Mono.Android: values kept by key.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
    }

    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        /// <summary>
        /// A null key makes the puts, ContainsKey and Remove throw ArgumentNullException in this
        /// stub, unlike Android's Bundle, which accepts a null key.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public int Size()
        {
            return _values.Count;
        }

        public bool ContainsKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public ICollection<string> KeySet()
        {
            return _values.Keys;
        }

        public void Remove(string key)
        {
            _values.Remove(key);
        }

        public void PutAll(Bundle bundle)
        {
            foreach (var pair in bundle._values)
                _values[pair.Key] = pair.Value;
        }

        public void PutString(string key, string value)
        {
            _values[key] = value;
        }

        public void PutInt(string key, int value)
        {
            _values[key] = value;
        }

        public void PutLong(string key, long value)
        {
            _values[key] = value;
        }

        public void PutBoolean(string key, bool value)
        {
            _values[key] = value;
        }

        public void PutParcelable(string key, IParcelable value)
        {
            _values[key] = value;
        }

        public void PutParcelableArray(string key, IParcelable[] value)
        {
            _values[key] = value;
        }

        public string GetString(string key)
        {
            return Get<string>(key, null);
        }

        public string GetString(string key, string defaultValue)
        {
            return Get<string>(key, null) ?? defaultValue;
        }

        public int GetInt(string key)
        {
            return Get(key, 0);
        }

        public int GetInt(string key, int defaultValue)
        {
            return Get(key, defaultValue);
        }

        public long GetLong(string key)
        {
            return Get(key, 0L);
        }

        public long GetLong(string key, long defaultValue)
        {
            return Get(key, defaultValue);
        }

        public bool GetBoolean(string key)
        {
            return Get(key, false);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return Get(key, defaultValue);
        }

        public IParcelable GetParcelable(string key)
        {
            return Get<IParcelable>(key, null);
        }

        public IParcelable[] GetParcelableArray(string key)
        {
            return Get<IParcelable[]>(key, null);
        }

        /// <summary>
        /// A missing key, or a value of another kind, gives the default, as Android's getters do.
        /// </summary>
        private T Get<T>(string key, T defaultValue)
        {
            object value;
            return key != null && _values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }
    }
}
