// Stand-in for Android.Content.IntentFilter of Mono.Android: the actions (and data types) a
// broadcast receiver or activity takes.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();
        private readonly List<string> _dataTypes = new List<string>();

        public IntentFilter()
        {
        }

        public IntentFilter(string action)
        {
            AddAction(action);
        }

        public void AddAction(string action)
        {
            if (!_actions.Contains(action))
                _actions.Add(action);
        }

        public bool HasAction(string action)
        {
            return action != null && _actions.Contains(action);
        }

        /// <summary>
        /// A MIME type such as "text/plain" or "text/*"; one without a slash is malformed.
        /// </summary>
        public void AddDataType(string type)
        {
            if (type == null || type.IndexOf('/') <= 0 || type.EndsWith("/", StringComparison.Ordinal))
                throw new MalformedMimeTypeException(type);
            if (!_dataTypes.Contains(type))
                _dataTypes.Add(type);
        }

        public bool HasDataType(string type)
        {
            return type != null && _dataTypes.Contains(type);
        }

        public class MalformedMimeTypeException : Java.Lang.Exception
        {
            public MalformedMimeTypeException(string name)
                : base(name)
            {
            }
        }
    }
}
