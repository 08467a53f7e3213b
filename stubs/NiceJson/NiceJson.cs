// Stand-in for the NiceJson library: JSON text read into nodes (object, array, plain value) through
// System.Text.Json, with NiceJson's key lookup and conversions to int and bool.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace NiceJson
{
    public abstract class JsonNode
    {
        /// <summary>Only an object has keys; any other node gives null.</summary>
        public virtual JsonNode this[string key]
        {
            get { return null; }
        }

        public virtual bool ContainsKey(string key)
        {
            return false;
        }

        /// <summary>Throws JsonException on text that is not JSON.</summary>
        public static JsonNode ParseJsonString(string jsonString)
        {
            using (JsonDocument doc = JsonDocument.Parse(jsonString))
            {
                return fromElement(doc.RootElement);
            }
        }

        static JsonNode fromElement(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        obj.Add(p.Name, fromElement(p.Value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    return new JsonArray();
                case JsonValueKind.String:
                    return new JsonBasic(e.GetString());
                case JsonValueKind.Number:
                    // Whole numbers are int, or long past int's range; others decimal (double past its range).
                    int i;
                    long l;
                    decimal d;
                    if (e.TryGetInt32(out i)) return new JsonBasic(i);
                    if (e.TryGetInt64(out l)) return new JsonBasic(l);
                    if (e.TryGetDecimal(out d)) return new JsonBasic(d);
                    return new JsonBasic(e.GetDouble());
                case JsonValueKind.True:
                    return new JsonBasic(true);
                case JsonValueKind.False:
                    return new JsonBasic(false);
                default:
                    return new JsonBasic(null);
            }
        }

        /// <summary>A plain value's value; an object or array has none (the cast below throws).</summary>
        static object valueOf(JsonNode node)
        {
            return node is null ? null : ((JsonBasic)node).ValueObject;
        }

        public static implicit operator int(JsonNode node) { return Convert.ToInt32(valueOf(node), CultureInfo.InvariantCulture); }
        public static implicit operator bool(JsonNode node) { return Convert.ToBoolean(valueOf(node), CultureInfo.InvariantCulture); }
    }

    /// <summary>A string, number, true/false or null.</summary>
    public class JsonBasic : JsonNode
    {
        public readonly object ValueObject;

        public JsonBasic(object value)
        {
            ValueObject = value;
        }
    }

    public class JsonObject : JsonNode
    {
        readonly Dictionary<string, JsonNode> values = new Dictionary<string, JsonNode>();

        /// <summary>Throws KeyNotFoundException for a missing key.</summary>
        public override JsonNode this[string key]
        {
            get { return values[key]; }
        }

        public override bool ContainsKey(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, JsonNode value)
        {
            values[key] = value;
        }
    }

    /// <summary>The game reads no array's items, so none are kept.</summary>
    public class JsonArray : JsonNode
    {
    }
}
