/*
 * Shows one commander as an entry in the captain list. The entry shows the icon, the name, a level
 * taken from the last two digits of heroID, and a check mark when this commander is the chosen
 * captain. A dead commander gets a greyed icon and a revive countdown. Clicking a living,
 * unselected entry broadcasts SQUAD_CHOOSE_CAPTAIN, and the list panel answers with
 * SQUAD_CHOOSE_COMMANDER_SURE, which every entry uses to move its check mark. Clicking a dead
 * entry asks for the resurrection panel, and a revive reply or revive-complete event rebuilds the
 * entry through InitCommander.
 */
using Common.Tools;
using Debug = Common.Base.GLogger;
using UnityEngine;
using System;
using UnityEngine.UI;
using NetProto;
using UnityEngine.EventSystems;
using Common.Base;

public class SquadCommandItem : MonoBehaviour
{

    public Image CommanderBGImg;
    public AtlasImage ComamderIconImg;
    public Text CommanderNameTxt;
    public Text TextComanderLevel;
    public Image DuiHaoImg;
    /// <summary>
    /// Mirrors whether the check mark is shown. InitCommander and OnSquadChooseCaptain set it, and
    /// the click handler reads it.
    /// </summary>
    private bool isselected = false;
    public GameObject ImageReliveBg;
    public Slider ReliveSlider;
    public Text TextRelivePmt;
    public Text TextReliveLeftTime;

    private CommanderHeroData mCommData;
    /// <summary>
    /// Real-time stamp of the last countdown redraw, which Update uses to refresh at most about
    /// once a second.
    /// </summary>
    private float timer;
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnHeroSelectClick);
        Messenger.AddListener<int>("SQUAD_CHOOSE_COMMANDER_SURE", OnSquadChooseCaptain);
        NetMsgQueue.AddHandler(20903, OnReliveCallBack);
        Messenger.AddListener<int>("CAPTAIN_RELIVE_COMPETE", OnCaptainReliveComplete);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int>("SQUAD_CHOOSE_COMMANDER_SURE", OnSquadChooseCaptain);
        NetMsgQueue.RemoveHandler(20903, OnReliveCallBack);
        Messenger.RemoveListener<int>("CAPTAIN_RELIVE_COMPETE", OnCaptainReliveComplete);
    }

    void OnCaptainReliveComplete(int arg1)
    {
        // Integer division by 100 drops the last two digits, which InitCommander shows as the
        // level, so 1203 and 1205 both give 12 and count as the same commander.
        if (mCommData.heroID / 100 == arg1 / 100)
        {
            InitCommander(mCommData);
        }
    }

    void OnSquadChooseCaptain(int arg1)
    {
        // Same level-insensitive match as the revive handler; every entry that does not match
        // clears its mark.
        isselected = mCommData.heroID / 100 == arg1 / 100;
        DuiHaoImg.gameObject.SetActive(isselected);
    }

    public void InitCommander(CommanderHeroData data)
    {
        mCommData = data;
        ComamderIconImg.spriteName = mCommData.chosecaptain;
        CommanderNameTxt.text = mCommData.name;
        TextComanderLevel.text = string.Format("Lv.{0}", mCommData.heroID % 100);
        // With no current battle commander nothing is marked; otherwise the mark follows an exact
        // id match, not the heroID/100 rule used by the message handlers.
        if (Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander() == null)
        {
            isselected = false;
        }
        else
        {
            isselected = Common.Base.Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().id == mCommData.id;
        }
        DuiHaoImg.gameObject.SetActive(isselected);
        if (mCommData.ifAlive == true)
        {         
            ImageReliveBg.gameObject.SetActive(false);
            ComamderIconImg.material = null;
        }
        else
        {
            ComamderIconImg.material = Util.LoadResource<Material>("Materials/ImageGray");
            long startTime = mCommData.diedTime;
            long totaltime = mCommData.RecoverTime;
            // Remaining time is the end of recovery minus the server time: diedTime 1000 with
            // RecoverTime 600 at server time 1300 leaves 300.
            long endtime = startTime + totaltime;
            long num = endtime - (long)Singleton<ServerTimer>.GetInstance().GetServerTime();
            ReliveSlider.value = num / (float)totaltime;
            TextReliveLeftTime.text = Util.GetNeedTimeStr((ulong)num);
        }
    }

    void Update()
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }
        // Only dead commanders need a countdown, so living ones skip all work here.
        if (mCommData.ifAlive == false)
        {
            if (Time.realtimeSinceStartup - timer > 1f)
            {
                timer = Time.realtimeSinceStartup;
                long startTime = mCommData.diedTime;
                long totaltime = mCommData.RecoverTime;
                long endtime = startTime + totaltime;
                long num = endtime - (long)Singleton<ServerTimer>.GetInstance().GetServerTime();
                // The slider fills as recovery proceeds: with 300 of 600 left it reads 1 - 0.5 =
                // 0.5.
                ReliveSlider.value = 1 - num / (float)totaltime;
                TextReliveLeftTime.text = Util.GetNeedTimeStr((ulong)num);

            }
        }
    }

    public void OnHeroSelectClick(GameObject go, PointerEventData eventData)
    {
        if (isselected == true && mCommData.ifAlive == true)
        {
            return;
        }
        if (mCommData.ifAlive == true)
        {
            // A living entry that gets this far is unselected, so the flag sent here is always
            // true.
            Messenger.Broadcast<int, bool>("SQUAD_CHOOSE_CAPTAIN", mCommData.heroID, !isselected);
        }
        else
        {
            Messenger.Broadcast<CommanderHeroData>("SQUAD_OPEN_RESURRECTION_COMMAND_PANL", mCommData);
        }
    }

    void OnIfUseReliveStone(bool arg1)
    {
        MessageBoxManager.GetInstance().CloseMessageBox();
        if (arg1)
        {
            msg_c2g_captain_recover_speed msg = new msg_c2g_captain_recover_speed();
            msg.guid = PlayerManager.GetInstance().guid;
            msg.dataid = (uint)mCommData.heroID;
            NetController.Send(10903, msg);
        }
    }

    /// <summary>
    /// Every entry receives this reply. Only the entry whose heroID matches dataid after dividing
    /// by 100 marks itself alive, spends RebornCostItemAmount of the rebirth item and redraws. On
    /// success, every entry broadcasts the red-point refresh.
    /// </summary>
    void OnReliveCallBack(object sender, EventArgs pk)
    {
        var package = (pk as EventArgsNetPackage).package;
        var resp = package.GetProtoData<msg_g2c_captain_recover_speed>();

        if (resp.result == msg_g2c_captain_recover_speed.status.success)
        {
            if (resp.dataid / 100 == mCommData.heroID / 100)
            {
                mCommData.ifAlive = true;
                mCommData.diedTime = 0;
                ItemData item = ItemManager.GetInstance().GetSpecialItem(mCommData.RebornCostItemID);
                item.ReduceItemCount(mCommData.RebornCostItemAmount);

                InitCommander(mCommData);
            }
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        }


    }

}
