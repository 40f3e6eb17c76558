using System.Collections.Generic;

/// <summary>
/// Recommendation reply (URL_TuijianDIZ).
/// </summary>
public class Json_tuijianYIyuan
{
    public string status;
    public string info;
    public List<Json_antuiji> data;
}
