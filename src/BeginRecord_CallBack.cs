/// <summary>
/// Callers receive the state value as given; only 10 is documented as success.
/// </summary>
public delegate void BeginRecord_CallBack(int state); //开始录音 state 10成功
