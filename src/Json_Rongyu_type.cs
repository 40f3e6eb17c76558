using System.Collections.Generic;

/// <summary>
/// Match honour list reply (Url_Rongjilv).
/// </summary>
public class Json_Rongyu_type
{
    public List<Rongyu> data;
}
