/*
 * One entry in a list of function reminders. Init binds a FunctionOpenRemindVo to an icon and
 * text. The FightCD type gets a live countdown, and the SevenDays type gets a badge counting
 * claimable rewards. Clicks clear the fight cooldown or call the entry's callback. OnDispose
 * removes the click handler and listener that Init added, so each Init needs a matching OnDispose.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FunctionOpenRemind : MonoBehaviour {
    public AtlasImage imgIcon;
    public Text txtDesc;
    public Text TextDesDown;

    public GameObject mTip;
    public Text mTipNum;

    private FunctionOpenRemindVo mData;

    private float timer;

    public void Init(FunctionOpenRemindVo data)
    {
        mData = data;
        UpDataSevenDSaysData();
        imgIcon.spriteName = mData.Icon;
        if(mData.Type == FunctionOpenRemindType.FightCD)
        {
            txtDesc.gameObject.SetActive(true);
            // The cooldown is multiplied by 1000 before formatting, e.g. 90 is passed to
            // GetNeedTimeStr as 90000.
            txtDesc.text = Util.GetNeedTimeStr((ulong)Singleton<PlayerData>.GetInstance().GetCurFightCDTime() * 1000);
        }
        else
        {
            txtDesc.gameObject.SetActive(false);
        }

       
        TextDesDown.text = mData.Desc;
        EventTriggerManager.SetClickHandler(this.gameObject, OnClickThis);
        // Each Init adds a listener, so two Init calls without OnDispose register it twice.
        Messenger.AddListener("RED_SEVENT_DAYS_CHANGE", UpDataSevenDSaysData);
    }

    void OnClickThis(GameObject go, PointerEventData eventData)
    {
        if(mData.Type == FunctionOpenRemindType.FightCD)
        {
            Singleton<PlayerData>.GetInstance().OnClearFightCDClick();
        }
        else
        {
            if(mData != null && mData.CallBack != null)
            {
                mData.CallBack(mData.UIName, null);
            }
        }
    }

    public FunctionOpenRemindType ID
    {
        get
        {
            return mData.Type;
        }
    }

    public void OnDispose()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, null);
        Messenger.RemoveListener("RED_SEVENT_DAYS_CHANGE", UpDataSevenDSaysData);
        mData = null;
    }

    void Update ()
    {
        // Refreshes about once per real-time second, so the countdown keeps moving even when
        // timeScale is 0.
        if (Time.realtimeSinceStartup > timer + 1)
        {
            timer = Time.realtimeSinceStartup;
            if (mData.Type == FunctionOpenRemindType.FightCD)
            {
                txtDesc.text = Util.GetNeedTimeStr((ulong)Singleton<PlayerData>.GetInstance().GetCurFightCDTime() * 1000);
            }
        }
    }

    public void UpDataSevenDSaysData()
    {
        if (mData.Type == FunctionOpenRemindType.SevenDays )
        {
            if ( Singleton<SevenDaysManager>.GetInstance().GetAllCanGetNum() > 0)
            {
                // More than 9 claimable rewards shows "..." instead of the number. For example, 12
                // becomes "..." and 7 shows "7".
                if (Singleton<SevenDaysManager>.GetInstance().GetAllCanGetNum() > 9)
                {
                    mTipNum.text = "...";
                }
                else
                {
                    mTipNum.text = Singleton<SevenDaysManager>.GetInstance().GetAllCanGetNum().ToString();
                }
                mTip.SetActive(true);
            }
            else
            {
                mTip.SetActive(false);
            }
        }
        else
        {
            // Non-SevenDays entries always hide the badge.
            mTip.SetActive(false);
        }
    }
}
/// <summary>
/// 功能开放提示数据
/// </summary>
public class FunctionOpenRemindVo
{
    /// <summary>
    /// On click, CallBack is called with UIName and a null DialogData.
    /// </summary>
    public FunctionOpenRemindType Type;
    public PanelName UIName;
    public string Icon;
    public string Desc;
    public Callback<PanelName, DialogData> CallBack;
}
