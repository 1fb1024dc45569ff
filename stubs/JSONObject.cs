// Stand-in for the JSON library that Localization calls: only the members it reads. The parsing is
// handed on to System.Text.Json; text that is not JSON gives a NULL object.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject {
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<JSONObject> list = new List<JSONObject>();
	public List<string> keys = new List<string>();
	public string str;

	public JSONObject(string text) {
		try {
			using (JsonDocument doc = JsonDocument.Parse(text)) {
				Read(doc.RootElement);
			}
		}
		catch (JsonException) {
		}
	}

	private JSONObject(JsonElement element) {
		Read(element);
	}

	public bool IsString {
		get { return type == Type.STRING; }
	}

	public bool IsArray {
		get { return type == Type.ARRAY; }
	}

	private void Read(JsonElement element) {
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			type = Type.OBJECT;
			foreach (JsonProperty p in element.EnumerateObject()) {
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			foreach (JsonElement item in element.EnumerateArray()) {
				list.Add(new JSONObject(item));
			}
			break;
		case JsonValueKind.String:
			type = Type.STRING;
			str = element.GetString();
			break;
		case JsonValueKind.Number:
			type = Type.NUMBER;
			break;
		case JsonValueKind.True:
		case JsonValueKind.False:
			type = Type.BOOL;
			break;
		}
	}
}
