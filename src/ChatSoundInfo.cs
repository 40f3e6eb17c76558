/// <summary>
/// Who sent a voice message (3_11); passed along with the sound download.
/// </summary>
public class ChatSoundInfo
{
    public int uid;
    public int site;
    public byte autoplay;
    public string nick = string.Empty;
}
