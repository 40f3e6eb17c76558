/// 麻将的颜色状态（Majiang.SetColor / PaiArr.ChangeColor）
public enum MjColor
{
    /// <summary>
    /// ReColor returns unlocked tiles to normal.
    /// </summary>
    normal,     //正常
    active,     //可操作的牌(吃碰杠提示)
    select,     //与选中的牌相同的牌
    unclick     //不能点(变灰)
}
