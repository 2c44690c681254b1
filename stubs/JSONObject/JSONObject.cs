// Stand-in for the JSONObject class of the network messages: a JSON value (object, array, string, number, bool, null) built field by field or parsed from text, written by ToString. Parsing and writing are System.Text.Json's.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	/// <summary>
	/// An ArrayList whose foreach gives JSONObject items.
	/// </summary>
	public class JSONList : ArrayList
	{
		public new IEnumerator<JSONObject> GetEnumerator()
		{
			foreach (object o in (ArrayList)this)
				yield return (JSONObject)o;
		}
	}

	private Type type;
	private List<string> keys = new List<string>();
	public JSONList list = new JSONList();
	public string str;
	public double n;
	public bool b;

	public JSONObject() : this(Type.OBJECT) {}

	public JSONObject(Type _type)
	{
		type = _type;
	}

	public JSONObject(string _json)
	{
		using (JsonDocument doc = JsonDocument.Parse(_json))
		{
			set(doc.RootElement);
		}
	}

	private JSONObject(JsonElement e)
	{
		set(e);
	}

	private void set(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				type = Type.OBJECT;
				foreach (JsonProperty p in e.EnumerateObject())
					AddField(p.Name, new JSONObject(p.Value));
				break;
			case JsonValueKind.Array:
				type = Type.ARRAY;
				foreach (JsonElement item in e.EnumerateArray())
					Add(new JSONObject(item));
				break;
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
			case JsonValueKind.True: type = Type.BOOL; b = true; break;
			case JsonValueKind.False: type = Type.BOOL; b = false; break;
			default: type = Type.NULL; break;
		}
	}

	/// <summary>
	/// Unlike the library, this neither skips a null item nor turns a non-array into an array.
	/// </summary>
	public void Add(JSONObject _obj)
	{
		list.Add(_obj);
	}

	public void AddField(int _val)
	{
		Add(new JSONObject(Type.NUMBER) { n = _val });
	}

	public void AddField(string _name, string _val)
	{
		AddField(_name, new JSONObject(Type.STRING) { str = _val });
	}

	public void AddField(string _name, int _val)
	{
		AddField(_name, new JSONObject(Type.NUMBER) { n = _val });
	}

	public void AddField(string _name, bool _val)
	{
		AddField(_name, new JSONObject(Type.BOOL) { b = _val });
	}

	/// <summary>
	/// Unlike the library, the type stays as it is, so fields added to a non-object are not
	/// written.
	/// </summary>
	public void AddField(string _name, JSONObject _obj)
	{
		keys.Add(_name);
		list.Add(_obj);
	}

	public bool HasField(string _name)
	{
		return keys.Contains(_name);
	}

	public JSONObject GetField(string _name)
	{
		int i = keys.IndexOf(_name);
		return i < 0 ? null : (JSONObject)list[i];
	}

	public JSONObject this[string _name]
	{
		get { return GetField(_name); }
	}

	public override string ToString()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
			{
				write(writer);
			}
			return Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	private void write(Utf8JsonWriter writer)
	{
		switch (type)
		{
			case Type.OBJECT:
				writer.WriteStartObject();
				for (int i = 0; i < keys.Count; i++)
				{
					writer.WritePropertyName(keys[i]);
					((JSONObject)list[i]).write(writer);
				}
				writer.WriteEndObject();
				break;
			case Type.ARRAY:
				writer.WriteStartArray();
				foreach (JSONObject o in list)
					o.write(writer);
				writer.WriteEndArray();
				break;
			case Type.STRING:
				if (str == null) writer.WriteNullValue(); else writer.WriteStringValue(str);
				break;
			case Type.NUMBER: writer.WriteNumberValue(n); break;
			case Type.BOOL: writer.WriteBooleanValue(b); break;
			default: writer.WriteNullValue(); break;
		}
	}
}
