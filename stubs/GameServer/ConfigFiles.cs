// Stand-in for the game's servers: the config files the client's config check (ConfigManage)
// compares and downloads. They come from a folder laid out like src/Resources (its .xml/.txt/.json
// files; key = path without extension, e.g. game/shop); its game/gameconfigver_w gives the master version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

class ConfigFiles
{
    public const string MasterKey = "game/gameconfigver_w";

    public int MasterVer;
    public readonly List<string> Keys = new List<string>();         // fid = index + 1
    readonly Dictionary<string, string> texts = new Dictionary<string, string>();

    public ConfigFiles(string dir)
    {
        if (dir == null)
            return;
        string[] textExt = { ".xml", ".txt", ".json" };
        foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
        {
            if (!textExt.Contains(Path.GetExtension(file).ToLower()))
                continue;
            string rel = Path.GetRelativePath(dir, file).Replace('\\', '/');
            string key = Path.Combine(Path.GetDirectoryName(rel), Path.GetFileNameWithoutExtension(rel)).Replace('\\', '/');
            string text = File.ReadAllText(file);
            if (key == MasterKey)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(text);
                MasterVer = int.Parse(doc.SelectSingleNode("//root").Attributes["ver"].Value);
            }
            else
            {
                Keys.Add(key);
                texts[key] = text;
            }
        }
    }

    public string GetText(int fid)
    {
        return fid >= 1 && fid <= Keys.Count ? texts[Keys[fid - 1]] : null;
    }

    // The elements of a file (none when the folder has not the file).
    public IEnumerable<XmlNode> Nodes(string key, string element)
    {
        if (!texts.ContainsKey(key))
            return Enumerable.Empty<XmlNode>();
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(texts[key]);
        return doc.SelectNodes("//" + element).Cast<XmlNode>();
    }

    // The version the client reads from a file: @ver of the last <root, 0 when the text starts with it or has none.
    // A file that the program deserializes ends with its own element (no <root after it): that element's @ver.
    public int GetVer(string key)
    {
        string text = texts[key];
        int index = text.LastIndexOf("<root");
        if (index == 0)
            return 0;
        try
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(index > 0 ? text.Substring(index) : text);
            int.TryParse(doc.DocumentElement.GetAttribute("ver"), out int ver);
            return ver;
        }
        catch (Exception)
        {
            return 0;
        }
    }

    // The master list: its check URL, where the files are, and each file's version and fid.
    public string MasterXml(string httpRoot)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<root ver=\"" + MasterVer + "\" check=\"" + httpRoot + "check\">");
        sb.Append("<url><u url=\"" + httpRoot + "configfile\"/></url><list>");
        for (int i = 0; i < Keys.Count; i++)
            sb.Append("<f fn=\"" + Keys[i] + "\" ver=\"" + GetVer(Keys[i]) + "\" fid=\"" + (i + 1) + "\"/>");
        sb.Append("</list></root>");
        return sb.ToString();
    }
}
