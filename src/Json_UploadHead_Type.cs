/// <summary>
/// Head upload reply (URL_UplpadHead): reg "0" ok, picName the stored picture.
/// </summary>
public class Json_UploadHead_Type
{
    public string reg;
    public string msg;
    public string picName;

    public int regInt { get { return int.Parse(reg); } }
}
