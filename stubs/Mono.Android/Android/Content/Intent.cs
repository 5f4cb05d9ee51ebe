// Stand-in for Android.Content.Intent of Mono.Android: an action or a component (here the managed
// type of the activity or service), flags and extras.
using System;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Intent keeps its action, component type, flags and extras in fields and a Bundle.
    /// ActivityFlags holds only three of Android's flags, and there is no data URI, type or
    /// category beyond the CategoryDefault constant.
    /// </summary>
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        private readonly Bundle _extras = new Bundle();
        private string _action;
        private Type _componentType;
        private ActivityFlags _flags;

        public Intent()
        {
        }

        public Intent(string action)
        {
            _action = action;
        }

        /// <summary>
        /// The context is ignored; Android takes its package name for the component.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            _componentType = type;
        }

        public string Action
        {
            get { return _action; }
        }

        /// <summary>
        /// Stand-in only: the managed type of the activity or service the intent names, if any.
        /// </summary>
        public Type ComponentType
        {
            get { return _componentType; }
        }

        public ActivityFlags Flags
        {
            get { return _flags; }
            set { _flags = value; }
        }

        /// <summary>
        /// The extras (the live bundle, unlike Android's copy).
        /// </summary>
        public Bundle Extras
        {
            get { return _extras; }
        }

        public Intent SetAction(string action)
        {
            _action = action;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            _flags |= flags;
            return this;
        }

        public bool HasExtra(string name)
        {
            return _extras.ContainsKey(name);
        }

        public Intent PutExtra(string name, string value)
        {
            _extras.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            _extras.PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            _extras.PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            _extras.PutParcelable(name, value);
            return this;
        }

        public Intent PutExtra(string name, IParcelable[] value)
        {
            _extras.PutParcelableArray(name, value);
            return this;
        }

        public string GetStringExtra(string name)
        {
            return _extras.GetString(name);
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return _extras.GetInt(name, defaultValue);
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return _extras.GetBoolean(name, defaultValue);
        }

        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return (Java.Lang.Object)_extras.GetParcelable(name);
        }

        public IParcelable[] GetParcelableArrayExtra(string name)
        {
            return _extras.GetParcelableArray(name);
        }
    }
}
