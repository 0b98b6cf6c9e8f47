/*
 * Main captain screen: shows one captain's background, portrait, name, level and battle tag, and
 * opens exactly one of three information panels from ifHave and ifAlive. Opening starts on the
 * captain in battle, or on the first commander in the list. Horizontal swipes on the background
 * step through the commander list using the captain's id as both list index and highlighted dot.
 * CAPTAIN_DATA_CHANGE from the child panels makes it redraw the current captain, and showing the
 * newly obtained captain also plays the get display and marks it read.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using UnityEngine.EventSystems;
using Common.Tools;

public class CaptainShowPanel :UIPanel
{
    GameObject CurCaptainModel;

    [Header("底盘")]
    public Image ImageBg;

    public AtlasImage ImageDragonIcon;


    [Header("底部切换")]
    public Image[] DownPointWhites;

    public Image[] DownPointBlacks;

    [Header("名字")]
    public Image ImageNameBg;

    public Text TextCapatainName;

    public Text TextCapatainLevel;

    public Text TextCapatainIIfBattlePmt;

    public Button BtnClose;

    CommanderHeroData mCaptainData;

    public CaptainInformationPaneNotHave mNotHavePanel;

    public CaptainInformationPanelLive mLivePanel;

    public CaptainInformationPanelDead mDeadPanel;

    public GetCaptainPanel mGetPanel;

    /// <summary>
    /// The four swipe fields are recorded on pointer down and up and compared in OnBgUp.
    /// </summary>
    float startTime;

    float endTime;

    float startPosX;

    float endPosX;

    protected override void OnOpenPanel()
    {
        Messenger.Broadcast("NOTIFY_OPEN_CAPTAIN_CANVAS");
        CommanderHeroData data = Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander();
        if (data != null)
        {
            InitCaptainData(data);
        }
        else
        {
            // With no captain in battle the first list entry is used, so the list must not be
            // empty.
            InitCaptainData(Singleton<CommanderHeroManager>.GetInstance().GetCommandersLists()[0]);
        }

        Messenger.Broadcast<CaptainCanvasSonPanel, CommanderHeroData, bool>("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.ShowPanel, null, true);
    }

    protected override void OnClosePanel()
    {
        // InitCaptainData shows the portrait again on the next open.
        ImageDragonIcon.gameObject.SetActive(false);
        Messenger.Broadcast<CaptainCanvasSonPanel, CommanderHeroData, bool>("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.ShowPanel, null, false);
        Messenger.Broadcast("NOTIFY_CLOSE_CAPTAIN_CANVAS");
    }

    //根据前段数据初始化
    public void InitCaptainData(CommanderHeroData data)
    {
        mCaptainData = data;

        // backIcon is placed into the "Textures/{0}" resource path.
        ImageBg.sprite = Util.LoadResource<Sprite>("Textures/{0}", mCaptainData.backIcon);

        ImageDragonIcon.gameObject.SetActive(true);
        ImageDragonIcon.SpriteBlendName = "UIDragon/" + mCaptainData.fullIcon;

        TextCapatainIIfBattlePmt.gameObject.SetActive(mCaptainData.ifBattle);

        if (CurCaptainModel != null)
        {
            GameObject.Destroy(CurCaptainModel.gameObject);
            CurCaptainModel = null;
        }

        //底部切换
        SetDownPointSelect(mCaptainData.id);

        //姓名等级
        TextCapatainName.text = mCaptainData.name;
        TextCapatainLevel.text = string.Format("Lv.{0}", (mCaptainData.heroID % 100).ToString());

        // Not owned opens NotHave; owned and alive opens Live; owned and dead opens Dead. Each
        // branch deactivates the other two before initialising the chosen one.
        if (!mCaptainData.ifHave)
        {
            mNotHavePanel.OpenPanel(null);
            mLivePanel.gameObject.SetActive(false);
            mDeadPanel.gameObject.SetActive(false);
            mNotHavePanel.InitCaptainData(mCaptainData);
        }
        else
        {
            if (mCaptainData.ifAlive)
            {
                mLivePanel.OpenPanel(null);
                mNotHavePanel.gameObject.SetActive(false);
                mDeadPanel.gameObject.SetActive(false);
                mLivePanel.InitCaptainData(mCaptainData);
            }
            else
            {
                mDeadPanel.OpenPanel(null);
                mLivePanel.gameObject.SetActive(false);
                mNotHavePanel.gameObject.SetActive(false);
                mDeadPanel.InitCaptainData(mCaptainData);
            }
        }

        // Compared by reference with the shown captain; the read mark uses heroID / 100, dropping
        // the level digits.
        CommanderHeroData captain = Singleton<CommanderHeroManager>.GetInstance().GetNewGetCaptain();
        GetObj item;
        if (captain != null && captain == mCaptainData)
        {
            item = new GetObj();
            item.dataID = captain.heroID;
            item.type = GetObjType.Captain;
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().ShowHeroOrCap(item, null);
            Singleton<CommanderHeroManager>.GetInstance().SetCommanderRead(captain.heroID / 100);
        }
    }

    void SetDownPointSelect(int index)
    {
        // Only the dot whose index equals the captain id is white; DownPointBlacks must be at
        // least as long as DownPointWhites.
        for (int i = 0; i < DownPointWhites.Length; i++)
        {
            DownPointWhites[i].gameObject.SetActive(i == index);
            DownPointBlacks[i].gameObject.SetActive(i != index);
        }
    }


    void GoSelectOtherCaptain(bool ifLeft)
    {
        int totalCaptainCount = Singleton<CommanderHeroManager>.GetInstance().GetCommandersLists().Count;
        if (ifLeft)
        {
            // Left moves to id - 1 only above 0 and right moves to id + 1 only below count - 1, so
            // swiping does not wrap around.
            if (mCaptainData.id > 0)
            {
                CommanderHeroData data = Singleton<CommanderHeroManager>.GetInstance().GetCommandersLists()[mCaptainData.id - 1];
                InitCaptainData(data);
            }
        }
        else
        {
            if (mCaptainData.id < totalCaptainCount - 1)
            {
                CommanderHeroData data = Singleton<CommanderHeroManager>.GetInstance().GetCommandersLists()[mCaptainData.id + 1];
                InitCaptainData(data);
            }
        }
    }

    //事件处理
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetDownHandler(ImageBg.gameObject, OnBgClick);
        EventTriggerManager.SetUpHandler(ImageBg.gameObject, OnBgUp);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, OnCloseHandler);

        Messenger.AddListener<int>("CAPTAIN_DATA_CHANGE", OnCaptainDataChange);
    }

    private void OnCaptainDataChange(int arg1)
    {
        // Matches on heroID / 100 and redraws from the same object whose ifHave, ifAlive or
        // diedTime the child panel just changed.
        if (arg1 / 100 == mCaptainData.heroID / 100)
        {
            InitCaptainData(mCaptainData);
        }
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetDownHandler(ImageBg.gameObject, null);
        EventTriggerManager.SetUpHandler(ImageBg.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);

        Messenger.RemoveListener<int>("CAPTAIN_DATA_CHANGE", OnCaptainDataChange);
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    void OnBgUp(GameObject go, PointerEventData eventData)
    {
        endTime = Time.realtimeSinceStartup;
        endPosX = Input.mousePosition.x;

        // A press held over 0.1 s that moves right over 100 px goes back; e.g. down at x 200 and
        // up at x 350 after 0.3 s gives 150 and calls GoSelectOtherCaptain(true). Smaller or
        // quicker moves do nothing and leave the fields as they are.
        if (endTime - startTime > 0.1f && endPosX - startPosX > 100)
        {
            startTime = 0;
            startPosX = 0;
            endTime = 0;
            endPosX = 0;
            GoSelectOtherCaptain(true);
            return;
        }

        // A move left of more than 100 px goes forward in the list.
        if (endTime - startTime > 0.1f && endPosX - startPosX < -100)
        {
            startTime = 0;
            startPosX = 0;
            endTime = 0;
            endPosX = 0;
            GoSelectOtherCaptain(false);
            return;
        }
    }

    void OnBgClick(GameObject go, PointerEventData eventData)
    {
        // Position comes from Input.mousePosition rather than from eventData.
        startTime = Time.realtimeSinceStartup;
        startPosX = Input.mousePosition.x;
    }

    #region Button response functions
    //关闭本界面
    void OnCloseHandler(GameObject obj, PointerEventData eventData)
    {
        ClosePanel(null);
    }
    #endregion
}
