// Part of the game server stand-in: JSON text for the web and push replies.
using System.Text;

static class JsonText
{
    public static string Text(string s)
    {
        return System.Text.Json.JsonSerializer.Serialize(s, new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }

    // A flat object of string fields.
    public static string Object(params string[] pairs)
    {
        StringBuilder sb = new StringBuilder("{");
        for (int i = 0; i < pairs.Length; i += 2)
            sb.Append(i > 0 ? "," : "").Append(Text(pairs[i])).Append(':').Append(Text(pairs[i + 1]));
        return sb.Append('}').ToString();
    }

    // A flat object whose values are JSON already.
    public static string Raw(params string[] pairs)
    {
        StringBuilder sb = new StringBuilder("{");
        for (int i = 0; i < pairs.Length; i += 2)
            sb.Append(i > 0 ? "," : "").Append(Text(pairs[i])).Append(':').Append(pairs[i + 1]);
        return sb.Append('}').ToString();
    }

    public static string Array(System.Collections.Generic.IEnumerable<string> items)
    {
        return "[" + string.Join(",", items) + "]";
    }
}
