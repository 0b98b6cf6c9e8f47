// The main city scene and the world map scene.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class CityScenes
    {
        /// <summary>The guide's chapters that build a building: the build button, the building's row and the confirm.</summary>
        static readonly GuideGroupEnum[] kBuildingChapters = { GuideGroupEnum.BuildJianTa, GuideGroupEnum.BuildQiShiDaTing,
            GuideGroupEnum.BuildHuiTuShi, GuideGroupEnum.BuildRsBuild, GuideGroupEnum.BuildJinKu, GuideGroupEnum.BuildMuCaiKu };

        /// <summary>The main city (GameConfig MainSceneName): the city camera and grid, the building manager, UIMain with its panels, the notices.</summary>
        public static void City()
        {
            Camera uiCamera = CityGround(SceneType.Main);
            Add<BuildingManager>(new GameObject("BuildingManager"));
            UIMain main = MainCanvas(uiCamera);
            GameObject handles = GameObject.Find("GameObjectHandle");
            BuildingTips(handles, main);
            Carriage(handles.GetComponent<BuildingTipUIController>());
            BuildingConfirm(handles);
            Rewards(uiCamera);
            Alerts(uiCamera);
            DragonNest();
            // The city's ground: a tap on it unselects the building, as does the guide when it hides a building's buttons.
            Ground();
        }

        /// <summary>The dragons' nest beside the castle: a tap opens the commanders' panel (the guide's dragons chapter
        /// points at it).</summary>
        static void DragonNest()
        {
            GameObject nest = new GameObject("DragonNest");
            nest.AddComponent<MeshCollider>();
            nest.transform.position = new Vector3(-800f, 0f, 800f);
            Add<ScenePortalController>(nest).Type = PanelName.Commander;
            GuideAgent(nest, GuideGroupEnum.DragonsUnlock, 2).ObjectType = BelongToObjectType.ThreeD;
        }

        /// <summary>The carriage on the road before the castle, waiting for the player's Facebook account: tapped, it
        /// shows the bind buttons (the guide's Facebook chapter points at it).</summary>
        static void Carriage(BuildingTipUIController tips)
        {
            GameObject carriage = new GameObject("Carriage");
            carriage.transform.position = new Vector3(50f, 0f, -1350f);
            carriage.AddComponent<BoxCollider>().size = new Vector3(200f, 100f, 100f);
            carriage.AddComponent<CarriageController>().GameObjectHandle = tips;
            GuideAgent(carriage, GuideGroupEnum.FaceBookMache, 2).ObjectType = BelongToObjectType.ThreeDNotMove;
        }

        /// <summary>The bar that confirms or cancels a new building's place (the guided defence builds a tower too).</summary>
        public static CreateBuildingConfirm BuildingConfirm(GameObject handles)
        {
            CreateBuildingConfirm confirm = Add<CreateBuildingConfirm>(Child(handles, "CreateBuildingConfirm"));
            Nest(confirm.CreateBuildingConfirmCanvasBtnPanel, confirm.CreateBuildingConfirmOkBtn, confirm.BtnCancel);
            GuideAgent(confirm.CreateBuildingConfirmOkBtn.gameObject, GuideSteps(4, kBuildingChapters));
            confirm.CreateBuildingConfirmCanvasBtnPanel.gameObject.SetActive(false);
            return confirm;
        }

        /// <summary>The canvas that shows what a reward gave: its panel (tapped away when all show) holds the row of
        /// slots, made from the hidden slot template, and the tap prompt.</summary>
        static void Rewards(Camera uiCamera)
        {
            GeneralGetObjsCanvas rewards = Add<GeneralGetObjsCanvas>(Canvas("GeneralGetObjsCanvas", uiCamera));
            Nest(rewards.MGeneralGetObjsPanel, rewards.Container, rewards.PosStart, rewards.TextClickPmt);
            rewards.TextClickPmt.text = "Tap to close";
            Add<GetObjPos>(rewards.PosStart.gameObject).gameObject.SetActive(false);
            // The hero's page slides its two halves in.
            Slots(rewards.MGeneralGetHeroPanel, "tfLayout", 2);
            GuideAgent(rewards.MGeneralGetHeroPanel.goBg, GuideGroupEnum.ExplorePub, 4);
            GuideAgent(rewards.MGeneralGetCaptainPanel.goBg, GuideGroupEnum.DragonsUnlock, 3);
            GuideAgent(rewards.MGeneralGetObjsPanel, GuideGroupEnum.GetAchievement, 145);
            foreach (GameObject panel in new[] { rewards.MGeneralGetObjsPanel, rewards.MGeneralGetHeroPanel.gameObject, rewards.MGeneralGetCaptainPanel.gameObject })
                panel.SetActive(false);
        }

        /// <summary>What the main city and the fight scenes share: the city camera on its path, the UI camera, the event
        /// system, the scene's settings, the building grid and the canvas of the objects' handles. Answers the UI camera.</summary>
        public static Camera CityGround(SceneType type)
        {
            Camera camera = MainCamera();
            // The city camera looks down on the ground at 45 degrees, as the scene file sets it.
            camera.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
            Add<CameraController>(camera.gameObject);
            Add<MainCamera>(camera.gameObject);
            Camera uiCamera = new GameObject("UICamera").AddComponent<Camera>();
            Add<UICamera>(uiCamera.gameObject);
            EventSystem();
            // From 3000 units back it sees the whole building grid (40 cells of 100 about the origin).
            Config(type).CameraDefaultPos = new Vector3(0f, 2100f, -2100f);
            CameraPath(camera);
            BuildingGrid();
            ScaleCanvas(Canvas("GameObjectHandle", camera));
            return uiCamera;
        }

        /// <summary>The buttons over a selected building: BuildingTipUIController's panels, each with the buttons its
        /// name tells (Info, LevelUP, Enter, Cancel, SpeedUp, Remove, Retrieve), hidden until a building is tapped.</summary>
        static void BuildingTips(GameObject handleCanvas, UIMain main)
        {
            BuildingTipUIController tips = Add<BuildingTipUIController>(handleCanvas);
            Object.Destroy(tips.BarracksCanvas.gameObject);
            tips.BarracksCanvas = (UIBarracksList)PanelOf(main, PanelName.Barracks);
            TipButtons(tips.OneButtonHelp, "InfoButton");
            TipButtons(tips.TwoButtonBind, "goFacebook", "goGoogle");
            TipButtons(tips.OneButtonInfo, "InfoButton");
            TipButtons(tips.OneButtonDel, "RemoveButton");
            TipButtons(tips.OneButtonPub, "InfoButton");
            GuideAgent(tips.OneButtonPub.GetComponent<HandleButtonControl>().InfoButton.gameObject, GuideGroupEnum.ExplorePub, 20);
            TipButtons(tips.TwoButtonNormalLU, "InfoButton", "LevelUPButton");
            TipButtons(tips.TwoButtonNormalZM, "InfoButton", "RemoveButton");
            TipButtons(tips.ThreeButtonNormal, "InfoButton", "LevelUPButton", "EnterButton");
            GuideAgent(tips.ThreeButtonNormal.GetComponent<HandleButtonControl>().EnterButton.gameObject, GuideGroupEnum.UpLevelJinKuang, 4);
            TipButtons(tips.TwoButtonNormal, "InfoButton", "EnterButton");
            TipButtons(tips.ThreeButtonLevelUP, "InfoButton", "CancelButton", "SpeedUpButton");
            TipButtons(tips.FourButtonLevelUP, "InfoButton", "CancelButton", "SpeedUpButton", "EnterButton");
            TipButtons(tips.TrapTotemPanelTwoButton, "InfoButton", "RetrieveButton");
            TipButtons(tips.TrapTotemPanelThreeButton, "InfoButton", "LevelUPButton", "RetrieveButton");
            TipButtons(tips.TwoButtonNormalBase, "InfoButton", "EnterButton");
            TipButtons(tips.ThreeButtonNormalBase, "InfoButton", "LevelUPButton", "EnterButton");
            GuideAgent(tips.ThreeButtonNormalBase.GetComponent<HandleButtonControl>().LevelUPButton.gameObject, GuideSteps(3, GuideGroupEnum.UpLevelBaseTo2, GuideGroupEnum.UpLevelBaseTo3));
            TipButtons(tips.FourButtonLevelUPBase, "InfoButton", "CancelButton", "SpeedUpButton", "EnterButton");
            TipButtons(tips.OneButtonKingDefBarracks, "mKingDefBarracksBtn");
            // The name over the building: its level, and its name below.
            tips.NamePanel.AddComponent<Text>();
            Label(tips.NamePanel, "NameText");
            tips.NamePanel.SetActive(false);
        }

        static void TipButtons(GameObject panel, params string[] buttons)
        {
            HandleButtonControl control = Add<HandleButtonControl>(panel);
            foreach (FieldInfo field in typeof(HandleButtonControl).GetFields())
            {
                Object value = field.GetValue(control) as Object;
                GameObject go = value as GameObject ?? (value as Button)?.gameObject;
                if (go == null)
                    continue;
                if (System.Array.IndexOf(buttons, field.Name) < 0)
                {
                    Object.Destroy(go);
                    field.SetValue(control, null);
                }
                else if (value is Button)
                    go.AddComponent<Image>();
            }
            panel.SetActive(false);
        }

        /// <summary>The main canvas: UIMain, the top bar of the player's name and money, and the panels in UIMain's list
        /// (indexed by PanelName; UIMain itself has no slot).</summary>
        public static UIMain MainCanvas(Camera uiCamera)
        {
            GameObject canvas = Canvas("MainCanvas", uiCamera);
            UIMain main = Add<UIMain>(canvas);
            // The four bars (top, bottom, left, right) that slide away while a building is placed.
            Slots(main, "tfLayouts", 4);
            // What the guide shows of the main canvas (by MainUiNames), and the buttons it points at.
            Add<GuideMainUIControl>(canvas).ControlUIs = new GameObject[] { main.tfLayouts[2].gameObject, main.BuildButton.gameObject, main.MapButton.gameObject, main.TalkButton.gameObject };
            GuideAgent(main.BuildButton.gameObject, GuideSteps(2, kBuildingChapters));
            GuideAgent(main.MapButton.gameObject, GuideGroupEnum.EnterMap, 1);
            GuideAgent(main.HeroButton.gameObject, GuideSteps(2, GuideGroupEnum.UpHeroLevel, GuideGroupEnum.UpHeroSkill, GuideGroupEnum.UpHeroGrade));
            GuideAgent(main.AchievementButton.gameObject, GuideGroupEnum.GetAchievement, 2);
            GuideAgent(main.SetButton.gameObject, GuideGroupEnum.ChoosePlayerPhoto, 2);
            Add<UIMainUpdateDatas>(Child(canvas, "TopBar"));
            Add<CountDown>(main.mTextSaveDragonLeftTime.gameObject);
            Nest(main.mSaveDragonBtn, main.mSaveDragonTimeBgImg, main.mTextSaveDragonLeftTime);
            // The intrusion's button with its time, and its panel: the invaders, the rewards and the start.
            Nest(main.mIntrusionBtn, main.mIntrusionTime);
            main.mIntrusionBtn.SetActive(false);
            KingIntrusionPanel intrusion = main.mKingIntrusionPanel;
            foreach (string field in new string[] { "mHeroFreams", "mHeroIcons" })
                Slots(intrusion, field, 9);
            foreach (string field in new string[] { "mRewardFreams", "mRewardIcons" })
                Slots(intrusion, field, 4);
            intrusion.mBeginDefBtn.AddComponent<Image>();
            intrusion.gameObject.SetActive(false);
            Add<TaskShortcut>(Child(canvas, "TaskShortcut"));
            // The left menu's fold, unfolded: a task's guide to a menu button asks it how long the menu takes to unfold.
            Add<MainLeftToggle>(Child(canvas, "MainLeftToggle")).BtUp.SetActive(false);
            // The GM command box: its toggle shows the field and the send button, as the scene wires them.
            CmdToggle cmd = Add<CmdToggle>(Child(canvas, "CmdToggle"));
            cmd.MToggle.isOn = false;
            cmd.MToggle.onValueChanged.AddListener(on => cmd.OnToggleClick());
            cmd.MButton.gameObject.AddComponent<Image>();
            cmd.MButton.onClick.AddListener(cmd.OnSendClick);
            cmd.OnToggleClick();
            WorldChat(main.goWorldChatCanvas);
            UIPanel[] panels =
            {
                null,
                Heroes(uiCamera),
                Warehouse(uiCamera),
                Science(uiCamera),
                Smithy(uiCamera),
                Buildings(uiCamera),
                Treasures(uiCamera),
                Settings(uiCamera),
                Panel<UIVIPList>(uiCamera),
                Tasks(uiCamera),
                Panel<UISignInList>(uiCamera),
                Barracks(uiCamera),
                Pub(uiCamera),
                Shop(uiCamera),
                Commanders(uiCamera),
                Rank(uiCamera),
                Mail(uiCamera),
                Panel<ActivityCanvas>(uiCamera),
                Friends(uiCamera),
                Panel<BindAccountSetDoneCanvas>(uiCamera),
                SevenDays(uiCamera),
                SaveDragon(uiCamera),
            };
            // The list's panels are base panels: their close brings the main canvas back.
            foreach (UIPanel panel in panels)
                if (panel != null)
                    panel.BasePanel = true;
            typeof(UIMain).GetField("uiPanels", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, panels);
            // The squad's canvas, which the squad button opens through the bridge.
            Add<SquadUIBridge>(new GameObject("SquadUIBridge")).SquadCanvas = Squad(uiCamera);
            return main;
        }

        /// <summary>The warehouse: its list, the shown item's page with its buttons, and the sell, compose and gains
        /// panels over it, hidden until opened.</summary>
        static UIWarehouseList Warehouse(Camera uiCamera)
        {
            UIWarehouseList list = Panel<UIWarehouseList>(uiCamera);
            WarehouseItemInformation page = list.ItemInformation;
            foreach (Button button in new Button[] { page.ButtonComposeItem, page.ButtonUseItem, page.ButtonSellItem })
                button.gameObject.AddComponent<Image>();
            foreach (UIPanel panel in new UIPanel[] { list.SailingItemsCanvas, list.DebrisComposePanel, list.GetingItem })
                panel.gameObject.SetActive(false);
            return list;
        }

        /// <summary>The map's log: its rows, the fight backs left and their buy button, and a raid's page (the raider, the
        /// heroes' losses and the money lost) or a beaten-off raid's page, hidden until opened.</summary>
        static void MapLog(GameObject panel)
        {
            LogPanel log = Add<LogPanel>(panel);
            foreach (Component page in new Component[] { log.mPvpPointFaildPanel, log.mPvpPointWinPanel })
            {
                foreach (string field in new string[] { "mFreams", "mIcons", "mTroopsNum" })
                    Slots(page, field, 8);
                page.gameObject.SetActive(false);
            }
            foreach (string field in new string[] { "mResBg", "mResIcon", "mResName", "mNum" })
                Slots(log.mPvpPointFaildPanel, field, 4);
            log.mPvpPointFaildPanel.mFCBtn.AddComponent<Image>();
            log.mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
            Child(panel, "BtClose").AddComponent<Button>().onClick.AddListener(log.CloseUI);
            panel.SetActive(false);
        }

        /// <summary>The squad: its overview (the fighting heroes, the commander, the four treasure places) and the
        /// commanders', heroes' and treasures' lists it opens, each hidden until opened.</summary>
        static UISquadCanvas Squad(Camera uiCamera)
        {
            UISquadCanvas squad = Panel<UISquadCanvas>(uiCamera);
            // A base panel: its close brings the main canvas back.
            squad.BasePanel = true;
            ShowNowSettingPnl overview = Add<ShowNowSettingPnl>(Child(squad.gameObject, "ShowNowSettingPnl"));
            overview.BtOneKeySupplySoldier.gameObject.AddComponent<Image>();
            GuideAgent(overview.BtAttack.gameObject, GuideStep(GuideGroupEnum.ShowFight, 4), GuideStep(GuideGroupEnum.SetAllBattle, 14),
                GuideStep(GuideGroupEnum.Mission1_1, 5));
            GuideAgent(overview.BtOneKeySupplySoldier.gameObject, GuideGroupEnum.Mission1_1, 4);
            for (int i = 0; i < 4; i++)
                Add<UITreasuresDisplatPanel>(Child(overview.gameObject, "Treasure" + i));
            UIBattleCommandersListPanel commanders = Add<UIBattleCommandersListPanel>(Child(squad.gameObject, "UIBattleCommandersListPanel"));
            UIBattleHerosListPanel heroes = Add<UIBattleHerosListPanel>(Child(squad.gameObject, "UIBattleHerosListPanel"));
            // The guide's squad chapter: a free place, three heroes' rows and their confirm, then the commander's place,
            // his row and its confirm.
            Add<GuideAgentContainerController>(overview.herosContainer).Ids = GuideSteps(GuideGroupEnum.SetAllBattle, 5);
            Add<GuideAgentContainerController>(heroes.Container.gameObject).Ids = GuideSteps(GuideGroupEnum.SetAllBattle, 6, 7, 8);
            GuideAgent(heroes.BtnSure.gameObject, GuideGroupEnum.SetAllBattle, 9);
            GuideAgent(overview.ImageAddBg, GuideGroupEnum.SetAllBattle, 11);
            Add<GuideAgentContainerController>(commanders.Container.gameObject).Ids = GuideSteps(GuideGroupEnum.SetAllBattle, 12);
            GuideAgent(commanders.BtnSure.gameObject, GuideGroupEnum.SetAllBattle, 13);
            squad.FourSonPanels = new UIPanel[]
            {
                overview,
                commanders,
                heroes,
                Add<UIBattbleTreasureListPanel>(Child(squad.gameObject, "UIBattbleTreasureListPanel")),
            };
            foreach (UIPanel panel in squad.FourSonPanels)
                panel.gameObject.SetActive(false);
            return squad;
        }

        /// <summary>Save the dragon: the seven pieces' frames (named with their index after '_', which the tip reads), each
        /// with its icon and count, the time left and the take button.</summary>
        static SaveDragonCanvas SaveDragon(Camera uiCamera)
        {
            SaveDragonCanvas panel = Panel<SaveDragonCanvas>(uiCamera);
            panel.ImageItemKuangs = new Image[7];
            panel.ImageItemIcon = new Common.Tools.AtlasImage[7];
            panel.TextItemNeedPerCount = new Text[7];
            for (int i = 0; i < 7; i++)
            {
                GameObject frame = Child(panel.gameObject, "ImageItemKuang_" + i);
                panel.ImageItemKuangs[i] = frame.AddComponent<Image>();
                panel.ImageItemIcon[i] = Add<Common.Tools.AtlasImage>(Child(frame, "ImageItemIcon"));
                panel.TextItemNeedPerCount[i] = Label(frame, "TextItemNeedPerCount");
            }
            Add<CountDown>(panel.TextLeftTime.gameObject);
            panel.ButtonGet.gameObject.AddComponent<Image>();
            return panel;
        }

        static UIPanel PanelOf(UIMain main, PanelName name)
        {
            return ((UIPanel[])typeof(UIMain).GetField("uiPanels", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main))[(int)name];
        }

        /// <summary>The building panel: the list of buildings to build, the traps and totems to place, a building's page, its upgrade pages.</summary>
        static UIBuildingUpgradesList Buildings(Camera uiCamera)
        {
            UIBuildingUpgradesList list = Panel<UIBuildingUpgradesList>(uiCamera, "BuildingUpgradesCanvas");
            // A building's page: its six attribute rows, each with its name, value and icon.
            BuildingNamePanel info = Add<BuildingNamePanel>(list.BuildingNamePanel);
            foreach (string field in new string[] { "Attributes", "AttributeNames", "AttributeValues", "AttributeIcons" })
                Slots(info, field, 6);
            for (int i = 0; i < 6; i++)
                Nest(info.Attributes[i], info.AttributeNames[i], info.AttributeValues[i], info.AttributeIcons[i]);
            // The closes (the canvas's and the page's own), which take the panel back to its lists and bring the main canvas back.
            EventTriggerManager.SetClickHandler(Child(list.gameObject, "BtClose"), list.CloseUI);
            EventTriggerManager.SetClickHandler(info.CloseUIBtn.gameObject, list.CloseUI);
            // The lists' rows, at which the guide points by their place (the tower first of the defence buildings; the
            // hall, map room, interior hall, treasury and timber store at theirs in GameConfig's function buildings).
            BuildingListPanel rows = Add<BuildingListPanel>(list.ListContainerPanel);
            Add<GuideAgentContainerController>(rows.DefenseGrid.gameObject).Ids = GuideSteps(GuideGroupEnum.BuildJianTa, 3);
            Add<GuideAgentContainerController>(rows.Grid.gameObject).Ids = GuideSteps(3, System.Array.FindAll(kBuildingChapters, g => g != GuideGroupEnum.BuildJianTa));
            Add<PitfallTotemListPanel>(list.TrapTotemContainerPanel);
            UpgradeSlots(Add<BuildingUpgrade>(list.BuildingUpgradesPanel));
            UpgradeSlots(list.mainBaseBuildingUpgrade);
            GuideAgent(list.mainBaseBuildingUpgrade.BtUpgradeTime.gameObject, GuideSteps(4, GuideGroupEnum.UpLevelBaseTo2, GuideGroupEnum.UpLevelBaseTo3));
            Add<BuildingUpgradeLimit>(list.BuildingUpgradesLimitPanel);
            foreach (GameObject page in new GameObject[] { list.BuildingNamePanel, list.BuildingUpgradesPanel, list.BuildingUpgradesLimitPanel, list.mainBaseBuildingUpgrade.gameObject })
                page.SetActive(false);
            return list;
        }

        /// <summary>The smithy's panel: the traps' and totems' list with its four tabs (all, totems, traps, recovery), the
        /// decomposition's box, and a trap's or totem's level-up page with its three costs.</summary>
        static UITechupgradeCanvas Smithy(Camera uiCamera)
        {
            UITechupgradeCanvas smithy = Panel<UITechupgradeCanvas>(uiCamera);
            TrapListPanel list = smithy.mTrapListPanel;
            SignalTabs(list.mUIButtonsTopParent, list.mAllBtn, list.mTotemBtn, list.mTrapBtn, list.mRecoveryBtn);
            Nest(list.RecoveryInfoObj, list.mInfoText, list.mHonorNum, list.mHonorIconImg, list.mHonorFreamImg, list.RecoveryOkBtn, list.RecoveryCloseBtn);
            list.RecoveryInfoObj.SetActive(false);
            foreach (string field in new string[] { "mConsumeText", "mConsumeImg", "mConsumeObj" })
                Slots(smithy.mStrengthenPanel.mUplevelPanel, field, 3);
            return smithy;
        }

        /// <summary>An upgrade page's rows: six attributes, and two costs each with its amount and icon.</summary>
        static void UpgradeSlots(Component page)
        {
            foreach (string field in new string[] { "AttriButeObj", "BeforeAttriButeText", "AfterAttriButeText", "AttriButeNameTeXT", "AttriButeIcon" })
                Slots(page, field, 6);
            Slots(page, "NeedResourse", 2);
            foreach (GameObject cost in (System.Collections.Generic.List<GameObject>)page.GetType().GetField("NeedResourse").GetValue(page))
            {
                Label(cost, "Text");
                Add<Common.Tools.AtlasImage>(Child(cost, "Image"));
            }
        }

        /// <summary>The resource panel: the filter tabs, the totals, the list, the upgrade queue's row and the selected
        /// node's page.</summary>
        static UIBuildingScience Science(Camera uiCamera)
        {
            UIBuildingScience science = Panel<UIBuildingScience>(uiCamera);
            GameObject tabs = Child(science.gameObject, "Tabs");
            SignalTabs(tabs, science.BtAll, science.BtCreateGold, science.BtCreateWood, science.BtCreateStone, science.BtCreateObsidian);
            Nest(science.ResValuePanel, science.TextTotalSavetValue, science.TextTotalProductValue, science.ImageTotalSaveIcon, science.ImageTotalProductIcon);
            Nest(science.UpLevelLineContainer, science.ImageUpLevelLineIconBg, science.ImageUpLevelLineIcon, science.SliderUpLevelLineUpLevel,
                science.TextUpLevelLineLeftTime, science.ButtonUpLevelLineSpeedUp);
            Add<CountDown>(science.TextUpLevelLineLeftTime.gameObject);
            Nest(science.SelectInfosContainer, science.ImageSelectRsBuildingIconBg, science.ImageSelectRsBuildingIcon, science.TextSelectRsBuildingName,
                science.TextSelectRsBuildingNowLevel, science.TextSelectRsBuildingAfterLevel, science.TextSelectRsBuildingSaveValue,
                science.TextSelectRsBuildingSaveAdd, science.TextSelectRsBuildingProductValue, science.TextSelectRsBuildingProductAdd,
                science.ImageSelectRsBuildingCostSourceIcon, science.TextSelectRsBuildingCostSourceNum, science.TextSelectRsBuildingUpLevelTimePmt,
                science.TextSelectRsBuildingUpLevelTime, science.ButtonSelectRsBuildingUpLevelSpeed, science.ButtonSelectRsBuildingUpLevelTime,
                science.TextNeedUplevelRsBuildingPmt, science.TextMaxLimitLevelPmt);
            foreach (Button button in new[] { science.ButtonClose, science.ButtonUpLevelLineSpeedUp, science.ButtonSelectRsBuildingUpLevelSpeed, science.ButtonSelectRsBuildingUpLevelTime })
                button.gameObject.AddComponent<Image>();
            GuideAgent(science.ButtonSelectRsBuildingUpLevelTime.gameObject, GuideGroupEnum.UpLevelJinKuang, 5);
            GuideAgent(science.ButtonClose.gameObject, GuideGroupEnum.UpLevelJinKuang, 6);
            return science;
        }

        /// <summary>The seven days: five day tabs (each with its lock, name, tip and count) under the tab bar, the
        /// completion button with its tip, and the completion panel, hidden.</summary>
        static SevenDaysCanvas SevenDays(Camera uiCamera)
        {
            SevenDaysCanvas days = Panel<SevenDaysCanvas>(uiCamera);
            foreach (string field in new[] { "mTabBtn", "mTableLocImg", "mTableText", "TipObj", "mNum" })
                Slots(days, field, 5);
            SignalTabs(days.mTopParent, days.mTabBtn);
            for (int i = 0; i < 5; i++)
            {
                Nest(days.mTabBtn[i], days.mTableLocImg[i], days.mTableText[i], days.TipObj[i]);
                Nest(days.TipObj[i], days.mNum[i]);
                days.mTableText[i].text = "Day " + (i + 1);
            }
            Nest(days.mGetBtn, days.mGetBtnTip);
            days.mCompletionDegreePanel.gameObject.SetActive(false);
            return days;
        }

        /// <summary>The shop: the shops' tabs, the goods, and the page that buys one, hidden.</summary>
        static ShopCanvas Shop(Camera uiCamera)
        {
            ShopCanvas shop = Panel<ShopCanvas>(uiCamera);
            Nest(shop.mBuyPanel, shop.mBuyBtn, shop.mAddBtn, shop.mDelBtn, shop.mMaxBtn, shop.mCloseBuyBtn, shop.ItemName, shop.mTotalText,
                shop.mItemBuyNumText, shop.mItemInfo, shop.mItemHaveNumText, shop.mItemImg, shop.mItemFreamImg, shop.mTotalCostTypeImg);
            shop.mBuyPanel.SetActive(false);
            return shop;
        }

        /// <summary>The mail panel: the system and player tabs with their labels, the list, and the open mail with its
        /// text, gifts and button.</summary>
        static MailCanvas Mail(Camera uiCamera)
        {
            MailCanvas mail = Panel<MailCanvas>(uiCamera);
            Slots(mail, "tabs", 2);
            Slots(mail, "txts", 2);
            for (int i = 0; i < 2; i++)
                Nest(mail.tabs[i], mail.txts[i]);
            MailOpenView open = mail.mailOpenView;
            Nest(open.GoIngos, open.txtTitel, open.txtSender, open.txtTime, open.txtContent, open.tfAccessory, open.goGet, open.imgAlready);
            Nest(open.goGet, open.imgBtnGet, open.txtBtnName);
            return mail;
        }

        /// <summary>The friend panel: the three tabs (friends, requests, add), each page's parts, the shared list, the
        /// row's menu (hidden) and the chat panel (hidden).</summary>
        static FriendCanvas Friends(Camera uiCamera)
        {
            FriendCanvas friends = Panel<FriendCanvas>(uiCamera);
            Nest(friends.FrdBaseContainer, friends.TextFriendNum, friends.HaveFrdContainer, friends.NoneFrdBg, friends.ButtonFriendOneKeySupplyEnergy,
                friends.TextTodayGetEnergyPerAll, friends.btnInvite);
            Nest(friends.RequsetContainer, friends.NoneRequestBg, friends.HaveRequestContainer);
            Nest(friends.FrdAddContainer, friends.InputFieldFriendName, friends.ButtonFriendSearch);
            Nest(friends.ButtonFriendAll, friends.ImageFriendAllPoint);
            Nest(friends.ButtonFriendRequest, friends.ImageReqRedPoint);
            Nest(friends.MoreContainer, friends.ImageMoreBg, friends.ButtonMoreInfos, friends.ButtonCheckFamily, friends.ButtonDeleteFriend);
            friends.MoreContainer.SetActive(false);
            FriendChatsPanel chat = friends.mFriendChatsPanel;
            Nest(chat.ChatRootContainer, chat.ChatsContainer);
            chat.gameObject.SetActive(false);
            return friends;
        }

        /// <summary>The world chat over the main canvas, hidden until the talk button opens it: its ten line slots in
        /// their column, the speaker's menu (hidden) and the line to send.</summary>
        static void WorldChat(GameObject go)
        {
            WorldChatCanvas chat = Add<WorldChatCanvas>(go);
            Add<VerticalLayoutGroup>(chat.ChatGroupsContainer.gameObject);
            Slots(chat, "ChatListPool", 10);
            foreach (ChatWorldListItem line in chat.ChatListPool)
            {
                Add<LayoutElement>(line.gameObject);
                Nest(chat.ChatGroupsContainer, line);
                line.DownPos.localPosition = new Vector3(0f, -40f, 0f);
            }
            // The view's top and bottom edges, which the lines measure their place against.
            chat.RootTestPosUp.localPosition = new Vector3(0f, 300f, 0f);
            chat.RootTestPosDown.localPosition = new Vector3(0f, -300f, 0f);
            Nest(chat.MoreContainer, chat.ButtonCheckBase, chat.ButtonCheckFamily, chat.ButtonAddFriend);
            chat.MoreContainer.SetActive(false);
            go.SetActive(false);
        }

        /// <summary>The rank panel: the single and family tabs and the page arrows.</summary>
        static RankCanvas Rank(Camera uiCamera)
        {
            RankCanvas rank = Panel<RankCanvas>(uiCamera);
            Slots(rank, "togs", 2);
            Nest(rank.goChangeTab, rank.goLeft, rank.goRight, rank.mPageNum);
            Nest(rank.goMyRankList, rank.txtMyRank);
            rank.goUnopened.SetActive(false);
            return rank;
        }

        /// <summary>The tavern: its home page with the prestige and diamond summons, and the show of what a summon drew,
        /// hidden.</summary>
        static UIPubShowHeroPanel Pub(Camera uiCamera)
        {
            UIPubShowHeroPanel pub = Panel<UIPubShowHeroPanel>(uiCamera);
            Slots(pub.pubHomePage, "pubSummons", 2);
            foreach (PubSummonItem summon in pub.pubHomePage.pubSummons)
            {
                Nest(summon.goExploreOne, summon.imgBtnOne, summon.TextButtonOne, summon.ImageOneCostIcon);
                Nest(summon.goExploreTen, summon.imgBtnTen, summon.TextButtonTen, summon.ImageTenCostIcon);
            }
            // The guide's tavern chapter: the free summon, then the way out.
            GuideAgent(pub.pubHomePage.pubSummons[0].goExploreOne, GuideGroupEnum.ExplorePub, 3);
            GuideAgent(pub.pubHomePage.goClose, GuideGroupEnum.ExplorePub, 5);
            PubShowGetHeroView show = pub.pubShowGetHeroView;
            Nest(show.imgBG, show.tfGrid, show.TextClickPmt, show.goShare);
            Add<GridLayoutGroup>(show.tfGrid.gameObject);
            show.girdLayoutGroup = show.tfGrid.GetComponent<GridLayoutGroup>();
            show.gameObject.SetActive(false);
            return pub;
        }

        /// <summary>The commanders' panel: the shown commander's name and level over its background (swiped for the
        /// next), a point per commander, and its page: not had (with the buy), up, or fallen (with the recovery).</summary>
        static CaptainShowPanel Commanders(Camera uiCamera)
        {
            CaptainShowPanel captains = Panel<CaptainShowPanel>(uiCamera);
            Slots(captains, "DownPointWhites", 4);
            Slots(captains, "DownPointBlacks", 4);
            Nest(captains.ImageBg, captains.ImageDragonIcon);
            Nest(captains.mNotHavePanel.GoCaptainBuyPath, captains.mNotHavePanel.TextBuyCostValue, captains.mNotHavePanel.ButtonBuy);
            Nest(captains.mNotHavePanel.GoCaptainGetPathPromt, captains.mNotHavePanel.TextCaptainGetPath);
            foreach (UIPanel page in new UIPanel[] { captains.mNotHavePanel, captains.mLivePanel, captains.mDeadPanel })
                page.gameObject.SetActive(false);
            captains.mGetPanel.gameObject.SetActive(false);
            GuideAgent(captains.BtnClose.gameObject, GuideGroupEnum.DragonsUnlock, 4);
            return captains;
        }

        /// <summary>The hero panel: the job tabs, the four parts (heroes, level-up with the experience pool, grade,
        /// sending away) and their pages, hidden.</summary>
        static HerosListBasePanel Heroes(Camera uiCamera)
        {
            HerosListBasePanel heroes = Panel<HerosListBasePanel>(uiCamera);
            GameObject tabs = Child(heroes.gameObject, "Tabs");
            SignalTabs(tabs, heroes.btAll, heroes.btBubing, heroes.btGongjianshou, heroes.btZhongjiabing, heroes.btQibing, heroes.btFashi);
            Nest(heroes.goUplevelPart, heroes.SliderExpPool, heroes.ImageExpPoolFill, heroes.ImageExpPoolFale, heroes.TextExpPoolNowHavePerLimit, heroes.ButtonExpPoolDetails);
            Nest(heroes.MHeroRepatriatePanel, heroes.MHeroRepatriatePanel.ButtonOk, heroes.MHeroRepatriatePanel.ButtonCancel);
            // A hero's page: the three talents his grade unlocks, and the skill level-up's page with its button.
            HeroInformationTopPanel info = heroes.MHeroInformationTopPanel;
            // The soldiers' training: its cost and button, which the page hides once no soldier is missing.
            Nest(info.ContainerTroopsQuantity, info.ButtonSoldierSpeedTraning, info.TextTrangningCostPromt, info.TextTrangningCostValue);
            foreach (string field in new string[] { "GoPositiveTalents", "ImagePositiveTalentBg1s", "ImagePositiveTalentBg0s", "ImagePositiveTalentIcons", "TextPositiveTalentNames", "TextPositiveTalentUnlockPmts", "TextPositiveTalenDeses" })
                Slots(info, field, 3);
            foreach (GameObject talent in info.GoPositiveTalents)
                talent.AddComponent<LayoutElement>();
            info.MHeroUpSkillSurePanel.ButtonOk.gameObject.AddComponent<Image>();
            info.MHeroUpSkillSurePanel.gameObject.SetActive(false);
            // The grade page's six grade marks, and the success page it opens: the hero panel's.
            Slots(heroes.MHeroUpgradeSurePanel, "mGradEffect", 6);
            Object.Destroy(heroes.MHeroUpgradeSurePanel.MHeroUpgradeSuccessPanel.gameObject);
            heroes.MHeroUpgradeSurePanel.MHeroUpgradeSuccessPanel = heroes.MHeroUpgradeSuccessPanel;
            // The guide's hero chapters: the level-up of the first hero in the list (the knight, at level 9), his talent
            // with the first skill stone, and his grade, then the way out.
            GuideAgent(heroes.BtnUpLevel.gameObject, GuideGroupEnum.UpHeroLevel, 3);
            GuideAgent(heroes.BtnHero.gameObject, GuideGroupEnum.UpHeroSkill, 3);
            GuideAgent(heroes.BtnUpGrade.gameObject, GuideGroupEnum.UpHeroGrade, 3);
            Add<GuideAgentContainerController>(heroes.ListContainer).Ids = GuideSteps(GuideGroupEnum.UpHeroLevel, 145, 5)
                .Concat(GuideSteps(GuideGroupEnum.UpHeroSkill, 5)).Concat(GuideSteps(GuideGroupEnum.UpHeroGrade, 4)).ToArray();
            GuideAgent(info.ButtonTalentUplevel.gameObject, GuideGroupEnum.UpHeroSkill, 6);
            GuideAgent(info.MHeroUpSkillSurePanel.ButtonAdd.gameObject, GuideGroupEnum.UpHeroSkill, 7);
            Add<GuideAgentContainerController>(info.MHeroUpSkillSurePanel.Container.gameObject).Ids = GuideSteps(GuideGroupEnum.UpHeroSkill, 8);
            GuideAgent(info.MHeroUpSkillSurePanel.ButtonOk.gameObject, GuideGroupEnum.UpHeroSkill, 9);
            GuideAgent(info.MHeroUpSkillSurePanel.ButtonCancel.gameObject, GuideGroupEnum.UpHeroSkill, 195);
            GuideAgent(info.BtClose.gameObject, GuideGroupEnum.UpHeroSkill, 10);
            GuideAgent(heroes.MHeroUpgradeSurePanel.ButtonOk.gameObject, GuideGroupEnum.UpHeroGrade, 5);
            GuideAgent(heroes.MHeroUpgradeSuccessPanel.ButtonSure.gameObject, GuideGroupEnum.UpHeroGrade, 6);
            GuideAgent(heroes.CloseBtn.gameObject, GuideGroupEnum.UpHeroGrade, 7);
            foreach (UIPanel page in new UIPanel[] { heroes.MHeroUpgradeSurePanel, heroes.MHeroUpgradeSuccessPanel, heroes.MHeroInformationTopPanel, heroes.MHeroRepatriatePanel })
                page.gameObject.SetActive(false);
            return heroes;
        }

        /// <summary>The treasure panel: its five kind tabs (all, damage, control, treatment, assistance) under the tab
        /// bar, and the list.</summary>
        static UITreasureList Treasures(Camera uiCamera)
        {
            UITreasureList treasures = Panel<UITreasureList>(uiCamera);
            Slots(treasures, "SelectBtns", 5);
            SignalTabs(treasures.mUIButtonsTopParent, treasures.SelectBtns);
            return treasures;
        }

        /// <summary>The settings: the player's page and the basic page, and the rename, photo, gift code and help
        /// pages, hidden.</summary>
        static SetCanvas Settings(Camera uiCamera)
        {
            SetCanvas set = Panel<SetCanvas>(uiCamera);
            // The music and sound switches stand at on, as the game starts with both.
            set.ScrollbarMusicToggle.value = 1f;
            set.ScrollbarAudioToggle.value = 1f;
            foreach (Component page in new Component[] { set.MGiftBagForPanel, set.MChangNamePanel, set.MSetHelpView, set.MChangePhotoPanel })
                page.gameObject.SetActive(false);
            // The guide's photo chapter: the photo's page, then the way out.
            GuideAgent(set.ButtonChangePhoto.gameObject, GuideGroupEnum.ChoosePlayerPhoto, 3);
            GuideAgent(set.CloseUIBtn.gameObject, GuideGroupEnum.ChoosePlayerPhoto, 6);
            return set;
        }

        /// <summary>The barracks panel with its four defender slots, each with its hero's part and its lock's.</summary>
        static UIBarracksList Barracks(Camera uiCamera)
        {
            UIBarracksList barracks = Panel<UIBarracksList>(uiCamera, "BarracksCanvas");
            Slots(barracks, "barracksSettingShowHeros", 4);
            foreach (BarracksSettingShowHero slot in barracks.barracksSettingShowHeros)
            {
                Nest(slot.ImageHeroBG, slot.ImageHeroIcon, slot.ImageHeroType, slot.ImageGrade, slot.TextHeroLevel, slot.BrkHeroNameTxt, slot.TextNeedEnergy);
                Nest(slot.ImageLock, slot.TextUnlockPromt);
            }
            return barracks;
        }

        /// <summary>Tabs under their bar, each with the image and the selection signal that mark the chosen one.</summary>
        static void SignalTabs(Object bar, params Object[] tabs)
        {
            foreach (Object tab in tabs)
            {
                Nest(bar, tab);
                GameObject go = tab as GameObject ?? ((Component)tab).gameObject;
                Add<Common.Tools.AtlasImage>(go);
                Add<UIButtonSignal>(go);
            }
        }

        /// <summary>The task panel; its liveness row holds four reward boxes.</summary>
        static TasksCanvas Tasks(Camera uiCamera)
        {
            TasksCanvas tasks = Panel<TasksCanvas>(uiCamera);
            // The two tabs, achievements and daily tasks, each with its red point and count.
            GameObject tabs = Child(tasks.gameObject, "Tabs");
            Slots(tasks, "goRedPoints", 2);
            Slots(tasks, "txtPointNums", 2);
            Button[] tabButtons = { tasks.BtnAchievement, tasks.BtnTask };
            SignalTabs(tabs, tabButtons);
            for (int i = 0; i < 2; i++)
            {
                Nest(tabButtons[i], tasks.goRedPoints[i]);
                Nest(tasks.goRedPoints[i], tasks.txtPointNums[i]);
            }
            TasksLiveness liveness = tasks.tasksLiveness;
            liveness.boxes = new ItemSlot[4];
            liveness.goGot = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject box = Child(liveness.gameObject, "Box" + (i + 1));
                liveness.boxes[i] = Add<ItemSlot>(box);
                liveness.goGot[i] = Child(box, "Got");
            }
            // The guide's achievement chapter leaves by the close (its task's row has its own agent).
            GuideAgent(tasks.goClose, GuideGroupEnum.GetAchievement, 4);
            return tasks;
        }

        /// <summary>The map's PvE activity: its button's count of fights left, and its panel with the levels' list, the
        /// chosen level's gains, the refresh's and the purchase's boxes.</summary>
        static void PveActivity(UIMap ui)
        {
            ui.mPveBtnTipNum.AddComponent<Text>();
            PveActivityPanel panel = Add<PveActivityPanel>(ui.PveActivityPanel);
            foreach (string field in new string[] { "mResIconImg", "mResNameText", "mResNum" })
                Slots(panel, field, 4);
            Nest(panel.mRefreshOKPanel, panel.mRefreshOkText, panel.mOkRefreshBtn, panel.mCloseRefreshBtn);
            Nest(panel.mBuyNumPanel, panel.mBuyNumText, panel.mBuyNumOkBtn, panel.mBuyNumCloseBtn);
            Nest(panel.mStartFughtBtn, panel.mBtnText, panel.mCDText);
            foreach (GameObject box in new GameObject[] { panel.mRefreshOKPanel, panel.mBuyNumPanel, panel.mPveHowToPlayPanel, panel.mHelpPanel, panel.gameObject })
                box.SetActive(false);
        }

        /// <summary>The map's throne activity: its button's count of the power left, and its group's panel.</summary>
        static void Throne(UIMap ui)
        {
            ui.mPvpBtnTimNum.AddComponent<Text>();
            Add<PvpGroupPanel>(ui.PvpGroupPanel).gameObject.SetActive(false);
        }

        /// <summary>The map's king defence: its panel with the three difficulties' buttons and the cool-down.</summary>
        static void KingDefence(UIMap ui)
        {
            KingDefensePanel panel = Add<KingDefensePanel>(ui.KingDefensePanel);
            Slots(panel, "mDefenseBtn", 3);
            foreach (GameObject button in panel.mDefenseBtn)
                button.AddComponent<Image>();
            Nest(panel.CountDownLabel, panel.mTime, panel.mTimeSlider, panel.mSpeedUpBtn);
            panel.gameObject.SetActive(false);
        }

        /// <summary>The world map: the map camera, BigMap and the map's canvas (UIMap).</summary>
        public static void Map()
        {
            Camera camera = MainCamera();
            MapCameraController cameraController = Add<MapCameraController>(camera.gameObject);
            Add<UICamera>(camera.gameObject);
            EventSystem();
            Config(SceneType.Map);
            // The map's screen: the map plane's points under MapRoot/MapPlane/Map (where Util.SetMapPointPos puts them),
            // its top bar and buttons; the points' tips go on their own canvas.
            GameObject root = Canvas("MapRoot", camera);
            root.AddComponent<ScrollRect>();
            GameObject plane = Child(root, "MapPlane");
            UIMap ui = Add<UIMap>(root);
            // The guide's way home, and its collect of the won gold mine's stock.
            GuideAgent(ui.BtMain.gameObject, GuideGroupEnum.EnterBase, 1);
            GuideAgent(ui.CollectResource.gameObject, GuideGroupEnum.UnlockJinKuang, 2);
            ui.MapGameObject.transform.SetParent(plane.transform, false);
            ui.MapGameObject.name = "Map";
            MapLog(ui.LogPanel);
            PveActivity(ui);
            Throne(ui);
            KingDefence(ui);
            foreach (GameObject bar in new GameObject[] { ui.goGold, ui.goWood, ui.goStone, ui.goMonsterCrystal })
                Child(bar, "Slider").AddComponent<Slider>();
            BigMap map = Add<BigMap>(new GameObject("BigMap"));
            // The clouds over the map, by their explore-table ids, each with its name, its cost and the tap on it.
            foreach (int id in Common.Base.Singleton<TableDataManager>.GetInstance().exploreTable.GetIDList())
            {
                GameObject cloud = Child(map.gameObject, id.ToString());
                cloud.AddComponent<BoxCollider>();
                Add<MapCloud>(cloud);
                Label(cloud, "CloudName");
                Label(cloud, "Text");
                Child(cloud, "Image");
                Child(cloud, "ResourceIcon");
            }
            // The cloud that the guide has the player open.
            GuideAgent(map.transform.Find("100002").gameObject, GuideGroupEnum.UnlockCloud, 2).ObjectType = BelongToObjectType.ThreeDNotMove;
            map.UIMapCanvasTransform = Canvas("UIMapCanvas", camera).transform;
            ScaleCanvas(map.UIMapCanvasTransform.gameObject);
            // The canvas of the effects that fly from a point to the bars.
            Add<EffectCanvasController>(Canvas("EffectCanvas", camera));
            // The squad that an attack opens before its request goes.
            Add<SquadUIBridge>(new GameObject("SquadUIBridge")).SquadCanvas = Squad(camera);
            Object.DestroyImmediate(cameraController.BigMapComponent.gameObject);
            cameraController.BigMapComponent = map;
            Alerts(camera);
        }
    }
}
