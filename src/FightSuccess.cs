/*
 * Shows the battle-victory result panel: Start plays the victory music and registers click
 * handlers, and OnDestroy removes them again. Outside code calls InitPanel with the fight's
 * heroes. SetRewardInfo then fills the panel with the fight cooldown, reward icons and captain
 * state, and FightDeaths shows the fallen characters. Rewards come from one of three sources,
 * chosen by the map entry mode: the map table for PVE attacks, the defense table for defense
 * fights, or the lists MapDataManager holds for any other mode. About 0.1 seconds after InitPanel,
 * a broadcast announces that the result is being shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetProto;
using Common.Base;
using Common.Tools;
using DG.Tweening;
using LitJson;

public class FightSuccess : UIPanel {

    public GameObject FightDeaths;                  //双方死亡角色
    /// <summary>
    /// Parent of every icon SetRewardInfo creates, in this order: currencies, exp, items,
    /// treasures, traps and totems, heroes. Existing children are never removed, so each call
    /// appends more icons.
    /// </summary>
    public GameObject RewardContainer;
    public Text mCommanderLevelText;           //当前统帅等级
    public Text mCommanderExpText;             //当前经验值
    public Slider mCommanderExpSlider;        //升级进度;
    /// <summary>
    /// Turned on only when MapDataManager has no captain info.
    /// </summary>
    public Text UnCaptainLabel;
    public GameObject mCaptainFight;           //统帅信息。如果没有点击统帅领取图标
    /// <summary>
    /// Active only when captain info exists and its recover_tm is above zero.
    /// </summary>
    public GameObject IsDeathText;             
    public AtlasImage mCaptainHeadImg;         //统帅图片
    public Button ReturnBtn;
    public Button ReplayBtn;
    /// <summary>
    /// Shows either the no-cooldown string or the remaining fight cooldown as formatted time.
    /// </summary>
    public Text mCDText;

    /// <summary>
    /// Click target for OnShare; its handler is registered in Start and cleared in OnDestroy.
    /// </summary>
    public GameObject goShare;


    void Start()
    {
        SetMaskPanelEnable();
        AudioPlayer.GetInstance().PlayMusic("bgm_battle_victory");

        EventTriggerManager.SetClickHandler(ReturnBtn.gameObject, ReturnMain);
        EventTriggerManager.SetClickHandler(ReplayBtn.gameObject, ReplayClick);
        // The replay button gets the gray material as soon as the panel starts.
        ReplayBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
        EventTriggerManager.SetClickHandler(goShare, OnShare);
    }


    void OnDestroy()
    {
        // Clears exactly the three handlers that Start registers; a handler added in Start needs a
        // matching clear here.
        EventTriggerManager.SetClickHandler(ReturnBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(ReplayBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(goShare, null);
    }

    void OnShare(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    { 
        // A platform type string of "100" routes sharing through FaceBookSDK; every other value
        // uses the SDKFactory interface. Both paths pass the same share id.
        if (PlayerManager.GetInstance().CurPlatfromType == "100")
        { //脸书逻辑
            FaceBookSDK.ShareImg(100003);
        }
        else
        {
            SDKFactory.GetInterface.Share(100003);
        }
    }


    public void ReturnMain(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // If the previous scene was the main scene, the main scene is loaded again. Otherwise the
        // map scene is loaded and listeners are told the player returned from battle.
        if (MapDataManager.GetInstance().PreviousSceneIsMain())
            SceneManager.GetInstance().LoadScene(GlobalConfig.GetInstance().MainSceneName);
        else
        {
            SceneManager.GetInstance().LoadScene("map");
            Messenger.Broadcast("NOTIFY_CLICK_RETURN_MAP_FROM_BATTLE");
        }
    }

    public void ReplayClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
    }


    /// <summary>
    /// SetRewardInfo runs first, so the reward icons and captain state are in place before
    /// FightDeaths fills its own list and before the delayed show broadcast.
    /// </summary>
    public  void InitPanel(List<msg_MapFightHeroes> fightHeroList)
    {
        SetRewardInfo();
        FightDeaths.GetComponent<FightDeaths>().InitPanel(fightHeroList);


        // Invoke finds Delay01 by its name string, so renaming the method means updating this
        // string too.
        Invoke("Delay01",0.1f);
    }

    void Delay01()
    {
        Messenger.Broadcast<bool>("NOTIFY_FIGHT_RESULT_SHOW", true);
    }

    /// <summary>
    /// 设置奖励
    /// </summary>
    public void SetRewardInfo()
    {
        // Everything starts empty, so any source that does not fill a given array or list simply
        // produces no icons for it.
        int[] rewardSourceType = new int[0];
        int[] rewardAmount = new int[0];
        int[] rewardExpType = new int[0];
        int[] rewardExpAmount = new int[0];
        List<msg_item> rewardItemList = new List<msg_item>();
        List<msg_treasure> rewardTreasureList = new List<msg_treasure>();
        List<msg_TrapTotem> rewardTrapTotemList = new List<msg_TrapTotem>();
        List<msg_Heros> heroList = new List<msg_Heros>();

        int cDTime = PlayerData.GetInstance().GetCurFightCDTime();

        // A cooldown of 0 selects string 13704's sibling 13703. Any other value is multiplied by
        // 1000, cast to ulong and formatted into string 13704.
        if (cDTime == 0)
        {
            mCDText.text = Lang.GetUIString(13703);
        }
        else
        {
            mCDText.text = string.Format(Lang.GetUIString(13704), Util.GetNeedTimeStr((ulong)cDTime * 1000));
        }

        // PVE reads currency and exp rewards from the map table row for the entered map id, and
        // items from MapDataManager. Defense reads currency and items from the defense table. Any
        // other mode uses the reward lists MapDataManager holds, including heroes, treasures and
        // traps.
        if(MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE)
        {
            int iMapID = MapDataManager.GetInstance().GetEnterMapID();
            rewardSourceType = TableDataManager.GetInstance().mapidTable.GetIntArray(iMapID, "gaintype");
            rewardAmount = TableDataManager.GetInstance().mapidTable.GetIntArray(iMapID, "gainamount");
            rewardExpType = TableDataManager.GetInstance().mapidTable.GetIntArray(iMapID, "exptype");
            rewardExpAmount = TableDataManager.GetInstance().mapidTable.GetIntArray(iMapID, "expamount");
            rewardItemList = MapDataManager.GetInstance().GetRewardItemList();
        }
        else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE)
        {
            int iDefenseFightID = MapDataManager.GetInstance().GetDefenseFightID();
            rewardSourceType = TableDataManager.GetInstance().defenseTable.GetIntArray(iDefenseFightID, "gaintype");
            rewardAmount = TableDataManager.GetInstance().defenseTable.GetIntArray(iDefenseFightID, "gainamount");

            int[] itemType = TableDataManager.GetInstance().defenseTable.GetIntArray(iDefenseFightID, "itemtype");
            int[] itemAmount = TableDataManager.GetInstance().defenseTable.GetIntArray(iDefenseFightID, "itemamount");
            // itemtype and itemamount are read in parallel by index, and the first negative type
            // ends the list. For example, types {5, 9, -1} with amounts {2, 1, 0} give two items,
            // with counts 2 and 1; the amount is cast to uint.
            for (int index = 0; index < itemType.Length; index ++ ) 
            {
                if(itemType[index] < 0)
                    break;
                msg_item item = new msg_item();
                item.itemid = itemType[index];
                item.count = (uint)itemAmount[index];
                rewardItemList.Add(item);
            }
        }
        else
        {
            // Splits each resource reward into two parallel arrays, types and counts, so the
            // display loop below can treat them like the table-driven rewards.
            List<msg_RewardRes> rewardResList = MapDataManager.GetInstance().GetRewardResource();
            List<int> rewardResTypeList = new List<int>();
            List<int> rewardResCountList = new List<int>();
            for (int i = 0; i < rewardResList.Count; ++ i )
            {
                rewardResTypeList.Add((int)rewardResList[i].res_type);
                rewardResCountList.Add((int)rewardResList[i].res_num);
            }
            rewardSourceType = rewardResTypeList.ToArray();
            rewardAmount = rewardResCountList.ToArray();

            heroList = MapDataManager.GetInstance().GetObtainHeros();
            rewardItemList = MapDataManager.GetInstance().GetRewardItemList();
            rewardTreasureList = MapDataManager.GetInstance().GetRewardTreasureList();
            rewardTrapTotemList = MapDataManager.GetInstance().GetRewardTrapTotemList();
        }

        // A negative type marks the end of the list, and later entries are ignored. For example,
        // gaintype {1, 4, -1, 2} creates two icons, labelled with gainamount[0] and gainamount[1].
        for (int i = 0; i < rewardSourceType.Length; i++)
        {
            if (rewardSourceType[i] < 0)
                break;

            // If the prefab does not instantiate, that reward is skipped and the loop goes on to
            // the next one.
            var go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
            if (go == null)
            {
                continue;
            }
            // SetParent keeps the world position by default, so the local position, scale and
            // rotation are reset to put the icon at the container origin with no scaling or
            // rotation.
            go.transform.SetParent(RewardContainer.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

            AtlasImage atlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            atlasImage.atlas = Util.LoadResource<Atlas>("Atlas/Currency");
            atlasImage.spriteName = UIHellper.GetSpriteNameDependOnSourceBg(rewardSourceType[i]);

            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = rewardAmount[i].ToString();
        }

        // rewardExpAmount must align index for index with rewardExpType.
        for (int i = 0; i < rewardExpType.Length; i++)
        {
            // Exp rewards use the same currency atlas and the same sprite lookup as the resource
            // rewards above, with the same negative-type stop rule.
            if (rewardExpType[i] < 0)
                break;

            var go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
            if (go == null)
            {
                continue;
            }
            go.transform.SetParent(RewardContainer.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

            AtlasImage atlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            atlasImage.atlas = Util.LoadResource<Atlas>("Atlas/Currency");
            atlasImage.spriteName = UIHellper.GetSpriteNameDependOnSourceBg(rewardExpType[i]);

            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = rewardExpAmount[i].ToString();
        }

        for (int i = 0; i < rewardItemList.Count; i++)
        {
            var go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
            if (go == null)
            {
                continue;
            }
            go.transform.SetParent(RewardContainer.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

            ItemType itemType = ItemManager.GetInstance().GetItemType(rewardItemList[i].itemid);
            // The item's icon name and quality both come from the items table row for the item id.
            // The quality, cast to QualityEnum, picks the frame sprite.
            string iconResName = TableDataManager.GetInstance().itemsTable.GetString(rewardItemList[i].itemid, "icon");
            int quality = TableDataManager.GetInstance().itemsTable.GetInt(rewardItemList[i].itemid, "quality");
            Atlas itemAltas = null;
            itemAltas = Util.LoadResource<Atlas>("Atlas/Goods");

            AtlasImage atlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            atlasImage.atlas = itemAltas;
            atlasImage.spriteName = iconResName;
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = rewardItemList[i].count.ToString();
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
        }

        for (int i = 0; i < rewardTreasureList.Count; i++)
        {
            var go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
            if (go == null)
            {
                continue;
            }
            go.transform.SetParent(RewardContainer.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

            // Each treasure entry counts as one icon labelled "1". The icon name comes from the
            // treasure table, and the frame comes from the message's qt value.
            string iResName = TableDataManager.GetInstance().treasureTable.GetString(rewardTreasureList[i].treasureid, "icon");

            AtlasImage atlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            atlasImage.atlas = Util.LoadResource<Atlas>("Atlas/Teasure");
            atlasImage.spriteName = iResName;
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "1";
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)rewardTreasureList[i].qt);
        }


        for (int i = 0; i < rewardTrapTotemList.Count; i++)
        {
            var go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
            if (go == null)
            {
                continue;
            }
            go.transform.SetParent(RewardContainer.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

            // Trap and totem icons use the listpic column of the trigger table row for data_id.
            // The frame comes from the quality field carried in the message.
            string iResName = TableDataManager.GetInstance().triggerTable.GetString((int)rewardTrapTotemList[i].data_id, "listpic");

            AtlasImage atlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            atlasImage.atlas = Util.LoadResource<Atlas>("Atlas/Totemandtrap");
            atlasImage.spriteName = iResName;
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "1";
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)rewardTrapTotemList[i].quality);
        }

        for (int i = 0; i < heroList.Count; i++)
        {
            var go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RewardIcon")) as GameObject;
            if (go == null)
            {
                continue;
            }
            go.transform.SetParent(RewardContainer.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

            // Integer division keeps the hundreds prefix and sets the last two digits to 01. For
            // example, dataid 20537 gives 205 * 100 + 1 = 20501, and that row's grade and
            // fighthead are used.
            int iHeroID = (int)heroList[i].dataid / 100 * 100 + 1;
            int iGrade = TableDataManager.GetInstance().heroesTable.GetInt(iHeroID , "grade");

            AtlasImage atlasImage = go.transform.FindChild("Image").gameObject.GetComponent<AtlasImage>();
            atlasImage.atlas = Util.LoadResource<Atlas>("Atlas/Herohead");
            atlasImage.spriteName = TableDataManager.GetInstance().heroesTable.GetString(iHeroID , "fighthead");
            go.transform.FindChild("Text").gameObject.GetComponent<Text>().text = "1";
            go.transform.FindChild("FreamImg").gameObject.GetComponent<AtlasImage>().spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)iGrade);
        }

        // 统帅死亡
        if (MapDataManager.GetInstance().GetCaptainInfo() != null
            && MapDataManager.GetInstance().GetCaptainInfo().recover_tm > 0)
        {
            // IsDeathText is set on every call, so it also turns off when a later call sees no
            // captain or a recover_tm of zero.
            IsDeathText.gameObject.SetActive(true);
        }
        else
        {
            IsDeathText.gameObject.SetActive(false);
        }
        
        //显示统帅信息
        msg_Captain captainInfo = MapDataManager.GetInstance().GetCaptainInfo();
        // With captain info, the head icon is shown at normal color (its material set to null),
        // the level text and exp bar are filled, and the captain block is switched on.
        if (captainInfo != null)
        {
            CommanderHeroData cData = CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId((int)captainInfo.dataid);
            mCaptainHeadImg.spriteName = cData.headIcon;
            mCaptainHeadImg.material = null;

            // Exp is counted from the start of the current level. For example, an exp of 1500 with
            // accumulateexp 1200 and requiredexp 600 gives 300, so the bar fills to 300 / 600 =
            // 0.5.
            int iCurExp = (int)captainInfo.exp - TableDataManager.GetInstance().captainTable.GetInt((int)captainInfo.dataid, "accumulateexp"); // 扣掉前几级升级所需要的经验
            // The level shown is the last two digits of heroID; heroID 1207 displays as "Lv.7".
            mCommanderLevelText.text = string.Format(@"Lv.{0}", cData.heroID % 100);
            // The slider is reset to 0, so the tween always animates up from empty to the target
            // fraction over 0.3 seconds.
            mCommanderExpSlider.value = 0;
            float mValue = (1.0f * iCurExp / cData.requiredexp);

            DOTween.To(() => mCommanderExpSlider.value, value => mCommanderExpSlider.value = value, mValue, 0.3f);

            mCommanderLevelText.gameObject.SetActive(true);
            mCaptainFight.SetActive(true);
            mCommanderExpSlider.gameObject.SetActive(true);           
        }
        else  // 如果没有统帅信息则部份统帅信息变灰
        {
            // Without captain info, the head image is grayed and the level and exp bar are hidden;
            // mCaptainFight is left in whatever state it already has.
            mCaptainHeadImg.material = Util.LoadResource<Material>("Materials/ImageGray");
            mCommanderLevelText.gameObject.SetActive(false);
            mCommanderExpSlider.gameObject.SetActive(false);
            UnCaptainLabel.gameObject.SetActive(true);
        }
    }
}
