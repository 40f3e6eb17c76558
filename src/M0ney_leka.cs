/// <summary>
/// Reply carrying a Prizepo; data is null when the reply omits it.
/// </summary>
public class M0ney_leka
{
	public string status;

	public string info;

	public Prizepo data;
}
