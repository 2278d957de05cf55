// Stand-in for MiniJSON: jsonDecode gives objects as Hashtable, arrays as ArrayList, strings, numbers as
// double, true/false and null, or null for text that isn't JSON. The parsing is System.Text.Json's.
using System.Collections;
using System.Linq;
using System.Text.Json;

public class MiniJSON
{
    public static object jsonDecode(string json)
    {
        try
        {
            using (var document = JsonDocument.Parse(json)) return Value(document.RootElement);
        }
        catch (JsonException) { return null; }
    }

    static object Value(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (var p in e.EnumerateObject()) table[p.Name] = Value(p.Value);
                return table;
            case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(Value).ToList());
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
