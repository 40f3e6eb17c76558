/// <summary>
/// Handler signature with an operation code, a result code and a text.
/// </summary>
public delegate void EventCaishen(int oper, int ret, string desc); //拜财神结果
