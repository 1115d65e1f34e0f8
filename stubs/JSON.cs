// Stand-in for the game's JSON reader (namespace JSON): JSONObject and JSONArray over System.Text.Json.
using System.Text.Json;

namespace JSON
{
	public class JSONObject
	{
		readonly JsonElement element;

		JSONObject(JsonElement element)
		{
			this.element = element;
		}

		/// <summary>
		/// Null when the text is not a JSON object.
		/// </summary>
		public static JSONObject Parse(string text)
		{
			try
			{
				JsonElement root = JsonDocument.Parse(text ?? "").RootElement;
				return root.ValueKind == JsonValueKind.Object ? new JSONObject(root) : null;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public bool ContainsKey(string key)
		{
			return element.TryGetProperty(key, out _);
		}

		public double GetNumber(string key)
		{
			return get(key, JsonValueKind.Number, out JsonElement value) ? value.GetDouble() : 0;
		}

		public string GetString(string key)
		{
			return get(key, JsonValueKind.String, out JsonElement value) ? value.GetString() : null;
		}

		public JSONObject GetObject(string key)
		{
			return get(key, JsonValueKind.Object, out JsonElement value) ? new JSONObject(value) : null;
		}

		public JSONArray GetArray(string key)
		{
			return get(key, JsonValueKind.Array, out JsonElement value) ? new JSONArray(value) : null;
		}

		bool get(string key, JsonValueKind kind, out JsonElement value)
		{
			return element.TryGetProperty(key, out value) && value.ValueKind == kind;
		}
	}

	public class JSONArray
	{
		readonly JsonElement element;

		internal JSONArray(JsonElement element)
		{
			this.element = element;
		}

		public int Length { get { return element.GetArrayLength(); } }

		/// <summary>
		/// The element, whose ToString() gives its JSON text.
		/// </summary>
		public JsonElement this[int index] { get { return element[index]; } }
	}
}
