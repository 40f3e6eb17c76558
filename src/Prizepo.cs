/// <summary>
/// Pairs a dhk string with one Moneyitme record.
/// </summary>
public class Prizepo
{
	public string dhk;

	public Moneyitme prizePo;
}
