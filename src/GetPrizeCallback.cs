/// <summary>
/// Handler signature with result code and text, prize type and day number.
/// </summary>
public delegate void GetPrizeCallback(int result, string resultdesc, int prizetype, int daynum); //领奖结果
