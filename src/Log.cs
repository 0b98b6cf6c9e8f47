/*
 * Shows one map battle-log entry in a list. Init stores a msg_LogInfos record, resets the
 * highlight and fills the name, description, title sprite and elapsed time from the record's
 * result code. Clicking the entry broadcasts its record on CLICK_MAP_LOG. Every enabled entry
 * listens on that same message, so the clicked entry switches to mBg2 and all others fall back to
 * mBg1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;
using Common.Tools;
using Common.Base;

public class Log : MonoBehaviour
{
    public Image LogIcon;
    public AtlasImage mWinImg;
    public Text LogName;
    public Text LogTime;
    public Text mInfoText;
    public GameObject mBg1;
    public GameObject mBg2;
    public GameObject mIsAtt;

    GameObject mMapPointGameObject;

    MapLogStruct LogStruct;

    msg_LogInfos mData;

    void OnEnable()
    {
        // Subscribed only while enabled, so this entry's highlight follows clicks on any entry,
        // including itself.
        Messenger.AddListener<msg_LogInfos>("CLICK_MAP_LOG", UpdataClickType);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<msg_LogInfos>("CLICK_MAP_LOG",UpdataClickType);
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    void Update()
    {

    }

    public void OnClick(UnityEngine.GameObject go, PointerEventData eventData)
    {
        // Sends this entry's own record object, which UpdataClickType and LogPanel.SetCurLogItem
        // both receive.
        Messenger.Broadcast<msg_LogInfos>("CLICK_MAP_LOG", mData);
    }

    /// <summary>
    /// Maps a position to its scene object: the configured main-base position gives the player's
    /// own point, and any other position uses the generic point lookup.
    /// </summary>
    public GameObject GetMapPointGameObject(int position)
    {
        if (position == Singleton<GlobalConfig>.GetInstance().MainBasePositionInMap)
        {
            return MonoSingleton<MapDataManager>.GetInstance().GetSelfPoint();
        }
        else
        {
            return MonoSingleton<MapDataManager>.GetInstance().GetMapPointGameObject(position);
        }
    }

    public void Init(msg_LogInfos data)
    {
        mData = data;
        mBg1.SetActive(true);
        mBg2.SetActive(false);
        UpdataInfo();
    }

    public void UpdataClickType(msg_LogInfos data)
    {
        // Compares by reference, so only the entry holding the broadcast object turns highlighted.
        if (data == mData)
        {
            mBg1.SetActive(false);
            mBg2.SetActive(true);
        }
        else
        {
            mBg1.SetActive(true);
            mBg2.SetActive(false);
        }
    }

    public void UpdataInfo()
    {
        // mIsAtt is optional. It is hidden first and turned on again only for pvp_point_defend.
        if (mIsAtt!=null)
        {
            mIsAtt.SetActive(false);
        }
        if (null != mData)
        {
            // If a result matches none of these branches, the texts and sprite stay as they were.
            if (mData.result == 0)
            {
                LogName.text = Lang.GetUIString(13503);
                mInfoText.text = Lang.GetUIString(13504);
                mWinImg.spriteName = "bg_title01";
            }
            else if (mData.result == msg_LogInfos.status.main_defended)
            {
                LogName.text = Lang.GetUIString(13505);
                mInfoText.text = Lang.GetUIString(13506);
                mWinImg.spriteName = "bg_title02";
            }
            else if (mData.result == msg_LogInfos.status.pvp_refresh)
            {
                LogName.text = Lang.GetUIString(13507);
                mInfoText.text = Lang.GetUIString(13506);
                mWinImg.spriteName = "bg_title00";
            }
            else if (mData.result == msg_LogInfos.status.throne_raided)
            {
                LogName.text = Lang.GetUIString(13518);
                mInfoText.text = Lang.GetUIString(13519);
                mWinImg.spriteName = "bg_title01";
            }
            else if (mData.result == msg_LogInfos.status.throne_defended)
            {
                LogName.text = Lang.GetUIString(13518);
                mInfoText.text = Lang.GetUIString(13520);
                mWinImg.spriteName = "bg_title02";
            }
            else if (mData.result == msg_LogInfos.status.pvp_point_defend)
            {
                LogName.text = Lang.GetUIString(13507);
                mInfoText.text = Lang.GetUIString(13506);
                mWinImg.spriteName = "bg_title00";
                if (mIsAtt != null)
                {
                    mIsAtt.SetActive(true);
                }
            }
        }

        // The unsigned subtraction wraps when event_time is later than server time, giving a huge
        // value that also lands in the Unknow branch.
        ulong time = (Singleton<ServerTimer>.GetInstance().GetServerTime() - mData.event_time);
        if (time > 300000000ul)     //如果事件时间无法获取,日志时间就显示为Unknow
        {
            LogTime.text = "Unknow";
            return;
        }

        LogTime.text = string.Format(Lang.GetUIString(13508), Util.GetNeedTimeStr(time));
    }
}
