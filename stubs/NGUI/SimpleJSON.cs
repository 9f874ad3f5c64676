// Stand-in for the SimpleJSON parser: reads a document and hands the parsing on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        JsonElement element;
        bool exists;

        JSONNode(JsonElement element, bool exists)
        {
            this.element = element;
            this.exists = exists;
        }

        public static JSONNode Parse(string text)
        {
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                return new JSONNode(document.RootElement.Clone(), true);
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                bool found = exists && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength();
                return found ? new JSONNode(element[index], true) : new JSONNode(default(JsonElement), false);
            }
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonElement child = default(JsonElement);
                bool found = exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child);
                return found ? new JSONNode(child, true) : new JSONNode(default(JsonElement), false);
            }
        }

        public int Count
        {
            // An object counts as 0 here, whereas SimpleJSON's JSONObject gives the number of its
            // keys.
            get { return exists && element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
        }

        /// <summary>The text of a string or number; empty when missing.</summary>
        public string Value
        {
            get
            {
                if (!exists)
                {
                    return string.Empty;
                }
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText();
            }
        }

        public int AsInt
        {
            get
            {
                int result;
                return int.TryParse(Value, out result) ? result : 0;
            }
        }
    }
}
