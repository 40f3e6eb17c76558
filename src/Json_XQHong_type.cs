using System.Collections.Generic;

/// <summary>
/// Red packet details reply (URL_HongBXQ).
/// </summary>
public class Json_XQHong_type
{
    public List<XQHong> data;
}
