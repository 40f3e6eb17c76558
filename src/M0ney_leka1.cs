/// <summary>
/// Status-only reply with no data payload.
/// </summary>
public class M0ney_leka1
{
	public string status;

	public string info;
}
