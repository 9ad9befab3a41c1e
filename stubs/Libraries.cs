// Stand-ins for what the scripts import besides the engine: Standard Assets' BlurOptimized (a
// MonoBehaviour with nothing of its own) and SimpleJSON, which hands the parsing on to
// System.Text.Json.
using System.Text.Json;

namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : UnityEngine.MonoBehaviour { }
}

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement);
	}

	public class JSONNode
	{
		readonly JsonElement element;

		internal JSONNode(JsonElement element) { this.element = element; }

		public JSONNode this[string aKey] => new JSONNode(element.GetProperty(aKey));

		public JSONNode this[int aIndex] => new JSONNode(element[aIndex]);

		public int Count => element.GetArrayLength();

		// A string's value, or the text of a number or any other value.
		public static implicit operator string(JSONNode d) =>
			d.element.ValueKind == JsonValueKind.String ? d.element.GetString() : d.element.GetRawText();
	}
}
