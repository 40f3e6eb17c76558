/// 特效下标，0-8 各有一个对象池（EffectHelper.Awake）
public enum EffectNameIndex
{
    Chi,        //吃
    Peng,       //碰
    Gang,       //杠
    Ting,       //听
    Hu,         //胡
    Zimo,       //自摸
    Fangpao,    //放炮
    Huang,      //荒庄
    CurrPai,    //当前打出的牌
    /// <summary>
    /// None is 9, one past the pooled indexes.
    /// </summary>
    None        //无特效
}
