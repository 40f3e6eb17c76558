using System.Collections.Generic;

/// <summary>
/// Grabbed red packets reply (URL_SDHongBao).
/// </summary>
public class Json_YSHong_Type
{
    public List<YSHong> data;
}
