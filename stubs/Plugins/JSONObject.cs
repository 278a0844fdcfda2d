// Small working replacement of the JSONObject plug-in (JSON tree: parse with System.Text.Json, print compact JSON).
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

/// <summary>
/// A JSON value: NULL, STRING, NUMBER, OBJECT (keys + list), ARRAY (list) or BOOL.
/// Strings are held decoded in <see cref="str"/> and escaped by ToString, so any string added with
/// AddField comes back unchanged after printing and parsing. (The plug-in kept strings in their
/// escaped form; ParseUser's own escaping of Settings before AddField and its removal of
/// backslashes after reading still give back the same Settings text here.)
/// Text that is empty or not valid JSON gives a NULL object; parsing never throws.
/// </summary>
public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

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

    /// <summary>Comments and trailing commas are allowed, and there is no depth limit.</summary>
    public JSONObject(string str)
    {
        if (string.IsNullOrWhiteSpace(str))
        {
            return;
        }
        var options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(str, options))
            {
                Read(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            type = Type.NULL;
        }
    }

    /// <summary>
    /// The plug-in's depth limit and strict mode are not kept: the one caller asks for no limit
    /// (-2) and non-strict parsing, which is what the one-argument form does.
    /// </summary>
    public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict) : this(str)
    {
    }

    private void Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
            case JsonValueKind.Number: type = Type.NUMBER; n = (float)e.GetDouble(); break;
            case JsonValueKind.True:
            case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
            case JsonValueKind.Object:
                Container(Type.OBJECT);
                foreach (JsonProperty member in e.EnumerateObject())
                {
                    keys.Add(member.Name);
                    list.Add(Parsed(member.Value));
                }
                break;
            case JsonValueKind.Array:
                Container(Type.ARRAY);
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Parsed(item));
                }
                break;
        }
    }

    private static JSONObject Parsed(JsonElement e)
    {
        var child = new JSONObject();
        child.Read(e);
        return child;
    }

    /// <summary>Turns this object into an empty OBJECT or ARRAY.</summary>
    private void Container(Type t)
    {
        type = t;
        list = new List<JSONObject>();
        keys = t == Type.OBJECT ? new List<string>() : null;
    }

    /// <summary>The field's value, or null when there is no such field.</summary>
    public JSONObject this[string key]
    {
        get { return GetField(key); }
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

    /// <summary>A NULL object becomes an OBJECT.</summary>
    public void AddField(string name, JSONObject obj)
    {
        if (type == Type.NULL)
        {
            Container(Type.OBJECT);
        }
        keys.Add(name);
        list.Add(obj);
    }

    /// <summary>A NULL object becomes an ARRAY.</summary>
    public void Add(JSONObject obj)
    {
        if (type == Type.NULL)
        {
            Container(Type.ARRAY);
        }
        list.Add(obj);
    }

    public void Add(string val) => Add(new JSONObject(Type.STRING) { str = val });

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
