// Stands in for the MiniJSON plug-in's Json: the same object shapes, read and written with System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long,
        /// other numbers double. Invalid text gives null.
        /// </summary>
        public static object Deserialize(string _json)
        {
            if (null == _json)
                return null;

            try
            {
                using (JsonDocument doc = JsonDocument.Parse(_json))
                {
                    return ToObject(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement _e)
        {
            switch (_e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    foreach (JsonProperty p in _e.EnumerateObject())
                        dic[p.Name] = ToObject(p.Value);
                    return dic;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in _e.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String:
                    return _e.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (_e.TryGetInt64(out l))
                        return l;
                    return _e.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static string Serialize(object _obj)
        {
            MemoryStream stream = new MemoryStream();
            JsonWriterOptions options = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
            {
                Write(writer, _obj);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static void Write(Utf8JsonWriter _w, object _obj)
        {
            // An enum value is written as its number in this stub, while MiniJSON writes it as a
            // string of its name.
            if (null == _obj)
                _w.WriteNullValue();
            else if (_obj is string)
                _w.WriteStringValue((string)_obj);
            else if (_obj is bool)
                _w.WriteBooleanValue((bool)_obj);
            else if (_obj is IDictionary)
            {
                _w.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary)_obj)
                {
                    _w.WritePropertyName(entry.Key.ToString());
                    Write(_w, entry.Value);
                }
                _w.WriteEndObject();
            }
            else if (_obj is IList)
            {
                _w.WriteStartArray();
                foreach (object item in (IList)_obj)
                    Write(_w, item);
                _w.WriteEndArray();
            }
            else if (_obj is Enum || _obj is int || _obj is long || _obj is short || _obj is byte || _obj is sbyte || _obj is ushort || _obj is uint)
                _w.WriteNumberValue(Convert.ToInt64(_obj));
            else if (_obj is ulong)
                _w.WriteNumberValue((ulong)_obj);
            else if (_obj is float)
                _w.WriteNumberValue((float)_obj);
            else if (_obj is double || _obj is decimal)
                _w.WriteNumberValue(Convert.ToDouble(_obj));
            else
                _w.WriteStringValue(Convert.ToString(_obj, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
