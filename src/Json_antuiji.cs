/// <summary>
/// One recommended button/game: button_type picks the button, visable "Y" shows it, pic is an image url.
/// </summary>
public class Json_antuiji
{
    public string name;
    public string pic;
    public string link;
    public string visable;
    public string fexe;
    public string act;
    public string button_type;
}
