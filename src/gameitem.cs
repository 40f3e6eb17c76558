/// <summary>
/// Pairs an id and a count with a gameid reference.
/// </summary>
public class gameitem
{
	public int id;

	public int num;

	public gameid item;
}
