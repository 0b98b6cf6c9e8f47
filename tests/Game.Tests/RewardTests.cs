using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// The rewards' jobs in the shared game, by a player's taps from the main city, against the server stand-in's state:
/// the monthly sign-in, tasks and liveness boxes, the seven days, the shop, recharge and VIP.
/// </summary>
[Collection("Game 3: rewards")]
[TestCaseOrderer("DeclarationOrderer", "Game.Tests")]
public class RewardTests
{
    public RewardTests()
    {
        GameSession.EnterCity();
    }

    static PlayerState State
    {
        get { return GameSession.Server.State; }
    }

    [Fact]
    public void TodaysSignInGivesItsRewardOnce()
    {
        uint gold = State.Money[(int)SourceType.Gold];
        GameSession.Tap("MainCanvas/SignButton");
        GameSession.Tap("UISignInList/BtSingIn");
        GameSession.FramesUntil(() => GameSession.Shows("UISignInList/TextHaveSignDays \"1\""), "the day signed");
        // The month's first day gives 1000 gold.
        Assert.Equal(gold + 1000, State.Money[(int)SourceType.Gold]);
        GameSession.FramesUntil(() => GameSession.Shows("GeneralGetObjsCanvas/MGeneralGetObjsPanel/Container/Pos0/test0/TextObjName \"Gold\""), "the gold shown");
        GameSession.CloseRewards();

        // A second sign-in the same day is refused.
        GameSession.Tap("UISignInList/BtSingIn");
        PlayerHost.Run("frames 30");
        Assert.Equal(1, State.SignDays);
        Assert.Equal(gold + 1000, State.Money[(int)SourceType.Gold]);
        Assert.Contains("UISignInList/TextHaveSignDays \"1\"", PlayerHost.Run("show"));
        GameSession.Tap("UISignInList/BtColse");
    }

    [Fact]
    public void DoneTasksAndReachedBoxesAreRewarded()
    {
        const string kRow = "TasksCanvas/grid/TasksCanvasItem(Clone)/";
        uint gold = State.Money[(int)SourceType.Gold];
        // The main city's shortcut holds the first achievement, done from the start (the player has a hall).
        GameSession.Tap("MainCanvas/TaskShortcut");
        GameSession.FramesUntil(() => State.Tasks.Exists(t => t.DataId == 1002), "the next achievement");
        Assert.Equal(gold + 2000, State.Money[(int)SourceType.Gold]);
        GameSession.CloseRewards();
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TaskShortcut/txtDesc \"Upgrade the castle to level 2\""), "the shortcut's next task");

        // With no achievement to take, the panel opens on the daily tasks: the sign-in task (signed by the sign-in
        // job) gives liveness, which opens the first box.
        GameSession.Tap("MainCanvas/AchievementButton");
        GameSession.FramesUntil(() => GameSession.Shows(kRow + "txtDesc \"Sign in today\""), "the daily tasks");
        GameSession.Tap(kRow + "goBtn");
        GameSession.FramesUntil(() => GameSession.Shows("TasksCanvas/tasksLiveness/txtLiveness \"20\""), "the liveness");
        GameSession.FramesUntil(() => GameSession.Shows("GeneralGetObjsCanvas/MGeneralGetObjsPanel/Container/Pos0/test0/TextObjName \"Liveness\""), "the liveness shown");
        GameSession.CloseRewards();
        uint speedUps = State.Items[10001];
        GameSession.Tap("TasksCanvas/tasksLiveness/Box1");
        GameSession.FramesUntil(() => State.TaskBoxesTaken.Contains(1), "the box taken");
        Assert.Equal(speedUps + 1, State.Items[10001]);
        GameSession.CloseRewards();

        // The next achievement is under way: its row offers the way there, not the reward.
        GameSession.Tap("TasksCanvas/Tabs/BtnAchievement");
        GameSession.FramesUntil(() => GameSession.Shows(kRow + "txtBtn \"Go\""), "the achievement under way");
        Assert.Contains(kRow + "txtNum \"1/2\"", PlayerHost.Run("show"));
        GameSession.Tap("TasksCanvas/goClose");
    }

    [Fact]
    public void AnUnfinishedTasksGuidePointsAtItsTargetWhoseTapGoesOnAndItsDoneTaskIsRewarded()
    {
        // The shortcut's task, the castle's upgrade, is under way: its guide selects the castle and points at its
        // level-up button, whose tap opens the castle's upgrade and ends the guide.
        GameSession.Tap("MainCanvas/TaskShortcut");
        // The guide's dark panels no longer cover the whole screen once they leave the target's place open.
        GameSession.FramesUntil(() => GameObject.Find("TaskGuideCanvas(Clone)/go/rtUp").GetComponent<RectTransform>().sizeDelta != new Vector2(Screen.width, Screen.height), "the guide's hole");
        Assert.Contains("GameObjectHandle/NamePanel/NameText \"Castle\"", PlayerHost.Run("show"));
        GameSession.Tap("GameObjectHandle/ThreeButtonNormalBase/LevelUPButton");
        GameSession.FramesUntil(() => GameSession.Shows("BuildingUpgradesCanvas/mainBaseBuildingUpgrade/NameText \"Castle to level 2\""), "the castle's upgrade");
        Assert.DoesNotContain("TaskGuideCanvas(Clone)/go", PlayerHost.Run("show"));
        // The upgrade done, the server's push tells the shortcut, whose tap takes the task's reward.
        uint diamonds = State.Money[(int)SourceType.Diamond];
        GameSession.Tap("BuildingUpgradesCanvas/mainBaseBuildingUpgrade/BtUpgradeTime");
        GameSession.FramesUntil(() => GameSession.Shows("MainCanvas/TaskShortcut/txtTips \"Tap to claim\""), "the task done", 30);
        GameSession.Tap("MainCanvas/TaskShortcut");
        GameSession.FramesUntil(() => State.Tasks.Exists(t => t.DataId == 1002 && t.State == (uint)TaskState.DONE), "the task's reward");
        Assert.Equal(diamonds + 20, State.Money[(int)SourceType.Diamond]);
        GameSession.CloseRewards();
    }

    [Fact]
    public void SevenDaysGiveTheDaysRewardsAndTheCompletionBoxes()
    {
        const string kDays = "SevenDaysCanvas/";
        uint gold = State.Money[(int)SourceType.Gold];
        GameSession.TapEntry("Seven Days");
        GameSession.FramesUntil(() => GameSession.Shows(kDays + "mGrid/SevenDaysItem(Clone)/mName \"Day one: gold\""), "the first day's tasks");
        GameSession.Tap(kDays + "mGrid/SevenDaysItem(Clone)/mGrtBtn");
        GameSession.FramesUntil(() => State.SevenDayTasks[0].State == 3, "the first day's gold taken");
        Assert.Equal(gold + 500, State.Money[(int)SourceType.Gold]);
        GameSession.CloseRewards();
        Assert.Contains(kDays + "mGrid/SevenDaysItem(Clone)/mGetLabel \"Claimed\"", PlayerHost.Run("show"));

        // Two of the six tasks are done on the first day: a third, which opens the first completion box.
        uint speedUps = State.Items[10001];
        GameSession.Tap(kDays + "mGetBtn");
        GameSession.Tap(kDays + "mCompletionDegreePanel/mGrid/CompletionDegreeItem(Clone)/mGrtBtn");
        GameSession.FramesUntil(() => State.SevenDayBoxesTaken.Contains(1), "the completion box taken");
        Assert.Equal(speedUps + 2, State.Items[10001]);
        GameSession.CloseRewards();
        GameSession.Tap(kDays + "mCompletionDegreePanel/mCloseBtn");
        GameSession.Tap(kDays + "mCloseBtn");
    }

    [Fact]
    public void ShopGoodsAreBoughtAndRestocked()
    {
        const string kGoods = "ShopCanvas/mListGrid/ShoppingMalItem(Clone)/";
        uint diamonds = State.Money[(int)SourceType.Diamond];
        uint speedUps = State.Items[10001];
        GameSession.TapEntry("Shop");
        GameSession.FramesUntil(() => GameSession.Shows(kGoods + "mNumText \"5\""), "the diamond shop's goods");
        // Two speed-ups at 5 diamonds each.
        GameSession.Tap(kGoods + "mBuyBtn");
        GameSession.Tap("ShopCanvas/mBuyPanel/mAddBtn");
        GameSession.Tap("ShopCanvas/mBuyPanel/mBuyBtn");
        GameSession.FramesUntil(() => State.Items[10001] == speedUps + 2, "the speed-ups bought");
        Assert.Equal(diamonds - 10, State.Money[(int)SourceType.Diamond]);
        GameSession.CloseRewards();
        GameSession.FramesUntil(() => GameSession.Shows(kGoods + "mNumText \"3\""), "the stock shown");

        // The refresh (10 diamonds) brings the stock back.
        GameSession.Tap("ShopCanvas/mRefBrn");
        GameSession.Tap("MessageBoxSelectAddIconCanvas(Clone)/btnOK");
        GameSession.FramesUntil(() => GameSession.Shows(kGoods + "mNumText \"5\""), "the goods restocked");
        Assert.Equal(diamonds - 20, State.Money[(int)SourceType.Diamond]);
        GameSession.Tap("ShopCanvas/mCloseBtn");
    }

    [Fact]
    public void ARechargeIsRefusedWithoutTheBillingPlugin()
    {
        uint diamonds = State.Money[(int)SourceType.Diamond];
        GameSession.Tap("MainCanvas/RechargeButton");
        GameSession.FramesUntil(() => GameSession.Shows("/txt \"Purchases are not available on this device.\""), "the refusal");
        PlayerHost.Run("frames 10");
        Assert.Equal(diamonds, State.Money[(int)SourceType.Diamond]);
    }

    [Fact]
    public void TheVipButtonSaysVipIsNotOpen()
    {
        GameSession.Tap("MainCanvas/VipButton");
        GameSession.FramesUntil(() => GameSession.Shows("/txt \"VIP is not open yet.\""), "the VIP notice");
    }
}
