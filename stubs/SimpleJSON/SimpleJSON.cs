// Replacement for the SimpleJSON plug-in: JSON.Parse and JSONNode, handing parsing on to System.Text.Json.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            try { return new JSONNode(JsonDocument.Parse(text).RootElement); }
            catch (JsonException) { return new JSONNode(null); }
        }
    }

    // A missing key or index gives an empty node: Value "", AsInt 0, Count 0.
    public class JSONNode
    {
        readonly JsonElement? e;

        public JSONNode(JsonElement? e) { this.e = e; }

        JsonValueKind Kind => e?.ValueKind ?? JsonValueKind.Undefined;

        public JSONNode this[string key] =>
            new JSONNode(Kind == JsonValueKind.Object && e.Value.TryGetProperty(key, out var v) ? v : (JsonElement?)null);

        public JSONNode this[int index] =>
            new JSONNode(Kind == JsonValueKind.Array && index >= 0 && index < e.Value.GetArrayLength() ? e.Value[index] : (JsonElement?)null);

        public int Count => Kind == JsonValueKind.Array ? e.Value.GetArrayLength() : Kind == JsonValueKind.Object ? e.Value.EnumerateObject().Count() : 0;

        public string Value =>
            Kind == JsonValueKind.String ? e.Value.GetString() : Kind == JsonValueKind.Undefined || Kind == JsonValueKind.Null ? "" : e.Value.GetRawText();

        public int AsInt => int.TryParse(Value, out var n) ? n : 0;

        public bool AsBool => bool.TryParse(Value, out var b) && b;

        public static implicit operator string(JSONNode node) => node.Value;

        public override string ToString() => Value;
    }
}
