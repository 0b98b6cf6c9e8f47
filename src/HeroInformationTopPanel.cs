/*
 * Fills a hero detail panel. It has a header showing name, level, type, grade, full-body art and
 * attack/defence markers, plus three sub-pages of which only one is shown at a time: talents, hero
 * attributes and carried soldiers. InitHeroData is the entry point. It stores the hero, fills the
 * header, shows the page picked by index and calls that page's init method; the tab buttons, the
 * talent-upgrade callback and the speed-up response all re-enter it to redraw. The soldier page
 * computes needGold, which the speed-training button reuses to either send the request directly or
 * offer a diamond top-up through message boxes. A sent request locks the screen until response
 * 20207 unlocks it, refills the soldiers and redraws the soldier page.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common;
using Common.Tools;
using UnityEngine.EventSystems;
using Common.Utils;
using NetProto;

/// <summary>
/// 武将界面最上层界面
/// </summary>
public class HeroInformationTopPanel : UIPanel
{
    /// <summary>
    /// The hero being shown, set by InitHeroData and each Init*Part method and read by every click
    /// handler and callback, so InitHeroData must run before any button is used.
    /// </summary>
    private ArmyHeroData mHeroData;

    public Button BtClose;
    public Button ButtonHeroTalents;
    public Button ButtonHeroAttribute;
    public Button ButtonSoldierAttribute;

    //大图片信息
    public Text TextHeroName;
    public Text TextHeroLevel;
    public Text TextHeroType;
    public Text TextHeroGrade;
    public AtlasImage ImageHeroType;
    public AtlasImage ImageHeroGradeBG;
    public AtlasImage ImageHeroFull;
    //战场信号标志
    public Image ImageInBattleSignalBg; //进攻
    public Image ImageInDefenceSignalBg; //防守
    //current page count
    int sonPartIndex = 0;

    //英雄天赋
    public GameObject goHeroTalentsPart;
    public AtlasImage ImageTalentSkillIcon;
    public Text TextTalentName;
    public Text TextTalentLevel;
    public Button ButtonTalentUplevel;
    public Text TextTalentDes;
    //积极天赋
    public GameObject[] GoPositiveTalents = new GameObject[3];
    /// <summary>
    /// These per-slot arrays are all indexed by the same slot i in the talent loop, so each must be
    /// at least as long as GoPositiveTalents.
    /// </summary>
    public GameObject[] ImagePositiveTalentBg1s = new GameObject[3]; //激活时
    public GameObject[] ImagePositiveTalentBg0s = new GameObject[3]; //未激活
    public AtlasImage[] ImagePositiveTalentIcons = new AtlasImage[3];
    public Text[] TextPositiveTalentNames = new Text[3];
    public Text[] TextPositiveTalentUnlockPmts = new Text[3];
    public Text[] TextPositiveTalenDeses = new Text[3];
    //当前武将的升级界面UI实例对象
    public HeroUpSkillSurePanel MHeroUpSkillSurePanel;

    //英雄属性
    public GameObject goHeroAttributePart;
    public Text TextAttackValue;
    public Text TextDefenseValue;
    public Text TextHPValue;
    public Text TextMagicresistValue;
    public Text TextAttatckDisValue;
    public Text TextAttackSpeedValue;
    public Text TextMoveSpeedValue;
    public Text TextStory;
	public Text TextAccess;

    //士兵信息
    public GameObject goSoliderPart;
    public GameObject HaveSoldierPart;
    public Text TextCarrySoldierCount;
    public Text TextCarrySoldiername;
    public AtlasImage ImageSoldierIcon;
    public Text TextSoldierHPValue;
    public Text TextSoldierArmorValue;
    public Text TextSoldierAttackValue;
    public Text TextSoldierMagicResistValue;
    public Text TextSoldierRangeValue;
    public Text TextSoldierAttackSpeedValue;
    public Text TextSoldierMoveSpeedValue;
    public Text TextSoldierTrainingCostValue;
    public GameObject ContainerTroopsQuantity;
    public Button ButtonSoldierSpeedTraning;
    public GameObject TextTrangningCostPromt;
    public Text TextTrangningCostValue;
    public GameObject TextNoSoldiersPmt;
    /// <summary>
    /// Set only in the gold-short branch of the speed-training click and read later by the diamond
    /// confirm callback.
    /// </summary>
    private int needDiamond;
    /// <summary>
    /// Assigned only when the soldier page finds soldiers below capacity; otherwise it keeps
    /// whatever value it had before.
    /// </summary>
    private int needGold;

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    override protected void OnOpenPanel()
    {
        Messenger.Broadcast("NOTIFY_HERO_INFOTOP_OPEN");
    }

    override protected void OnClosePanel()
    {
        // Listeners receive the upgrade-done broadcast before the close notice.
        Messenger.Broadcast("HERO_UPGRADE_DONE");
        Messenger.Broadcast("NOTIFY_HERO_INFOTOP_CLOSE");
    }

    override protected void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(BtClose.gameObject, ClosePanel);
        // Response id 20207 pairs with request id 10207 sent in QuicklyTraining.
        NetMsgQueue.AddHandler(20207, OnQuicklyRecoverResponse);
        EventTriggerManager.SetClickHandler(ButtonHeroTalents.gameObject, OnButtonHeroTalentsClick);
        EventTriggerManager.SetClickHandler(ButtonHeroAttribute.gameObject, OnButtonHeroAttributeClick);
        EventTriggerManager.SetClickHandler(ButtonSoldierAttribute.gameObject, OnButtonSoldierAttributeClick);
        EventTriggerManager.SetClickHandler(ButtonTalentUplevel.gameObject, OnButtonTalentUplevelClick);
        EventTriggerManager.SetClickHandler(ButtonSoldierSpeedTraning.gameObject, OnButtonSoldierSpeedTraningClick);
        // InitHeroData broadcasts this event itself, so the full image is reassigned after every
        // init as well as whenever other code broadcasts it.
        Messenger.AddListener("REFRESH_HROE_BIG_TEXTURE", RefreshHeroBigTextrue);

    }

    override protected void RemoveEventHandlers()
    {
        // Passing null detaches the click handler set in AddEventHandlers.
        EventTriggerManager.SetClickHandler(BtClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonHeroTalents.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonHeroAttribute.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSoldierAttribute.gameObject, null); 
        EventTriggerManager.SetClickHandler(ButtonSoldierSpeedTraning.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonTalentUplevel.gameObject, null);
        NetMsgQueue.RemoveHandler(20207, OnQuicklyRecoverResponse);
        Messenger.RemoveListener("REFRESH_HROE_BIG_TEXTURE", RefreshHeroBigTextrue);
    }

    void RefreshHeroBigTextrue()
    {
        // Needs mHeroData to be set, so the event must not arrive before InitHeroData has run.
        ImageHeroFull.SpriteBlendName = "UIHeroBig/" + mHeroData.fullIcon;
    }

    public void InitHeroData(ArmyHeroData data, int pSonPartIndex = 0)
    {
        mHeroData = data;
        sonPartIndex = pSonPartIndex;
        TextHeroName.text = mHeroData.name;
        // Shows current level over the level limit, e.g. level 12 with limit 30 gives "Lv.12/30".
        TextHeroLevel.text = string.Format("Lv.{0}/{1}", mHeroData.level, mHeroData.GetUpLevelLimitLv());
        ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
        TextHeroType.text = UIHellper.GetStrNameDependOnHeroType(mHeroData.type);
        ImageHeroGradeBG.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);
        TextHeroGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)mHeroData.grade);
        ImageHeroFull.SpriteBlendName = "UIHeroBig/" + mHeroData.fullIcon;
        ImageInBattleSignalBg.gameObject.SetActive(mHeroData.ifInBattle);
        ImageInDefenceSignalBg.gameObject.SetActive(mHeroData.ifInDefence);


        //choose and init page type
        switch (sonPartIndex)
        {
            // Index 0 is talents, 1 is attributes and 2 is soldiers; any other value leaves page
            // visibility unchanged and fills no page.
            case 0:
                goHeroTalentsPart.gameObject.SetActive(true);
                goHeroAttributePart.gameObject.SetActive(false);
                goSoliderPart.gameObject.SetActive(false);
                InitHeroTalentsPart(mHeroData);
                break;
            case 1:
                goHeroTalentsPart.gameObject.SetActive(false);
                goHeroAttributePart.gameObject.SetActive(true);
                goSoliderPart.gameObject.SetActive(false);
                InitHeroAttributePart(mHeroData);
                break;
            case 2:
                goHeroTalentsPart.gameObject.SetActive(false);
                goHeroAttributePart.gameObject.SetActive(false);
                goSoliderPart.gameObject.SetActive(true);
                InitSoldiersPart(mHeroData);
                break;
            default:
                break;
        }

        // Besides reaching other listeners, this triggers RefreshHeroBigTextrue on this panel
        // while its handlers are registered.
        Messenger.Broadcast("REFRESH_HROE_BIG_TEXTURE");
    }

    //英雄天赋界面
    public void InitHeroTalentsPart(ArmyHeroData pArmyHeroData)
    {
        mHeroData = pArmyHeroData;
        //当前流派
        string iconName2 = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.talentID, "icon");
        ImageTalentSkillIcon.spriteName = iconName2;
        TextTalentName.text = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.talentID, "talentname");
        TextTalentLevel.text = string.Format("Lv.{0}/{1}", mHeroData.talentCurrentLv, mHeroData.GetUpSkillLimit());
        // The remarks array is indexed by talentCurrentLv - 1, so level 1 reads element 0 and a
        // level of 0 would index out of range.
        TextTalentDes.text = Singleton<TableDataManager>.GetInstance().talentTable.GetStringArray(mHeroData.talentID, "remarks")[mHeroData.talentCurrentLv - 1];
        //作图
        if (GoPositiveTalents.Length != mHeroData.lvlquality.Length)
        {
            // A mismatch is only logged; the loop still reads lvlquality[i] for every UI slot.
            GLogger.LogErrInfo("ui", "技能UI与表格数量不一致");
        }
        for (int i = 0; i < GoPositiveTalents.Length; i++)
        {
            // lvlquality[i] is the grade a slot needs; with lvlquality {1,3,5} and grade 3, slots
            // 0 and 1 unlock and slot 2 shows a prompt naming grade 5.
            int level = mHeroData.lvlquality[i];
            if (level <= mHeroData.grade)
            {
                string iconName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.positiveTalent[i], "icon");
                ImagePositiveTalentIcons[i].spriteName = iconName;
                // Clearing the material undoes a gray material left from an earlier draw of a
                // locked slot.
                ImagePositiveTalentIcons[i].material = null;
                ImagePositiveTalentBg1s[i].gameObject.SetActive(true);
                ImagePositiveTalentBg0s[i].gameObject.SetActive(false);
                TextPositiveTalentNames[i].color = Color.white;
                TextPositiveTalentNames[i].text = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.positiveTalent[i], "talentname");
                TextPositiveTalenDeses[i].gameObject.SetActive(true);
                TextPositiveTalenDeses[i].text = Singleton<TableDataManager>.GetInstance().talentTable.GetStringArray(mHeroData.positiveTalent[i], "remarks")[0];
                TextPositiveTalentUnlockPmts[i].gameObject.SetActive(false);
            }
            else
            {
                string iconName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.positiveTalent[i], "icon");
                ImagePositiveTalentIcons[i].spriteName = iconName;
                // Locked slots keep their icon but render it with the gray material loaded from
                // Resources.
                ImagePositiveTalentIcons[i].material = Resources.Load("Materials/ImageGray") as Material;
                ImagePositiveTalentBg1s[i].gameObject.SetActive(false);
                ImagePositiveTalentBg0s[i].gameObject.SetActive(true);
                TextPositiveTalentNames[i].text = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.positiveTalent[i], "talentname");
                TextPositiveTalenDeses[i].gameObject.SetActive(false);
                TextPositiveTalentNames[i].color = Color.black;
                TextPositiveTalentUnlockPmts[i].gameObject.SetActive(true);
                // Fills UI string 211509 with the quality name of the required grade.
                TextPositiveTalentUnlockPmts[i].text = string.Format(Lang.GetUIString(211509), UIHellper.GetStrQualityNameOnGrade((QualityEnum)level));
            }
        }
        // Delays the height fix by 0.1 seconds so the description texts set above have their
        // laid-out size before Delay03 reads it.
        Invoke("Delay03", 0.1f);
    }
    void Delay03()
    {
        for (int i = 0; i < GoPositiveTalents.Length; i++)
        {

            // A visible description sets the slot height to the text rect height plus 6, e.g. 40
            // gives 46; a hidden one falls back to the slot's minHeight.
            if (TextPositiveTalenDeses[i].gameObject.activeSelf)
            {
                GoPositiveTalents[i].GetComponent<LayoutElement>().preferredHeight = TextPositiveTalenDeses[i].GetComponent<RectTransform>().rect.height + 6;
            }
            else
            {
                GoPositiveTalents[i].GetComponent<LayoutElement>().preferredHeight = GoPositiveTalents[i].GetComponent<LayoutElement>().minHeight;
            }
        }
    }
    //英雄属性界面
    public void InitHeroAttributePart(ArmyHeroData pArmyHeroData)
    {
        mHeroData = pArmyHeroData;
        TextAttackValue.text = mHeroData.damage.baseDamage.ToString();
        TextDefenseValue.text = mHeroData.damage.guard.ToString();
        TextHPValue.text = mHeroData.attackable.hp.ToString();
        TextMagicresistValue.text = mHeroData.damage.magicalDamageDec.ToString();
        TextMoveSpeedValue.text = mHeroData.moveAI.MoveSpeed.ToString();
        // The hero's attack interval is shown as the raw value, unlike the soldier page, which
        // converts it to seconds.
        TextAttackSpeedValue.text = mHeroData.attack.ainterval.ToString();
        TextAttatckDisValue.text = mHeroData.attack.arange.ToString();
        // Story and access text are inserted into UI strings 211510 and 211511.
        TextStory.text = string.Format(Lang.GetUIString(211510), mHeroData.Stroy); //英雄故事
		TextAccess.text = string.Format(Lang.GetUIString(211511), mHeroData.Access);
    }

    //英雄士兵界面
    public void InitSoldiersPart(ArmyHeroData data)
    {
        mHeroData = data;
        // A hero with zero soldier capacity gets only the no-soldier prompt and none of the stats
        // below.
        if (mHeroData.GetTotalSoldierNumber() == 0)
        {
            HaveSoldierPart.SetActive(false);
            TextNoSoldiersPmt.SetActive(true);
        }
        else
        {
            HaveSoldierPart.SetActive(true);
            TextNoSoldiersPmt.SetActive(false);
            // Drops the last two digits and adds 1, e.g. soliderid 10305 becomes 10301.
            int soliderID = (mHeroData.soliderid / 100) * 100 + 1;
            // A temporary SoldierData used only to read display values.
            SoldierData solider = new SoldierData();
            solider.InitById(0, soliderID, mHeroData.level);

            TextCarrySoldiername.text = solider.name;
            TextCarrySoldierCount.text = mHeroData.GetCurSoldierCount() + "/" + mHeroData.GetTotalSoldierNumber();

            ImageSoldierIcon.spriteName = solider.headIcon;
            TextSoldierHPValue.text = solider.attackable.hp.ToString();
            TextSoldierArmorValue.text = solider.damage.guard.ToString();
            TextSoldierAttackValue.text = solider.damage.baseDamage.ToString();
            TextSoldierMagicResistValue.text = solider.damage.magicalDamageDec.ToString();
            // Treats ainterval as milliseconds, e.g. 1500 shows as "+1.5s".
            TextSoldierAttackSpeedValue.text = string.Format("+{0}s", solider.attack.ainterval * 1.0f / 1000.0f);
            TextSoldierRangeValue.text = solider.attack.arange.ToString();
			TextSoldierMoveSpeedValue.text = solider.moveAI.MoveSpeed.ToString();

            // Per-soldier cost is base cost plus growth per level above 1, e.g. 50 + (3-1)*10 =
            // 70.
            int trangningCost = solider.creatcost + (solider.level - 1) * solider.costgrowth;
            TextSoldierTrainingCostValue.text = trangningCost.ToString();

            //当前有兵就可以提升英雄的部队小兵
            if (mHeroData.GetCurSoldierCount() < mHeroData.GetTotalSoldierNumber())
            {
                ContainerTroopsQuantity.SetActive(true);
                // Total cost of refilling the missing soldiers, e.g. 70 per soldier × (20 - 15
                // missing) = 350 gold.
                needGold = trangningCost * (mHeroData.GetTotalSoldierNumber() - mHeroData.GetCurSoldierCount());
                if (needGold <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
                {
                    TextTrangningCostValue.text = needGold.ToString();
                }
                else
                {
                    // Rich-text red marks a cost above the player's current gold.
                    TextTrangningCostValue.text = " <color=red>" + needGold + "</color>";
                }
            }
            else
            {
                ContainerTroopsQuantity.SetActive(false);
            }
        }
    }
    //英雄天赋页面的按钮
    void OnButtonHeroTalentsClick(GameObject go, PointerEventData eventData)
    {
        // InitHeroData sets the same page visibility again for the given index, then fills that
        // page.
        goHeroTalentsPart.gameObject.SetActive(true);
        goHeroAttributePart.gameObject.SetActive(false);
        goSoliderPart.gameObject.SetActive(false);
        InitHeroData(mHeroData, 0);
    }
    //英雄属性页面的按钮
    void OnButtonHeroAttributeClick(GameObject go, PointerEventData eventData)
    {
        goHeroTalentsPart.gameObject.SetActive(false);
        goHeroAttributePart.gameObject.SetActive(true);
        goSoliderPart.gameObject.SetActive(false);
        InitHeroData(mHeroData, 1);
    }
    //英雄士兵页面的按钮
    void OnButtonSoldierAttributeClick(GameObject go, PointerEventData eventData)
    {
        goHeroTalentsPart.gameObject.SetActive(false);
        goHeroAttributePart.gameObject.SetActive(false);
        goSoliderPart.gameObject.SetActive(true);
        InitHeroData(mHeroData, 2);
    }


    //天赋升级
    void OnButtonTalentUplevelClick(GameObject go, PointerEventData eventData)
    {
        MHeroUpSkillSurePanel.OpenPanel(null);
        // Reflesh is handed over as the callback, so after an upgrade this panel redraws at the
        // page it was on.
        MHeroUpSkillSurePanel.InitUpSkillSurePanel(mHeroData, Reflesh);
    }
    //重新刷新界面
    void Reflesh()
    {
        // Redraws with the stored hero and the page index from the last InitHeroData call.
        InitHeroData(mHeroData, sonPartIndex);
    }



    public void OnButtonSoldierSpeedTraningClick(GameObject go, PointerEventData eventData)
    {

        // Relies on needGold from the most recent soldier page init.
        if (needGold <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold))
        {
            QuicklyTraining();
        }
        else
        {
            // Converts only the gold shortfall into diamonds, e.g. needing 350 with 200 held
            // converts 150.
            needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(needGold - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold), SourceType.Gold);
            // The message box reports the gold shortage and calls OnSureUseDiamondSpeedTranning
            // with the player's choice.
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxWhenSourcesShort(OnSureUseDiamondSpeedTranning, new int[] { (int)SourceType.Gold }, new int[] { needGold });
        }

    }


    //请求立即训兵
    public void QuicklyTraining()
    {
        msg_c2g_hero_training_speedup pk = new msg_c2g_hero_training_speedup();
        // The hero id is narrowed to uint for the request packet.
        pk.heroid = (uint)mHeroData.id;
        pk.guid = PlayerManager.GetInstance().guid;
        NetController.Send<msg_c2g_hero_training_speedup>(10207, pk, true);

        // The screen stays locked until OnQuicklyRecoverResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen(true);

    }

    //立即训兵返回消息
    public void OnQuicklyRecoverResponse(object sender, System.EventArgs pk)
    {

        // Unlocking comes first, so the screen is freed on both success and failure results.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_hero_training_speedup res = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_hero_training_speedup>();
        if (res.result == msg_g2c_hero_training_speedup.status.success)
        {

            // On success the hero is filled to full capacity, gold is replaced by the server's
            // value and the soldier page is redrawn; other results change nothing but the server
            // time.
            mHeroData.SetCurSoliderCount(mHeroData.GetTotalSoldierNumber());
            Singleton<PlayerManager>.GetInstance().SetMoney(res.money, FirebaseAnalytics.Param.speed_heal, 0);
            //刷新界面
            InitHeroData(mHeroData, 2);
        }
        // Server time is synced from every response, whatever its result.
        Singleton<ServerTimer>.GetInstance().UpdateTime(res.server_timestamps);

    }
    void OnSureUseDiamondSpeedTranning(bool pk)
    {
        Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
        if (pk)
        {
            // Sends the request only if the player holds enough diamonds for the converted
            // shortfall; otherwise asks whether to go buy more.
            if (needDiamond <= Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                QuicklyTraining();
            }
            else
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(214102), OnIfGoMoreDiamondClick, Lang.GetUIString(14103), string.Empty);
            }
        }
    }

    void OnIfGoMoreDiamondClick(bool arg1)
    {
        Singleton<MessageBoxManager>.GetInstance().CloseMessageBox();
        if (arg1)
        {
            // Leaves for the diamond purchase flow only when the player confirms.
            UIHellper.GoToBuyDiamond();
        }
    }
}
