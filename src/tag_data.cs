/// <summary>
/// Pairs an id with a name.
/// </summary>
public class tag_data
{
	public string id;

	public string name;
}
