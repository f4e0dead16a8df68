using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

/// <summary>
/// JSON text to and from plain values: an object becomes a CDict, an array an object[], a
/// whole number an int (or long when it does not fit), any other number a double.
/// </summary>
public static class CJsonHelper
{
    /// <summary>
    /// Input may have trailing commas and comments. Strict JSON parses the same way.
    /// </summary>
    private static readonly JsonDocumentOptions s_options = new JsonDocumentOptions
    {
        AllowTrailingCommas = true,
        CommentHandling = JsonCommentHandling.Skip
    };

    public static object Load(string json)
    {
        // Null or empty text gives null rather than an exception.
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        // The document is disposed when this block ends. Its elements are invalid after that, so
        // ToValue copies everything into plain values first.
        using (JsonDocument doc = JsonDocument.Parse(json.Trim().TrimStart('\uFEFF'), s_options))
        {
            return ToValue(doc.RootElement);
        }
    }

    /// <summary>
    /// Null when the text is empty or its root is not an object.
    /// </summary>
    public static CDict LoadCDict(string json)
    {
        return Load(json) as CDict;
    }

    private static object ToValue(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                CDict dict = new CDict();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    dict[p.Name] = ToValue(p.Value);
                }
                return dict;
            case JsonValueKind.Array:
                object[] array = new object[e.GetArrayLength()];
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                {
                    array[i++] = ToValue(item);
                }
                return array;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                int intValue;
                long longValue;
                // Example: 42 gives an int, 3000000000 gives a long, and 1.0 or 1e40 gives a
                // double.
                if (e.TryGetInt32(out intValue))
                    return intValue;
                if (e.TryGetInt64(out longValue))
                    return longValue;
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            // JSON null, and any other kind, becomes null.
            default:
                return null;
        }
    }

    public static string Save(object value)
    {
        StringBuilder sb = new StringBuilder();
        Write(sb, value);
        return sb.ToString();
    }

    private static void Write(StringBuilder sb, object value)
    {
        if (value == null)
        {
            sb.Append("null");
        }
        else if (value is string || value is char || value is Enum)
        {
            WriteString(sb, value.ToString());
        }
        else if (value is bool)
        {
            sb.Append((bool)value ? "true" : "false");
        }
        else if (value is IFormattable)
        {
            // Invariant culture keeps '.' as the decimal point whatever the machine locale.
            sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
        }
        else if (value is IDictionary)
        {
            IDictionary dict = (IDictionary)value;
            sb.Append('{');
            bool first = true;
            foreach (DictionaryEntry entry in dict)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                WriteString(sb, entry.Key.ToString());
                sb.Append(':');
                Write(sb, entry.Value);
            }
            sb.Append('}');
        }
        else if (value is IEnumerable)
        {
            sb.Append('[');
            bool first = true;
            foreach (object item in (IEnumerable)value)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                Write(sb, item);
            }
            sb.Append(']');
        }
        else
        {
            // Any other value is written as its ToString text in quotes.
            WriteString(sb, value.ToString());
        }
    }

    private static void WriteString(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ')
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else
                        sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }
}
