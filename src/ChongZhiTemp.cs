/// <summary>
/// Holds the tip texts and the Toval multiplier that UIFrmpay_finish loads from XML and reads when
/// it builds its result screen.
/// </summary>
public class ChongZhiTemp
{
	/// <summary>
	/// UIFrmpay_finish replaces this shared instance whole after each XML load; a fresh instance
	/// has Toval 0, which makes that frame run the load.
	/// </summary>
	public static ChongZhiTemp chongzhitemp = new ChongZhiTemp();

	public string Gift;

	public string Tip;

	public string Tip2;

	public long Toval;
}
