// Stand-in for the MiniJSON library: JSON text to and from Hashtable, ArrayList, double, string,
// bool and null. Parsing and writing are handed to System.Text.Json.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

public class MiniJSON
{
	/// <summary>The decoded value, or null for text that is not JSON.</summary>
	public static object jsonDecode(string json)
	{
		try {
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Decode(doc.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Decode(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable h = new Hashtable();
			foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Decode(p.Value);
			return h;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray()) list.Add(Decode(item));
			return list;
		case JsonValueKind.Number:
			return e.GetDouble();
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}

	public static string jsonEncode(object value)
	{
		MemoryStream stream = new MemoryStream();
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
			Encode(writer, value);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static void Encode(Utf8JsonWriter w, object value)
	{
		if (value == null) {
			w.WriteNullValue();
		} else if (value is string s) {
			w.WriteStringValue(s);
		} else if (value is bool b) {
			w.WriteBooleanValue(b);
		} else if (value is IDictionary dict) {
			w.WriteStartObject();
			foreach (DictionaryEntry entry in dict) {
				w.WritePropertyName(entry.Key.ToString());
				Encode(w, entry.Value);
			}
			w.WriteEndObject();
		} else if (value is IEnumerable items) {
			w.WriteStartArray();
			foreach (object item in items) Encode(w, item);
			w.WriteEndArray();
		} else {
			// Any value that is not null, a string, a bool, a dictionary or a list is read as a
			// number, so one that does not convert throws here, where MiniJSON's jsonEncode gives
			// null for a value it cannot write.
			w.WriteNumberValue(System.Convert.ToDouble(value, CultureInfo.InvariantCulture));
		}
	}
}
