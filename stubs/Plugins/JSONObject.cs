// Small working replacement of the JSONObject plug-in (JSON tree: parse with System.Text.Json, print compact JSON).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// A JSON value: NULL, STRING, NUMBER, OBJECT (keys + list), ARRAY (list), BOOL or BAKED (raw text).
/// Strings are held decoded in <see cref="str"/> and escaped by ToString, so any string added with
/// AddField comes back unchanged after printing and parsing. (The plug-in kept strings in their
/// escaped form; ParseUser's own escaping of Settings before AddField and its removal of
/// backslashes after reading still give back the same Settings text here.)
/// Text that is empty or not valid JSON gives a NULL object; parsing never throws.
/// </summary>
public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL, BAKED }

    public Type type = Type.NULL;
    public List<JSONObject> list;
    public List<string> keys;
    public string str;
    public float n;
    public bool b;

    public JSONObject()
    {
    }

    public JSONObject(Type t)
    {
        type = t;
        if (t == Type.OBJECT || t == Type.ARRAY)
        {
            Container(t);
        }
    }

    public JSONObject(string str) : this(str, -2, false, false)
    {
    }

    /// <summary>
    /// maxDepth below 0 means no limit; with a limit, deeper objects and arrays are kept as BAKED
    /// raw text when storeExcessLevels is set and left out otherwise. strict rejects comments and
    /// trailing commas.
    /// </summary>
    public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict)
    {
        if (string.IsNullOrWhiteSpace(str))
        {
            return;
        }
        var options = new JsonDocumentOptions
        {
            AllowTrailingCommas = !strict,
            CommentHandling = strict ? JsonCommentHandling.Disallow : JsonCommentHandling.Skip
        };
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(str, options))
            {
                Read(doc.RootElement, maxDepth < 0 ? int.MaxValue : maxDepth, storeExcessLevels);
            }
        }
        catch (JsonException)
        {
            type = Type.NULL;
        }
    }

    private void Read(JsonElement e, int depth, bool storeExcess)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; n = (float)e.GetDouble(); break;
            case JsonValueKind.True:
            case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
            case JsonValueKind.Object:
            case JsonValueKind.Array:
                if (depth < 0)
                {
                    type = Type.BAKED;
                    str = e.GetRawText();
                    break;
                }
                bool isObject = e.ValueKind == JsonValueKind.Object;
                var members = isObject
                    ? e.EnumerateObject().Select(p => new KeyValuePair<string, JsonElement>(p.Name, p.Value))
                    : e.EnumerateArray().Select(v => new KeyValuePair<string, JsonElement>(null, v));
                Container(isObject ? Type.OBJECT : Type.ARRAY);
                foreach (KeyValuePair<string, JsonElement> member in members)
                {
                    bool nested = member.Value.ValueKind == JsonValueKind.Object || member.Value.ValueKind == JsonValueKind.Array;
                    if (!nested || depth > 0 || storeExcess)
                    {
                        var child = new JSONObject();
                        child.Read(member.Value, depth - 1, storeExcess);
                        keys?.Add(member.Key);
                        list.Add(child);
                    }
                }
                break;
        }
    }

    /// <summary>Turns this object into an empty OBJECT or ARRAY.</summary>
    private void Container(Type t)
    {
        type = t;
        list = new List<JSONObject>();
        keys = t == Type.OBJECT ? new List<string>() : null;
    }

    public int Count
    {
        get { return list == null ? -1 : list.Count; }
    }

    /// <summary>The field's value, or null when there is no such field.</summary>
    public JSONObject this[string key]
    {
        get { return GetField(key); }
    }

    public JSONObject this[int index]
    {
        get { return list[index]; }
    }

    public bool HasField(string name)
    {
        return keys != null && keys.Contains(name);
    }

    public JSONObject GetField(string name)
    {
        int index = keys == null ? -1 : keys.IndexOf(name);
        return index < 0 ? null : list[index];
    }

    public void AddField(string name, string val) => AddField(name, new JSONObject(Type.STRING) { str = val });

    public void AddField(string name, int val) => AddField(name, new JSONObject(Type.NUMBER) { n = val });

    public void AddField(string name, float val) => AddField(name, new JSONObject(Type.NUMBER) { n = val });

    public void AddField(string name, bool val) => AddField(name, new JSONObject(Type.BOOL) { b = val });

    /// <summary>A NULL object becomes an OBJECT; an ARRAY keeps its type and only gets the value.</summary>
    public void AddField(string name, JSONObject obj)
    {
        if (type == Type.NULL)
        {
            Container(Type.OBJECT);
        }
        keys?.Add(name);
        list.Add(obj ?? new JSONObject());
    }

    /// <summary>A NULL object becomes an ARRAY.</summary>
    public void Add(JSONObject obj)
    {
        if (type == Type.NULL)
        {
            Container(Type.ARRAY);
        }
        list.Add(obj ?? new JSONObject());
    }

    public void Add(string val) => Add(new JSONObject(Type.STRING) { str = val });

    public void Add(int val) => Add(new JSONObject(Type.NUMBER) { n = val });

    public void Add(float val) => Add(new JSONObject(Type.NUMBER) { n = val });

    public void Add(bool val) => Add(new JSONObject(Type.BOOL) { b = val });

    /// <summary>Compact JSON text; a string added as null prints as "".</summary>
    public override string ToString()
    {
        var sb = new StringBuilder();
        Print(sb);
        return sb.ToString();
    }

    private void Print(StringBuilder sb)
    {
        switch (type)
        {
            case Type.STRING: PrintString(sb, str); break;
            case Type.NUMBER: sb.Append(n.ToString("R", CultureInfo.InvariantCulture)); break;
            case Type.BOOL: sb.Append(b ? "true" : "false"); break;
            case Type.BAKED: sb.Append(str); break;
            case Type.OBJECT:
            case Type.ARRAY:
                sb.Append(type == Type.OBJECT ? '{' : '[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    if (type == Type.OBJECT)
                    {
                        PrintString(sb, keys[i]);
                        sb.Append(':');
                    }
                    list[i].Print(sb);
                }
                sb.Append(type == Type.OBJECT ? '}' : ']');
                break;
            default: sb.Append("null"); break;
        }
    }

    private static void PrintString(StringBuilder sb, string s)
    {
        sb.Append('"').Append(JsonEncodedText.Encode(s ?? string.Empty, JavaScriptEncoder.UnsafeRelaxedJsonEscaping).Value).Append('"');
    }
}
