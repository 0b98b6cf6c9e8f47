/*
 * Shows the defeat screen. Start plays the defeat music and wires the return and replay buttons.
 * InitPanel fills the casualty list, picks the strengthen or punishment area by map entry mode,
 * and shows the fight cooldown plus the captain's level, experience and status. A tenth of a
 * second after InitPanel it broadcasts NOTIFY_FIGHT_RESULT_SHOW with false.
 */
using UnityEngine;
using Common.Base;
using NetProto;
using System.Collections.Generic;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FightFailed : UIPanel
{
    public GameObject FightDeaths;
    public GameObject StrengthenPanel;
    public GameObject PunishContainer;
    public Text StrengthenText;
    public Text mCommanderLevelText;
    public Text mCommanderExpText;
    public Slider mCommanderExpSlider;
    public Text UnCaptainLabel;
    public GameObject mCaptainFight;
    public GameObject IsDeathText;
    public AtlasImage mCaptainHeadImg;
    public Button ReturnBtn;
    public Button ReplayBtn;
    public Text mCDText;

    // Use this for initialization
    void Start()
    {
        // 添加界面遮罩
        SetMaskPanelEnable();

        MonoSingleton<AudioPlayer>.GetInstance().PlayMusic("bgm_battle_defeat");
        EventTriggerManager.SetClickHandler(ReturnBtn.gameObject, ReturnMain);
        EventTriggerManager.SetClickHandler(ReplayBtn.gameObject, ReplayClick);
        // The replay button is shown grayed by swapping its material.
        ReplayBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
    }

    void OnDestroy()
    {
        // Detaches the click handlers set in Start.
        EventTriggerManager.SetClickHandler(ReturnBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(ReplayBtn.gameObject, null);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ReturnMain(GameObject go, PointerEventData eventData)
    {
        // Goes back to the main scene when the battle was entered from it. Otherwise it loads the
        // map scene and announces the return.
        if (MonoSingleton<MapDataManager>.GetInstance().PreviousSceneIsMain())
            Singleton<SceneManager>.GetInstance().LoadScene(GlobalConfig.GetInstance().MainSceneName);
        else  
        {
            Singleton<SceneManager>.GetInstance().LoadScene("map");
            Messenger.Broadcast("NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE");
        }
            
    }

    public void ReplayClick(GameObject go, PointerEventData eventData)
    {
    }

    public void InitPanel(List<msg_MapFightHeroes> fightHeroList)
    {
        this.FightDeaths.GetComponent<FightDeaths>().InitPanel(fightHeroList);
        // 设置惩罚
        SetStrengthenPanel();
        // Invoke finds Delay01 by its name string, so renaming that method silently stops the
        // broadcast.
        Invoke("Delay01", 0.1f);
    }

    void Delay01()
    {
        Messenger.Broadcast<bool>("NOTIFY_FIGHT_RESULT_SHOW", false);
    }
    void SetStrengthenPanel()
    {

        // Defense entries show the punishment container, and every other mode shows the strengthen
        // panel.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE)
        {
            this.StrengthenPanel.SetActive(false);
            PunishContainer.SetActive(true);
            SetPunishInfo();
        }
        else
        {
            this.StrengthenPanel.SetActive(true);
            PunishContainer.SetActive(false);
        }

        //恢复时间
        int cdTime = Singleton<PlayerData>.GetInstance().GetCurFightCDTime();
        // A zero cooldown uses a fixed string. Otherwise the value is scaled by 1000 before
        // formatting, so 90 becomes 90000.
        if (cdTime == 0)
            mCDText.text = Lang.GetUIString(13703);
        else
            mCDText.text = string.Format(Lang.GetUIString(13704), Util.GetNeedTimeStr((ulong)cdTime * 1000));
            
        //队长信息
        msg_Captain captainInfo = MonoSingleton<MapDataManager>.GetInstance().GetCaptainInfo();
        if (captainInfo != null)
        {
            CommanderHeroData captainHeroData = Singleton<CommanderHeroManager>.GetInstance().GetSpecialCaptainByDataId((int)captainInfo.dataid);
            mCaptainHeadImg.spriteName = captainHeroData.headIcon;
            mCaptainHeadImg.material = null;
            //计算经验值
            int curexp = (int)captainInfo.exp - Singleton<TableDataManager>.GetInstance().captainTable.GetInt((int)captainInfo.dataid, "accumulateexp");
            // The level is the last two decimal digits of heroID, so 10312 shows Lv.12.
            mCommanderLevelText.text = string.Format("Lv.{0}", captainHeroData.heroID % 100);
            mCommanderExpSlider.value = 1.0f * curexp / captainHeroData.requiredexp;
            UnCaptainLabel.gameObject.SetActive(false);
            mCommanderLevelText.gameObject.SetActive(true);
            mCommanderExpSlider.gameObject.SetActive(true);
        }
        else
        {
            mCaptainHeadImg.material = Util.LoadResource<Material>("Materials/ImageGray");
            mCommanderLevelText.gameObject.SetActive(false);
            mCommanderExpSlider.gameObject.SetActive(false);
            UnCaptainLabel.gameObject.SetActive(true);
        }

        //队长是否复活
        if (MonoSingleton<MapDataManager>.GetInstance().GetCaptainInfo() != null
            && MonoSingleton<MapDataManager>.GetInstance().GetCaptainInfo().recover_tm > 0)
        {
            // A recovering captain (recover_tm above zero) is grayed here. This runs after the
            // block above, so it overrides the cleared material set for a present captain.
            IsDeathText.gameObject.SetActive(true);
            mCaptainHeadImg.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            IsDeathText.gameObject.SetActive(false);
        }
    }
    void SetPunishInfo() { }

}
