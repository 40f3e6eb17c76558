/*
 * Plays a coin-rain effect under a reward message. Either Show overload sets the text, hides
 * earlier coins through clear and starts the CoinRain coroutine, which calls createCoin in
 * batches. createCoin takes sprites from the coinArr pool by index, or clones baseImg to grow the
 * pool. The brainAni flag is shared: CoinRain sets it while it runs, and clear resets it both on
 * show and when hiding finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmGetCoin : UIFrmBase
{
    [SerializeField]
    private UILabel msg;

    [SerializeField]
    private UISprite baseImg;

    [SerializeField]
    private Transform transRoot;  //籌碼父物件

    private bool brainAni;

    private List<UISprite> coinArr = new List<UISprite>();

    public void Show(long coinNum)
    {
        base.Show();
        // {0:N0} adds group separators, e.g. 1234567 becomes "1,234,567" under an English culture.
        msg.text = string.Format(ConstString.Constring.StrGetCoinMoney, (string.Format("{0:N0}", coinNum)));
        clear();
        StartCoroutine(CoinRain());
        GC.Collect();
    }
    public void Show(string PrizeStr)
    {
        base.Show();
        msg.text = PrizeStr;
        clear();
        StartCoroutine(CoinRain());
        GC.Collect();
    }
    public void sm_close_click()
    {
        Hide();
    }

    protected override void hideDone()
    {
        clear();
        base.hideDone();
    }

    /// <summary>
    /// Coins are deactivated rather than destroyed, so the pool keeps its size and later rains
    /// reuse them.
    /// </summary>
    private void clear()
    {
        foreach (var v in coinArr) {
            v.gameObject.SetActive(false);
        }
        brainAni = false;
    }

    /// <summary>
    /// 金币砸下来
    /// </summary>
    private System.Collections.IEnumerator CoinRain()
    {
        // Batches shrink by one coin each round, starting at 15, until 100 coins exist:
        // 15+14+...+7 gives 99, and the tenth batch stops after one coin. Each round the landing
        // height rises by 10 and the spread narrows by 10, so later coins land higher and closer
        // to the centre.
        if (!brainAni) {
            var wrange = 110; //左右距离
            var hval = -80f; //落下高度
            var depth = 10; //显示序
            var count = 15; //每次砸下数量
            brainAni = true;
            var i = 0;
            SoundHelper.Self.PlaySound("getcoin");
            while (brainAni) {
                for (var j = 0; j < count; ++j) {
                    if (i < 100) {
                        var index = i++;
                        createCoin(index, depth, wrange, hval, 0.35f);
                        ++depth;
                        if (i % 5 == 0) {
                            // Yields one frame after every five coins, which spreads creation
                            // across frames.
                            yield return 0;
                        }
                    } else {
                        brainAni = false;
                        yield break;
                    }
                }
                hval += 10;
                wrange -= 10;
                --count;
                yield return 1;
            }
        }
    }

    /// <summary>
    /// 创建某个籌碼
    /// </summary>
    private void createCoin(int index, int depth, float wrange, float hrange, float tm)
    {
        float posx = 0f;
        UISprite coin = null;

        // Indices arrive in order from 0, so a missing pool entry is always the next one, and Add
        // keeps index and list position in step.
        if (index < coinArr.Count) {
            coin = coinArr[index];
        } else {
            coin = Instantiate(baseImg) as UISprite;
            coinArr.Add(coin);
        }
        coin.gameObject.SetActive(true);
        Transform tran = coin.transform;
        // The depth counter grows with each coin, so later coins draw above earlier ones.
        coin.depth = depth;
        tran.parent = transRoot;
        tran.localScale = new Vector3(1, 1, 1);
        tran.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 60));
        TweenPosition tp = TweenPosition.Begin(coin.gameObject, tm, Vector3.zero);
        posx = UnityEngine.Random.Range(-wrange, wrange);

        tp.from = new Vector3(posx, 220f, 0);
        // Each coin falls from y 220 to the batch landing height plus a random offset of -4 to 3,
        // with a random tilt of 0 to 59 degrees. ResetToBeginning restarts the tween when a coin
        // is reused.
        tp.to = new Vector3(posx, hrange + UnityEngine.Random.Range(-4, 4), 0);

        tp.ResetToBeginning();
        tp.PlayForward();
    }
}
