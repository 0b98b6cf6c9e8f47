/*
 * Shows the shared part of a log tip: the diamond compensation with its claim button, and one
 * LogTipHeroItem for each hero in the record. The claim button is bound in Start and unbound in
 * OnDestroy. Pressing it stores the compensation amount on MapDataManager, sends the claim request
 * and locks the screen.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LogTipCommonInfo : MonoBehaviour {

    public Transform HeroContainer;
    public Text DiamondCount;
    public GameObject DiamondPanel;
    public GameObject ReceiveButton;

    private msg_LogInfos mLogInfo;

    /// <summary>
    /// Init stores the record and draws the panel through InitUIInfo.
    /// </summary>
    public void Init(msg_LogInfos logInfo)
    {
        mLogInfo = logInfo;
        InitUIInfo();
    }

    private void InitUIInfo()
    {
        if (mLogInfo == null)
        {
            return;
        }

        // Zero compensation hides both the amount panel and the claim button.
        if (mLogInfo.compensation_diamond <= 0)
        {
            DiamondPanel.SetActive(false);
            ReceiveButton.SetActive(false);
        }
        else
        {
            DiamondCount.text = mLogInfo.compensation_diamond.ToString();
        }

        // A prefab that fails to load or has no LogTipHeroItem is skipped for that hero, and the
        // loop goes on with the rest.
        for (int i = 0; i < mLogInfo.hero_arr.Count; i++)
        {
            GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/LogTipHeroItem"));

            if (go == null)
            {
                continue;
            }

            LogTipHeroItem logTipHeroItem = go.GetComponent<LogTipHeroItem>();
            if (logTipHeroItem == null)
            {
                continue;
            }

            logTipHeroItem.Init(mLogInfo.hero_arr[i]);
            go.transform.SetParent(HeroContainer);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
        }
    }

    public void OnReceiveDiamond(GameObject go, PointerEventData eventData)
    {
        if(mLogInfo == null)
        {
            return;
        }

        msg_c2g_map_get_log_reward r = new msg_c2g_map_get_log_reward();

        r.guid = Singleton<PlayerManager>.GetInstance().guid;

        // The amount is recorded before the request is sent. This class never unlocks the screen
        // it locks below.
        MonoSingleton<MapDataManager>.GetInstance().SetLogDiamondRewardCount((int)mLogInfo.compensation_diamond);

        NetController.Send((int)msg_c2g_msg_code.C2G_MAP_GET_LOG_REWARD, r, true);

        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    void Start () {
        EventTriggerManager.SetClickHandler(ReceiveButton, OnReceiveDiamond);
    }

    void Update () {

    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ReceiveButton, null);
    }
}
