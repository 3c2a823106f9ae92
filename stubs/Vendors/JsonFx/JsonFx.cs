// Stand-in for the JSON library (Pathfinding.Serialization.JsonFx): reads and writes through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx
{
    public class JsonDeserializationException : Exception
    {
        public JsonDeserializationException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class JsonReader
    {
        readonly string m_json;

        public JsonReader(string json)
        {
            m_json = json;
        }

        public object Deserialize(Type type)
        {
            try
            {
                // A JSON object read as type object comes back as a Newtonsoft JObject here, where
                // JsonFx gives a Dictionary<string, object>.
                return JsonConvert.DeserializeObject(m_json, type);
            }
            catch (JsonException e)
            {
                throw new JsonDeserializationException(e.Message, e);
            }
        }
    }

    /// <summary>
    /// Public fields and properties in declaration order, compact, null members left out.
    /// </summary>
    public class JsonWriter
    {
        static readonly JsonSerializerSettings sm_settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
        readonly StringBuilder m_output;

        public JsonWriter(StringBuilder output)
        {
            m_output = output;
        }

        public void Write(object value)
        {
            m_output.Append(Serialize(value));
        }

        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None, sm_settings);
        }

        public static string SerializeDictionaryStrict(Dictionary<string, string> dictionary)
        {
            return JsonConvert.SerializeObject(dictionary, Formatting.None);
        }
    }
}
