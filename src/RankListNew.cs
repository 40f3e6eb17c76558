/// <summary>
/// Holds user_rowno, a type string and an array of dateInfo rows; UIFrmPaiHang matches type against
/// its tab index plus one.
/// </summary>
public class RankListNew
{
	public string user_rowno;

	public dateInfo[] list;

	public string type;
}
