// Stand-in for MiniJSON's JSON: JsonDecode gives JsonHash for objects, ArrayList for arrays, string, double, bool or null; JsonEncode writes them back. Parsing and writing are System.Text.Json's.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class JSON
	{
		public static object JsonDecode(string json)
		{
			// Malformed text throws JsonException here; MiniJSON's JsonDecode gives null instead.
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				return toValue(doc.RootElement);
			}
		}

		public static string JsonEncode(object value)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
				{
					write(writer, value);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static object toValue(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JsonHash hash = new JsonHash();
					foreach (JsonProperty p in e.EnumerateObject())
						hash[p.Name] = toValue(p.Value);
					return hash;
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(toValue(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		private static void write(Utf8JsonWriter writer, object value)
		{
			if (value == null)
				writer.WriteNullValue();
			else if (value is string)
				writer.WriteStringValue((string)value);
			else if (value is bool)
				writer.WriteBooleanValue((bool)value);
			else if (value is IDictionary)
			{
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					writer.WritePropertyName(entry.Key.ToString());
					write(writer, entry.Value);
				}
				writer.WriteEndObject();
			}
			else if (value is IEnumerable)
			{
				writer.WriteStartArray();
				foreach (object item in (IEnumerable)value)
					write(writer, item);
				writer.WriteEndArray();
			}
			else
				writer.WriteNumberValue(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}
