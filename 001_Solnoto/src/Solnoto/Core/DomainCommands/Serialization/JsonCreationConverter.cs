/*
 * Reads JSON into a polymorphic type in two steps: the subclass's Create picks and builds an empty
 * instance from the loaded JSON object, then the serializer fills that instance from the same
 * object. Writing is switched off, so Json.NET serializes these objects with its default handling.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Solnoto.Core.DomainCommands.Serialization
{
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        protected abstract T Create(Type objectType, JObject jObject);

        /// <summary>
        /// Because this is false, Json.NET never calls WriteJson and writes the object normally
        /// instead.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True for T itself and every type derived from it.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null becomes a null object without calling Create.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Loads the whole object into memory so it can be read twice: once by Create to choose
            // the type and once by Populate.
            var jObject = JObject.Load(reader);

            var target = this.Create(objectType, jObject);

            // A fresh reader over the loaded object lets the serializer copy every JSON property
            // onto the matching settable property of the instance Create returned.
            serializer.Populate(jObject.CreateReader(), target);

            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
