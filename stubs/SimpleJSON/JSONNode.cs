// Stands in for SimpleJSON: JSONNode.Parse, [int], [string] and the string value, parsed by System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement mElement;	// default (Undefined) for a missing index or key
		JSONNode(JsonElement element) { mElement = element; }

		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON)) return new JSONNode(doc.RootElement.Clone());
		}

		public JSONNode this[int aIndex]
		{
			get { return new JSONNode(mElement.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < mElement.GetArrayLength() ? mElement[aIndex] : default(JsonElement)); }
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement child;
				return new JSONNode(mElement.ValueKind == JsonValueKind.Object && mElement.TryGetProperty(aKey, out child) ? child : default(JsonElement));
			}
		}

		// A string gives its text, a number or literal its JSON text, an object or array its JSON; missing gives null.
		public string Value
		{
			get
			{
				switch (mElement.ValueKind)
				{
					case JsonValueKind.Undefined: return null;
					case JsonValueKind.String: return mElement.GetString();
					default: return mElement.GetRawText();
				}
			}
		}

		public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }
		public override string ToString() { return mElement.ValueKind == JsonValueKind.Undefined ? "" : mElement.GetRawText(); }
	}
}
