/*
 * Shows a short info panel for a player opened from the leaderboard, using the base info stored in
 * MapDataManager before the scene loaded. In any other enter mode the panel hides itself at Start,
 * and closing it loads the main scene.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary> 排行榜查看玩家数据 </summary>
public class RankLookPlayerInfo : MonoBehaviour
{
    public GameObject goClose;
    public Text txtLevel;
    public Text txtName;
    public Text txtNum;


	void Start()
    {
        // The leaderboard's inspect reply sets this mode; any other way into the scene keeps the
        // panel hidden.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK)
        {
            gameObject.SetActive(true);
            EventTriggerManager.SetClickHandler(goClose, OnClose);
            msg_PlayerInfo msg = MonoSingleton<MapDataManager>.GetInstance().GetRankingCheckPlayerBaseInfo();
            txtLevel.text = msg.level.ToString();
            txtName.text = msg.name;
            // The number shown comes from the cups slot (KT_CUPS) of the money array.
            txtNum.text = msg.money[(int)ConstProto.KeyType.KT_CUPS].ToString();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnClose(GameObject go, PointerEventData data)
    {
        // The close handler is removed before the main scene loads.
        EventTriggerManager.SetClickHandler(goClose, null);
        gameObject.SetActive(false);   //跳转  弹框
        Singleton<SceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);   //跳转到主界面
    }
}
