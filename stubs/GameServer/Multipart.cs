// Part of the game server stand-in: reads a multipart/form-data body into the request's fields; a file
// part's bytes go in as Latin-1 text (one char a byte), under the part's name.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

static class Multipart
{
    public static void Read(string contentType, Stream body, NameValueCollection fields)
    {
        string boundary = "--" + Regex.Match(contentType, "boundary=\"?([^\";]+)").Groups[1].Value;
        MemoryStream all = new MemoryStream();
        body.CopyTo(all);
        string text = Encoding.Latin1.GetString(all.ToArray());
        foreach (string part in text.Split(boundary))
        {
            int head = part.IndexOf("\r\n\r\n");
            if (head < 0)
                continue;
            Match name = Regex.Match(part.Substring(0, head), "name=\"?([^\";\r\n]+)");
            string value = part.Substring(head + 4);
            if (value.EndsWith("\r\n"))
                value = value.Substring(0, value.Length - 2);
            if (!part.Substring(0, head).Contains("filename"))
                value = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(value));
            fields.Add(name.Groups[1].Value, value);
        }
    }
}
