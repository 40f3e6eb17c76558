/// <summary>
/// One achievement value of the player (2_60), id 3 to 10.
/// </summary>
public class achieve
{
    public byte id;
    public int val;
}
