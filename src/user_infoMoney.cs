/// <summary>
/// Status and info strings with an infoMoney payload that is created up front.
/// </summary>
public class user_infoMoney
{
	public string status;

	public string info;

	public infoMoney data = new infoMoney();
}
