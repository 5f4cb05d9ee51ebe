// Stand-in for Android.Content.ComponentName of Mono.Android: names an activity or service; here
// by its managed type.
using System;

namespace Android.Content
{
    public sealed class ComponentName : Java.Lang.Object
    {
        private readonly Type _type;

        public ComponentName(Context context, Type type)
        {
            _type = type;
        }

        public string ClassName
        {
            get { return _type.FullName; }
        }
    }
}
