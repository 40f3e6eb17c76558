/*
 * Turns three hu bit masks into display data for one win. Init clears its lists, reads pattern
 * flags from hutype0 and hutype1, and picks one pattern by priority. It adds that pattern's name
 * to huname, its label to hufanshu and its additive fan to jiafanshu; tian hu and di hu also add a
 * x4 entry to chengfanshu. zongfanshu is the sum of jiafanshu multiplied by every chengfanshu
 * entry. GetHuName joins huname with the daigen count and the huway label into one string, so Init
 * must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameHuRet
{
    public List<string> huname = new List<string>();
    public List<string> hufanshu = new List<string>();
    public List<int> jiafanshu = new List<int>();
    public List<int> chengfanshu = new List<int>();
    /// <summary>
    /// Set by the chosen pattern branch or by tian hu and di hu. Several patterns share 0, and it
    /// keeps its old value when no branch runs.
    /// </summary>
    public int HuPaiTyp = -1;   //胡牌牌型
    /// <summary>
    /// Init resets zongfanshu before adding to it, so reusing the object across hands starts each
    /// total from zero.
    /// </summary>
    public int winfan;      
    public int zongfanshu;
    public string[] userNames = new string[4];
    /// <summary>
    /// Init changes this only when one of the ZIMO, DIANPAO, GANGKAI, GANGPAO or QIANGGANG bits is
    /// set in hutype1; otherwise the previous value, initially 1, stays. daigen likewise keeps its
    /// value when no GENG bit is set.
    /// </summary>
    public int huway = 1;       //胡牌方式 1点炮 2自摸 3杠开 4杠炮 5抢杠
    public byte daigen = 0;         //几根
    public byte losecount = 0;         //几个输家
    public int caifubeilv = 0;  //财神倍率
    public int fangjiandijin;   //场上底金，就是 特殊牌的番数
    #region 番数标识
    /// <summary>
    /// Init tests HFO_PPH and HFO_QIDUI against hutype0, TIAN_HU against both masks, and the shape,
    /// long, way and gen bits against hutype1.
    /// </summary>
    const long HFO_WIN = 0x8000;			// 胡牌
    const long HFO_QIDUI = 0x0080;			// 七对
    const long HFO_PPH = 0x0004;            // 碰碰胡
    const long HFO_PH = 0x0001;				// 品胡

    //胡类型1
    const long YINGHU = 0x80000000;             //硬胡
    const long ZIMO = 0x40000000;               //自摸
    const long DIANPAO = 0x20000000;            //点炮
    const long GANGKAI = 0x10000000;            //杠开
    const long HAIDILAO = 0x08000000;           //海底捞
    const long QIANGGANG = 0x04000000;          //抢杠胡
    const long BUHUA = 0x02000000;              //补花
    const long MENQING = 0x01000000;            //门清


    const long HFO_19 = 0x00800000;             //全带幺九
    const long HFO_JYS = 0x00400000;            //将一色
    const long LONG1 = 0x00200000;              //龙七对
    const long LONG2 = 0x00100000;              //双龙七对
    const long LONG3 = 0x00080000;              //三龙七对
    const long GENG1 = 0x00040000;              //1跟
    const long GENG2 = 0x00020000;              //2跟
    const long GENG3 = 0x00010000;              //3跟
    const long TIAN_HU = 32768L;                //天胡
    const long DI_HU = 16384L;                  //地胡
    const long GANGPAO = 8192;                  //杠炮
    const long HFO_QYS = 0x01;					// 清一色
    #endregion
    /// <summary>
    /// hutype0 yields at most one of peng peng hu, qi dui and tian hu, taking the first match in
    /// that order. hutype1 yields either quan dai yao or jiang yi se (quan dai yao checked first),
    /// the highest long count, and qing yi se.
    /// </summary>
    public void Init(long hutype0, long hutype1, long hutype2)
    {
        huname.Clear();
        hufanshu.Clear();
        jiafanshu.Clear();
        chengfanshu.Clear();
        zongfanshu = 0;
        bool isppenghu = false;
        bool isqidui = false;
        bool istianhu = false;
        bool isquandaiyao = false;
        bool isjiangyise = false;
        byte longqidui = 0;
        bool isqingyise = false;
        if ((hutype0 & HFO_PPH) > 0)    //碰碰胡
        {
            isppenghu = true;
        }
        else if ((hutype0 & HFO_QIDUI) > 0)    //七对
        {
            isqidui = true;
        }
        else if ((hutype0 & TIAN_HU) > 0)
        {
            istianhu = true;
        }
        if ((hutype1 & HFO_19) > 0)
        {
            isquandaiyao = true;
        }
        else if ((hutype1 & HFO_JYS) > 0)
        {
            // isjiangyise is set here and read by the jiangyise branches below.
            isjiangyise = true;
        }
        // The highest long count wins; for example, LONG3 and LONG1 both set gives 3.
        if ((hutype1 & LONG3) > 0)
        {
            longqidui = 3;
        }
        else if ((hutype1 & LONG2) > 0)
        {
            longqidui = 2;
        }
        else if ((hutype1 & LONG1) > 0)
        {
            longqidui = 1;
        }
        if ((hutype1 & HFO_QYS) > 0)
        {
            isqingyise = true;
        }
        // These read hutype1, not the hutype0 bit behind istianhu, and add a multiplier instead of
        // additive fan.
        if ((hutype1 & TIAN_HU) > 0)
        {
            HuPaiTyp = 0;
            huname.Add(GameString.cnString.Hu_TianHu);
            hufanshu.Add("x4");
            chengfanshu.Add(4);
        }
        else if ((hutype1 & DI_HU) > 0)
        {
            HuPaiTyp = 0;
            huname.Add(GameString.cnString.Hu_DiHu);
            hufanshu.Add("x4");
            chengfanshu.Add(4);
        }
        // The first matching bit decides; for example, ZIMO and GANGKAI together give 2.
        if ((hutype1 & ZIMO) > 0)
        {
            huway = 2;
        }
        else if ((hutype1 & DIANPAO) > 0)
        {
            huway = 1;
        }
        else if ((hutype1 & GANGKAI) > 0)
        {
            huway = 3;
        }
        else if ((hutype1 & GANGPAO) > 0)
        {
            huway = 4;
        }
        else if ((hutype1 & QIANGGANG) > 0)
        {
            huway = 5;
        }
        if ((hutype1 & GENG3) > 0)
        {
            daigen = 3;
        }
        else if ((hutype1 & GENG2) > 0)
        {
            daigen = 2;
        }
        else if ((hutype1 & GENG1) > 0)
        {
            daigen = 1;
        }

        // Pattern priority is peng peng hu, then quan dai yao without qi dui, then qi dui, then
        // tian hu. At most one of these branches adds to jiafanshu.
        if (isppenghu)                                    //碰碰胡
        {
            // Within peng peng hu, qing yi se is checked before jiang yi se. Both score 8 fan, and
            // the plain form scores 2.
            if (isqingyise)                                  //清一色碰碰胡
            {
                HuPaiTyp = 1;
                huname.Add(GameString.cnString.Hu_QingDuiZi);
                hufanshu.Add("8" + GameString.cnString.Sf_fan);
                jiafanshu.Add(8);
            }
            else if (isjiangyise)                            //将一色碰碰胡
            {
                HuPaiTyp = 2;
                huname.Add(GameString.cnString.Hu_JiangDuiZi);
                hufanshu.Add("8" + GameString.cnString.Sf_fan);
                jiafanshu.Add(8);
            }
            else
            {
                HuPaiTyp = 3;
                huname.Add(GameString.cnString.Hu_PengPengHu);
                hufanshu.Add("2" + GameString.cnString.Sf_fan);
                jiafanshu.Add(2);
            }
        }
        else if (isquandaiyao && !isqidui)                   //全带幺九
        {
            // Quan dai yao with qidui skips this branch and is handled in the qidui branch below.
            if (!isqidui)
            {
                //全带幺九分数
                HuPaiTyp = 0;
                huname.Add(GameString.cnString.Hu_QuanDaiYao);
                hufanshu.Add("4" + GameString.cnString.Sf_fan);
                jiafanshu.Add(4);
            }
        }
        else if (isqidui)                                   //七对子胡牌
        {
            // Qi dui subcases run in this order: qing yi se (16, 32, 64 or 128 fan for 0 to 3
            // long), jiang yi se, quan dai yao, then plain long counts.
            if (isqingyise)                                //清一色七对子
            {
                if (longqidui == 0)
                {
                    HuPaiTyp = 4;
                    huname.Add(GameString.cnString.Hu_QingQiDui);
                    hufanshu.Add("16" + GameString.cnString.Sf_fan);
                    jiafanshu.Add(16);
                }
                else if (longqidui == 1)
                {
                    HuPaiTyp = 5;
                    huname.Add(GameString.cnString.Hu_QingLongQiDui);
                    hufanshu.Add("32" + GameString.cnString.Sf_fan);
                    jiafanshu.Add(32);
                }
                else if (longqidui == 2)
                {
                    HuPaiTyp = 6;
                    huname.Add(GameString.cnString.Hu_QingYiSe + GameString.cnString.Hu_Shuanglong + GameString.cnString.Hu_QiDui);
                    hufanshu.Add("64" + GameString.cnString.Sf_fan);
                    jiafanshu.Add(64);
                }
                else if (longqidui == 3)
                {
                    HuPaiTyp = 7;
                    huname.Add(GameString.cnString.Hu_QingYiSe + GameString.cnString.Hu_Sanlong + GameString.cnString.Hu_QiDui);
                    hufanshu.Add("128" + GameString.cnString.Sf_fan);
                    jiafanshu.Add(128);
                }
            }
            else if (isjiangyise)                        //将一色七对子
            {
                // A single long falls to the else branch and scores as plain jiang qi dui, 32 fan.
                if (longqidui == 2)
                {
                    HuPaiTyp = 0;
                    huname.Add(GameString.cnString.Hu_JiangYiSe + GameString.cnString.Hu_Shuanglong + GameString.cnString.Hu_QiDui);
                    hufanshu.Add("64" + GameString.cnString.Sf_fan);
                    jiafanshu.Add(64);
                }
                else if (longqidui == 3)
                {
                    HuPaiTyp = 0;
                    huname.Add(GameString.cnString.Hu_JiangYiSe + GameString.cnString.Hu_Sanlong + GameString.cnString.Hu_QiDui);
                    hufanshu.Add("128" + GameString.cnString.Sf_fan);
                    jiafanshu.Add(128);
                }
                else
                {
                    HuPaiTyp = 0;
                    huname.Add(GameString.cnString.Hu_JiangQiDui);
                    hufanshu.Add("32" + GameString.cnString.Sf_fan);
                    jiafanshu.Add(32);
                }
            }
            else if (isquandaiyao)
            {
                HuPaiTyp = 0;
                huname.Add(GameString.cnString.Hu_YaoJiuQiDui);
                hufanshu.Add("128" + GameString.cnString.Sf_fan);
                jiafanshu.Add(128);
            }
            else if (longqidui == 1)
            {
                HuPaiTyp = 8;
                huname.Add(GameString.cnString.Hu_LongQiDui);
                hufanshu.Add("8" + GameString.cnString.Sf_fan);
                jiafanshu.Add(8);
            }
            else if (longqidui == 2)
            {
                HuPaiTyp = 9;
                huname.Add(GameString.cnString.Hu_Shuanglong + GameString.cnString.Hu_QiDui);
                hufanshu.Add("16" + GameString.cnString.Sf_fan);
                jiafanshu.Add(16);
            }
            else if (longqidui == 3)
            {
                HuPaiTyp = 10;
                huname.Add(GameString.cnString.Hu_Sanlong + GameString.cnString.Hu_QiDui);
                hufanshu.Add("32" + GameString.cnString.Sf_fan);
                jiafanshu.Add(32);
            }
            else
            {
                HuPaiTyp = 11;
                huname.Add(GameString.cnString.Hu_QiDui);
                hufanshu.Add("4" + GameString.cnString.Sf_fan);
                jiafanshu.Add(4);
            }
        }
        else if (istianhu)
        {
            // Reached only when hutype0 carried TIAN_HU without the peng peng hu or qi dui bits
            // and quan dai yao is not set. Qing yi se then scores 4 fan; otherwise pi hu scores 1.
            if (isqingyise)
            {
                HuPaiTyp = 12;
                huname.Add(GameString.cnString.Hu_QingYiSe);
                string tofan = "4" + GameString.cnString.Sf_fan;
                hufanshu.Add(tofan);
                jiafanshu.Add(4);
            }
            else
            {
                HuPaiTyp = 13;
                huname.Add(GameString.cnString.Hu_PiHu);
                string tofan = "1" + GameString.cnString.Sf_fan;
                hufanshu.Add(tofan);
                jiafanshu.Add(1);
            }
        }
        // Worked case: hutype0 with HFO_QIDUI, and hutype1 with HFO_QYS, LONG1 and TIAN_HU, gives
        // jiafanshu [32] and chengfanshu [4], so zongfanshu = 32 * 4 = 128.
        foreach (var item in jiafanshu)
        {
            zongfanshu += item;
        }
        foreach (var item in chengfanshu)
        {
            zongfanshu *= item;
        }
    }

    /// <summary>
    /// Each non-empty name gets a leading space, and Trim removes the first one. The daigen text is
    /// formatted with the count, and huway 1 adds no label.
    /// </summary>
    public string GetHuName()
    {
        string rerstr = string.Empty;
        foreach (var item in huname)
        {
            if (!item.Equals(string.Empty))
                rerstr += " " + item;
        }
        if (daigen > 0)
            rerstr += string.Format(GameString.cnString.sf_daigen, daigen);
        if (huway == 2)
            rerstr += " " + GameString.cnString.Sf_zimo;
        else if (huway == 3)
            rerstr += " " + GameString.cnString.sf_gangkai;
        else if (huway == 4)
            rerstr += " " + GameString.cnString.sf_gangpao;
        else if (huway == 5)
            rerstr += " " + GameString.cnString.Hu_QiangGang;
        return rerstr.Trim();
    }
}
