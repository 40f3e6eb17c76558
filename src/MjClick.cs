/// <summary>
/// Handlers get the tile itself, so they can read PaiVal and Owner directly.
/// </summary>
public delegate void MjClick(Majiang pai, int way); //麻将点击 way 0点击 1移入 2移出
