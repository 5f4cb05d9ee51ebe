// Stand-in for the Java boxes of Mono.Android (java.lang.Boolean, Java arrays) that
// Java.Lang.Object's conversions make from managed values; not public, so that it cannot collide
// with System names in files that import both System and Java.Lang.
using System;

namespace Java.Lang
{
    internal sealed class BoxedValue : Object
    {
        public BoxedValue(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        /// <summary>
        /// The managed value of a Java object converted back; a ClassCastException when it holds
        /// another kind of value, as a Java cast would throw.
        /// </summary>
        public static object Unbox(Object javaObject, Type type)
        {
            if (javaObject == null)
            {
                if (type.IsValueType)
                    throw new NullPointerException();
                return null;
            }
            var boxed = javaObject as BoxedValue;
            if (boxed == null || !type.IsInstanceOfType(boxed.Value))
                throw new ClassCastException(javaObject.GetType().Name + " cannot be cast to " + type.Name);
            return boxed.Value;
        }

        /// <summary>
        /// A managed item as the Java object an adapter hands out: a Java object as it is, a
        /// string as a java.lang.String, anything else boxed.
        /// </summary>
        public static Object ToJava(object value)
        {
            if (value == null)
                return null;
            var javaObject = value as Object;
            if (javaObject != null)
                return javaObject;
            var text = value as string;
            if (text != null)
                return new String(text);
            return new BoxedValue(value);
        }

        public override bool Equals(object obj)
        {
            var other = obj as BoxedValue;
            return other != null && Equals(other.Value, Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            if (Value is bool)
                return (bool)Value ? "true" : "false";
            return Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
