/*
 * Drives one summon panel, either the prestige panel with free explores (type 0) or the diamond
 * panel (type 1). Init and Refresh pick between a running cooldown, a free-ready state and a paid
 * state. They update the countdown text, free prompt, button effects and the one- and ten-pull
 * cost labels. A once-per-second CountDownTime tick counts the cooldown down and switches the
 * panel to ready at zero. Clicks check the balance where needed and pass a code 0–3 to the page
 * through the VO's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;

public class PubSummonItem : MonoBehaviour
{
    public Text TextLeftTime;
    public Text TextFreePmt;
    public Text TextButtonOne;
    public Text TextButtonTen;
    public Image ImageOneCostIcon;
    public Image ImageTenCostIcon;
    public Image imgBtnOne;
    public Image imgBtnTen;
    public GameObject goExploreOne;
    public GameObject goExploreTen;
    public Text TextHaveSourceCount;
    public GameObject goButtonEffects;
    private PubSummonItemVo mData;
    /// <summary>
    /// Cooldown seconds left, decremented by CountDownTime.
    /// </summary>
    private uint mRefTime;
    /// <summary>
    /// Real time of the last accepted ten-pull click, used to ignore repeats within 2 seconds.
    /// </summary>
    float lastClickTenTime = 0;

    public void Init(PubSummonItemVo vo)
    {
        mData = vo;
        // Handlers are set on each Init; OnDispose removes them.
        EventTriggerManager.SetClickHandler(goExploreOne, OnExplore);
        EventTriggerManager.SetClickHandler(goExploreTen, OnExploreTen);
        // The cost setters read mData.CurItemType, so mData must be assigned first.
        TenNeedMoney = mData.tenNeedMoney;
        OneNeedMoney = mData.oneNeedMoney;
        //type 0 白银
        if (mData.CurItemType == 0)
        {
            TextHaveSourceCount.text = PlayerManager.GetInstance().GetMoney(SourceType.PRESTIGE).ToString();
            string times = string.Empty;
            // Prestige panel: free explores left while cooling down shows a countdown; left and
            // ready shows a zero one-pull cost; none left shows the count in red with the normal
            // price.
            if (mData.ResidueTimes > 0)
            {
                times = mData.ResidueTimes.ToString();
                if (mData.CDTime > 0)
                {
                    // CDTime is in ms; cast to uint then divided, so 200,000 ms gives a 200 s
                    // countdown.
                    mRefTime = (uint)mData.CDTime / 1000;
                    CancelInvoke("CountDownTime");
                    // First tick runs at once, then every second; the CancelInvoke before it keeps
                    // a second countdown from running alongside.
                    InvokeRepeating("CountDownTime", 0, 1);
                    goButtonEffects.SetActive(false);
                    TextFreePmt.gameObject.SetActive(true);
                }
                else
                {
                    TextLeftTime.text = string.Format(Lang.GetUIString(12202), times,mData.TotalTimes);
                    OneNeedMoney = 0;
                    TextFreePmt.gameObject.SetActive(false);
                    goButtonEffects.SetActive(true);
                    // At base building level 2 or lower the button effects stay off even when the
                    // explore is free.
                    if (PlayerData.GetInstance().GetBaseBuildingLevel() <= 2)
                    {
                        goButtonEffects.SetActive(false);
                    }
                }
            }
            else
            {
                OneNeedMoney = mData.oneNeedMoney;
                times = string.Format("<color=#ff2a00>{0}</color>", mData.ResidueTimes);
                TextLeftTime.text = string.Format(Lang.GetUIString(12202), times, mData.TotalTimes);
                TextFreePmt.gameObject.SetActive(false);
                goButtonEffects.SetActive(false);
            }
        }
        //1 钻石
        else if (mData.CurItemType == 1)
        {
            TextHaveSourceCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Diamond).ToString();
            // Diamond panel: a positive cooldown starts a countdown, otherwise the single pull is
            // free and shown as costing 0.
            if (mData.CDTime > 0)
            {
                mRefTime = (uint)mData.CDTime / 1000;
                InvokeRepeating("CountDownTime", 0, 1);
                goButtonEffects.SetActive(false);
            }
            else
            {

                TextLeftTime.text = string.Format(Lang.GetUIString(12203));
                OneNeedMoney = 0;
                TextFreePmt.gameObject.SetActive(false);
                goButtonEffects.SetActive(true);

            }
        }


    }

    private void CountDownTime()
    {
        // mRefTime is unsigned, so this branch runs exactly when it reaches 0.
        if (mRefTime <= 0)
        {
            //0是白银(免费次数) 1是钻石
            if (mData.SourceType == SourceType.PRESTIGE)
            {
                TextLeftTime.text = Lang.GetUIString(12203);
            }
            else
            {
                TextLeftTime.text = string.Format(Lang.GetUIString(12202), mData.ResidueTimes, mData.TotalTimes);
            }
            TextFreePmt.gameObject.SetActive(false);
            CancelInvoke("CountDownTime");
            goButtonEffects.SetActive(true);
            // Once ready, the one-pull costs 0 if free explores remain, else the configured price.
            if (mData.ResidueTimes > 0)
            {
                OneNeedMoney = 0;
            }
            else
            {
                OneNeedMoney = mData.oneNeedMoney;
            }
        }
        else
        {
            // Example: from 200 the immediate first tick shows 199, the tick at 199 s shows 0 and
            // the one at 200 s switches to ready.
            mRefTime -= 1;
            TextLeftTime.text = TimerManager.FormatTimeBySecond(mRefTime);
        }
    }
    private bool ToGray
    {
        set
        {
            if (!value)
            {
                Material grayMat = Util.LoadResource<Material>("Materials/ImageGray");
                if (grayMat != null)
                {
                    imgBtnOne.material = grayMat;
                }
            }
            else
            {
                imgBtnOne.material = null;
            }
        }
    }

    /// <summary>
    /// Types are checked independently: 0 and 2 carry the new free count and cooldown in ms for the
    /// prestige and diamond panels; 1 and 3 only redraw the ten-pull cost and balance.
    /// </summary>
    public void Refresh(int type, int times = 0, long time = 0)
    {
        //免费探索
        if (type == 0)
        {
            // Prestige: free explores with a cooldown restart the countdown at full price; free
            // explores without one mark the pull free; none left shows the count and normal price.
            if (times > 0)
            {
                if (time > 0)
                {
                    mData.CDTime = time;
                    mRefTime = (uint)mData.CDTime / 1000;
                    CancelInvoke("CountDownTime");
                    InvokeRepeating("CountDownTime", 0, 1);
                    goButtonEffects.SetActive(false);
                    TextFreePmt.gameObject.SetActive(true);
                    OneNeedMoney = mData.oneNeedMoney;
                }
                else
                {
                    TextLeftTime.text = Lang.GetUIString(12203);
                    TextFreePmt.gameObject.SetActive(false);
                    goButtonEffects.SetActive(true);
                    OneNeedMoney = 0;
                }
            }
            else
            {
                TextLeftTime.text = string.Format(Lang.GetUIString(12202), times, mData.TotalTimes);
                TextFreePmt.gameObject.SetActive(false);
                goButtonEffects.SetActive(false);
                OneNeedMoney = mData.oneNeedMoney;

            }
            TextHaveSourceCount.text = PlayerManager.GetInstance().GetMoney(SourceType.PRESTIGE).ToString();
        }
        if (type == 1)
        {
            TenNeedMoney = mData.tenNeedMoney;
            TextHaveSourceCount.text = PlayerManager.GetInstance().GetMoney(SourceType.PRESTIGE).ToString();
        }
        //钻石探索
        if (type == 2)
        {
            // Diamond: a positive cooldown restarts the countdown at full price, otherwise the
            // ready text is shown.
            if (time > 0)
            {
                mData.CDTime = time;
                mRefTime = (uint)mData.CDTime / 1000;
                CancelInvoke("CountDownTime");
                InvokeRepeating("CountDownTime", 0, 1);
                goButtonEffects.SetActive(false);
                TextFreePmt.gameObject.SetActive(true);
                OneNeedMoney = mData.oneNeedMoney;
            }
            else
            {
                TextLeftTime.text = Lang.GetUIString(12203);
                TextFreePmt.gameObject.SetActive(false);
                goButtonEffects.SetActive(true);
            }
            TextHaveSourceCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Diamond).ToString();
        }
        if (type == 3)
        {
            TenNeedMoney = mData.tenNeedMoney;
            TextHaveSourceCount.text = PlayerManager.GetInstance().GetMoney(SourceType.Diamond).ToString();
        }
    }

    /// <summary>
    /// Write-only: shows the one-pull cost in white if the matching balance covers it, else in red;
    /// prestige for type 0, diamonds otherwise. Example: cost 300 with 250 prestige shows a red
    /// 300.
    /// </summary>
    public long OneNeedMoney
    {
        set
        {
            if (mData.CurItemType == 0)
            {
                if (value <= PlayerManager.GetInstance().GetMoney(SourceType.PRESTIGE))
                {
                    TextButtonOne.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    TextButtonOne.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
            else
            {
                if (value <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
                {
                    TextButtonOne.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    TextButtonOne.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
        }
    }

    /// <summary>
    /// Same coloring rule as OneNeedMoney, applied to the ten-pull label.
    /// </summary>
    public long TenNeedMoney
    {
        set
        {
            if (mData.CurItemType == 0)
            {
                if (value <= PlayerManager.GetInstance().GetMoney(SourceType.PRESTIGE))
                {
                    TextButtonTen.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    TextButtonTen.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
            else
            {
                if (value <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
                {
                    TextButtonTen.text = string.Format("<color=#ffffff>{0}</color>", value);
                }
                else
                {
                    TextButtonTen.text = string.Format("<color=#ff2a00>{0}</color>", value);
                }
            }
        }
    }


    /// <summary>
    /// Single-pull click: type 0 sends code 0 without a balance check; the diamond panel sends code
    /// 1 when diamonds cover the price or a free diamond chance exists, otherwise it offers to buy
    /// diamonds.
    /// </summary>
    private void OnExplore(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        if (mData.CurItemType == 0)
        {
            //类型免费英雄探索
            mData.CallBack(0);
        }
        else
        {
            //1个钻石探索英雄
            if (mData.oneNeedMoney <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond) || PlayerManager.GetInstance().IfHaveFreeDiamondChance())
            {
                mData.CallBack(1);
            }
            else
            {
                MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103), string.Empty);
            }
        }
    }
    private void OnIfGoToBuyDiamond(bool arg1)
    {
        // Only a confirming answer opens the diamond purchase through UIHellper.GoToBuyDiamond.
        if (arg1)
        {
            UIHellper.GoToBuyDiamond();
        }
    }
    private void OnExploreTen(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        // Clicks within 2 seconds of the last accepted one are ignored; real time since startup is
        // used, so time scale has no effect.
        if (lastClickTenTime + 2 < Time.realtimeSinceStartup)
        {
            lastClickTenTime = Time.realtimeSinceStartup;
            //英雄10连探索
            if (mData.CallBack != null)
            {
                // Prestige sends code 2 without a balance check; diamond sends 3 only if diamonds
                // cover the ten-pull price, else shows the purchase prompt.
                if (mData.CurItemType == 0)
                {
                    //免费英雄10连招
                    mData.CallBack(2);
                }
                else
                {
                    //10个钻石10连探索
                    if (mData.tenNeedMoney <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
                    {
                        mData.CallBack(3);
                    }
                    else
                    {
                        MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoToBuyDiamond, Lang.GetUIString(14103), string.Empty);
                    }
                }
            }
        }
    }

    public void OnDispose()
    {
        // Stops the countdown and removes the button handlers that Init set.
        CancelInvoke("CountDownTime");
        EventTriggerManager.SetClickHandler(goExploreOne, null);
        EventTriggerManager.SetClickHandler(goExploreTen, null);
    }
}

/// <summary>
/// Settings for one panel, built by PubHomePage.Init; Refresh writes new cooldowns back into
/// CDTime.
/// </summary>
public class PubSummonItemVo
{
    //当前pubitem的类型 0 白银 1钻石
    public int CurItemType;
    /// <summary>
    /// Free explores left; the diamond panel is given 1.
    /// </summary>
    public int ResidueTimes;
    public int TotalTimes;
    /// <summary>
    /// Remaining cooldown in ms; zero or less means ready.
    /// </summary>
    public long CDTime;
    public SourceType SourceType;
    public long oneNeedMoney;
    public long tenNeedMoney;
    /// <summary>
    /// Receives codes 0–3, which PubHomePage.OnClickItem turns into explore requests.
    /// </summary>
    public Callback<int> CallBack;
}
