/// <summary>
/// Album picture upload reply (URL_reUserHeadImg).
/// </summary>
public class Json_Uploadhad_New_tpye
{
    public string status;
    public string info;
    public Uploadhad_data data;
}
