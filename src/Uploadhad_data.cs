/// <summary>
/// Stored album picture: its id and the player's charm (jfen) after the upload.
/// </summary>
public class Uploadhad_data
{
    public string id;
    public string jfen;
}
