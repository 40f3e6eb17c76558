/// <summary>
/// One ranking row inside RankListNew; UIFrmPaiHang copies its uid, nick and str into RankStore.
/// </summary>
public class dateInfo
{
	public string uid;

	public string nick;

	public string str;
}
