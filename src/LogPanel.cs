/*
 * Hosts the map battle-log list and its detail panels. RefreshMapLogs, run from Start, clears the
 * old Log entries and sorts the stored logs with MapLogStruct.CompareTo. It then spawns one Log
 * prefab per record and clears the new-log flag. While enabled, the panel listens on
 * CLICK_MAP_LOG, the message each Log broadcasts when clicked, and SetCurLogItem picks a detail
 * panel or a camera move from the record's result. The add button runs a diamond purchase: a price
 * confirmation, a balance check, then a request whose reply updates the remaining fight-back
 * count.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;
using NetProto;
using System.Collections.Generic;
using System;

public class LogPanel : MonoBehaviour
{
    public GameObject MapLogContainer;

    public UnityEngine.UI.Text mVengeanceNum;
    public GameObject mAddNum;

    public PvpGroudFaildOrWin mPvpGroudFaildOrWinPanel;
    public PvpPointFaild mPvpPointFaildPanel;
    public PvpPointWin mPvpPointWinPanel;

    msg_LogInfos mCurLogInfos;

    void Start()
    {
        RefreshMapLogs();
    }

    /// <summary>
    /// Also hides the three detail panels, so reopening the list starts with none showing.
    /// </summary>
    public void CloseUI()
    {
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_button_click");
        gameObject.SetActive(false);
        mPvpPointFaildPanel.gameObject.SetActive(false);
        mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
        mPvpPointWinPanel.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Messenger.AddListener<msg_LogInfos>("CLICK_MAP_LOG",SetCurLogItem);
        // Bound in OnEnable and cleared in OnDisable, so the button responds only while the panel
        // is shown.
        EventTriggerManager.SetClickHandler(mAddNum, AddBtnClick);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<msg_LogInfos>("CLICK_MAP_LOG", SetCurLogItem);
        EventTriggerManager.SetClickHandler(mAddNum, null);
    }

    public void AddBtnClick(UnityEngine.GameObject go, PointerEventData eventData)
    {
        // The price is read from the shared config table, and int.Parse throws if that value is
        // not numeric.
        int value = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100129, "value"));
        string str = string.Format(Lang.GetUIString(13521), value);
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(str, OnAddNumCheck ,SourceType.Diamond, value);
    }



    /// <summary>
    /// Callback of the confirm box. False does nothing. True rechecks the price against the diamond
    /// balance and either shows the buy-diamond prompt or sends the purchase.
    /// </summary>
    public void OnAddNumCheck(bool b)
    {
        if (b)
        {
            int value = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100129, "value"));
            if (value > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnBuyDiamondCheck, Lang.GetUIString(14103), string.Empty);
                return;
            }
            SendAddNum();
        }
    }

    void SendAddNum()
    {
        msg_c2g_map_log_buy_fight_back_times r = new msg_c2g_map_log_buy_fight_back_times();

        r.guid = Singleton<PlayerManager>.GetInstance().guid;

        // The handler is registered before sending so the reply is caught. BuyNumResponse removes
        // it again, making it one-shot.
        NetMsgQueue.AddHandler((int)msg_g2c_msg_code.G2C_MAP_LOG_BUY_FIGHT_BACK_TIMES, BuyNumResponse);
        NetController.Send((int)msg_c2g_msg_code.C2G_MAP_LOG_BUY_FIGHT_BACK_TIMES, r, true);
    }

    void BuyNumResponse(object sender, EventArgs pk)
    {
        // Unlocks the screen and unregisters before parsing, so both happen whatever result comes
        // back.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler((int)msg_g2c_msg_code.G2C_MAP_LOG_BUY_FIGHT_BACK_TIMES, BuyNumResponse);

        msg_g2c_map_log_buy_fight_back_times d = (((EventArgsNetPackage)pk).package).GetProtoData<msg_g2c_map_log_buy_fight_back_times>();

        // Only result 0 updates the remaining count, the money and the label.
        if (d.result == 0)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetFightBackNum((int)d.fight_back_remain_n);
            Singleton<PlayerManager>.GetInstance().SetMoney(d.money, FirebaseAnalytics.Param.buy_fight_back_times, 0);
            mVengeanceNum.text = string.Format(Lang.GetUIString(13502), MonoSingleton<MapDataManager>.GetInstance().GetFightBackNum());
        }
    }

    private void OnBuyDiamondCheck(bool Tempb)
    {
        if (!Tempb)
        {
            return;
        }

    }

    public void RefreshMapLogs()
    {
        // Old entries are found by their Log component. Destroy takes effect at the end of the
        // frame, so they still exist while the new ones are added.
        Log[] logs = MapLogContainer.GetComponentsInChildren<Log>();
        foreach (Log log in logs)
        {
            Destroy(log.gameObject);
        }

        List<MapLogStruct> mapLogs = MonoSingleton<MapDataManager>.GetInstance().GetMapLogs();
        // Sorts so the highest log_id comes first in the container.
        mapLogs.Sort();

        foreach (MapLogStruct mapLogStruct in mapLogs)
        {
            // Each entry is parented under the container and then reset to local origin and unit
            // scale.
            GameObject mapLogGameObject = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Log"), Vector3.zero, Quaternion.identity) as GameObject;
            Log mapLog = mapLogGameObject.GetComponent<Log>();

            if (null != mapLog)
            {
                mapLog.Init(mapLogStruct.MapLogInfo);
            }

            mapLogGameObject.transform.SetParent(MapLogContainer.transform);
            mapLogGameObject.transform.localScale = Vector3.one;
            mapLogGameObject.transform.localPosition = Vector3.zero;
        }

        mVengeanceNum.text = string.Format(Lang.GetUIString(13502), MonoSingleton<MapDataManager>.GetInstance().GetFightBackNum());
        // Viewing the list clears the new-log flag on MapDataManager.
        MonoSingleton<MapDataManager>.GetInstance().SetHasNewLogFlag(0);
    }

    public void SetCurLogItem(msg_LogInfos data)
    {
        // Each handled result shows at most one panel, hides the others and returns.
        // pvp_point_defend and unmatched results leave the panels as they were.
        if (data != null)
        {
            if (data.result == 0)                    //战斗失败
            {
                mPvpPointFaildPanel.gameObject.SetActive(true);
                mPvpPointFaildPanel.Init(data);
                mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
                mPvpPointWinPanel.gameObject.SetActive(false);
                return;
            }

            if (data.result == msg_LogInfos.status.main_defended)        //宿敌胜利
            {
                mPvpPointWinPanel.gameObject.SetActive(true);
                mPvpPointWinPanel.Init(data);
                mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
                mPvpPointFaildPanel.gameObject.SetActive(false);
                return;
            }

            if (data.result == msg_LogInfos.status.pvp_refresh)        //宿敌标注
            {
                mPvpPointWinPanel.gameObject.SetActive(false);
                mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
                mPvpPointFaildPanel.gameObject.SetActive(false);

                // A pvp_refresh log opens no panel. The camera moves to the PvP point at data.pos
                // if that point has a scene object, and an alert is shown otherwise.
                PvpPointStruct pointStruct = MonoSingleton<MapDataManager>.GetInstance().GetPvPPointByPos(data.pos);
                if (null != pointStruct && null != pointStruct.PointGameObject)
                {
                    Camera.main.GetComponent<MapCameraController>().BeginCameraAutoMoveForLog(pointStruct.PointGameObject, 30f);
                }
                else
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(13522), MessageAlertType.CENTRE);
                }
                
                return;
            }

            if (data.result == msg_LogInfos.status.pvp_point_defend)        //宿敌防守失败
            {
                return;
            }

            if (data.result == msg_LogInfos.status.throne_raided)        //掠夺成功
            {
                mPvpGroudFaildOrWinPanel.gameObject.SetActive(true);
                mPvpGroudFaildOrWinPanel.Init(data);
                mPvpPointWinPanel.gameObject.SetActive(false);
                mPvpPointFaildPanel.gameObject.SetActive(false);
                return;
            }

            if (data.result == msg_LogInfos.status.throne_defended)        //掠夺失败
            {
                mPvpGroudFaildOrWinPanel.gameObject.SetActive(true);
                mPvpGroudFaildOrWinPanel.Init(data);
                mPvpPointWinPanel.gameObject.SetActive(false);
                mPvpPointFaildPanel.gameObject.SetActive(false);
                return;
            }
        }
    }


}
