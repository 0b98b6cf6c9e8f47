/*
 * Drives the login screen from platform choice to loading the first game scene. Awake creates the
 * shared singletons and loads every data table. Start registers the network and Messenger
 * handlers, then shows either a countdown that signs in again with the cached platform or the
 * platform buttons. After a platform is chosen, the SDK result leads to SelectServer and the
 * announcement and login exchange; when the login check passes, OnG2CLoginCheckOK asks for the
 * player's data. ProtocolCounter is shared by the reply handlers, and when it reaches zero
 * CheckIfLoadMainScene opens the name-creation panel or loads a scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Common.Base;


using UnityEngine.UI;

using UnityEngine.EventSystems;

using NetProto;


public class UILogin : MonoBehaviour {
    private float ProgressBarValue;
    private float ProgressBarTargetValue;

    /// <summary>
    /// PlayerPrefs key that holds the cached platform code ("100", "101" or "000"). If the key is
    /// present at startup, OnSdkInitResult runs the automatic countdown login. MEMORY_IS_SDK_LOGIN
    /// holds the same key text, so writes through either constant go to one entry.
    /// </summary>
    public static readonly string IS_SDK_LOGIN = "IS_SDK_LOGIN";
    public static readonly string MEMORY_IS_SDK_LOGIN = "IS_SDK_LOGIN";
    /// <summary>
    /// PlayerPrefs key read by the guest branch of OnLoginSDKResult. ChoosePlatform deletes it
    /// before sdk.Init, so a guest login only finds it if it has been written again after that
    /// point.
    /// </summary>
    public static readonly string GUTST_UUID_KEY = "GUTST_UUID_KEY";

    /// <summary>
    /// Start fills this field from the LocalStorage entry "lastInput", or with an empty string when
    /// that entry is absent.
    /// </summary>
    public InputField DevCode = null;
    /// <summary>
    /// Read when the user-guide reply arrives. The white-list flag is set only when the toggle is
    /// on, and is left as it was when the toggle is off.
    /// </summary>
    public Toggle IsUserGuideExcuteToggle = null;
    private bool IsRead = false;
    private bool bBuildingDataReceived = false;
    /// <summary>
    /// Number of startup data replies still outstanding. OnG2CLoginCheckOK sets it to 15, and
    /// fifteen reply handlers each subtract one and then call CheckIfLoadMainScene. The task-load
    /// reply does not change it.
    /// </summary>
    private int ProtocolCounter = 0;


    public GameObject goNormal;
    public Button LoginBtn;


    public GameObject goSDKPanle;
    public GameObject goChoosePlatform;//选择平台功能
    public GameObject btnFaceBook;//选择平台功能
    public GameObject btnGoogle;
    public GameObject btnGuest;
    public HorizontalLayoutGroup horizontalLayoutGroup;
    public RectTransform sdkTitelTrans;
    public GameObject ServerSelectArea;
    public GameObject UserGuideToggle;
    //选择平台提示文字
    public Text txtTips;

    //星星登录-根据缓存信息展示登陆信息
    public GameObject goStarLogin;
    public Button btnChange;
    /// <summary>
    /// Matched by GameObject name against the cached platform code. Only the item whose name equals
    /// that code stays active on the quick-login panel.
    /// </summary>
    public GameObject[] goPlatformItems;

    public GameObject goRemindPanel;
    public GameObject btnNewStart;
    public GameObject btnBindFB;

    public Button PlayGameBtn;
    public GameObject EnterPanel;
    public GameObject LogInPanel;


    public Toggle InternalTog;
    public Toggle OuterTog;
    public bool IsInternalTog;

    /// <summary>
    /// Shared panel for the announcement text, the server list, and the Init call in SelectServer
    /// that checks the uid.
    /// </summary>
    public NoticePanel mNoticePanel;
    public GameObject mBgImg;

    public GameObject mChangeBtn;
    public Text mServerIdText;
    public Text mServerNameText;
    public Text mServerStateText;

    public Text VersionText;
    /// <summary>
    /// Set only through the "SETSELECT_SERVER" message. While it is null, PlayerLogin does nothing.
    /// </summary>
    private ServerInfo mCurServerInfo;

    /// <summary>
    /// Set by OnGGetRole when the name the server assigned contains "#". If true,
    /// CheckIfLoadMainScene shows the name-creation panel instead of loading a scene.
    /// </summary>
    private bool IsFirstLogin = false;

    public GameObject mCreatPanel;
    public GameObject mRefreshBtn;

    public GameObject mCreatBtn;
    public InputField mNewName;

    private string mLoginUrl = "http://203.0.113.10/stronghold/server_app/xiaomi.php?uid={0}&session={1}";

    /// <summary>
    /// Runs before Start. Singletons and tables are ready before any handler or button can use
    /// them, for example the name table that RefreshBtnClick reads.
    /// </summary>
    void Awake()
    {
        VersionText.text = "V" + Application.version;
        InitSingletons();
        //初始化选项
        InternalTog.isOn = false;
        OuterTog.isOn = false;
        //开始加载Tables
        InitTables();
    }

    /// <summary>
    /// Registers each network reply handler before anything can be sent. Without a handler, a reply
    /// would arrive with nothing to decrement ProtocolCounter, and the scene would never load.
    /// OnDestroy removes the same handlers.
    /// </summary>
    void Start () {
        //服务器信息返回
        NetMsgQueue.AddHandler(1101, OnAnnouncementResponse);
        //服务器返回初始化堡垒和图腾数据
        NetMsgQueue.AddHandler(20800, OnG2CPitfallAndTotemLoad);
        //服务器返回初始化英雄数据
        NetMsgQueue.AddHandler(20200, OnGGetHeros);
        //服务器返回初始化角色数据
        NetMsgQueue.AddHandler(20002, OnGGetRole);
        //服务器返回初始化建筑数据
        NetMsgQueue.AddHandler(20100, OnG2CBuildingsLoad);
        //服务器返回初始化道具数据
        NetMsgQueue.AddHandler(20402, OnG2CItemsLoad);
        //服务器返回初始化宝物数据
        NetMsgQueue.AddHandler(20502, OnG2CTreasuresLoad);
        //服务器初始化世界地图据点
        NetMsgQueue.AddHandler(20600, OnMapLook);
        //向服务器要数据后返回的消息ID
        NetMsgQueue.AddHandler(20700, OnG2CUserGuideLoadResponse);
        //服务器初始化资源点目标死部队信息等数据
        NetMsgQueue.AddHandler(20608, OnGetEventList);
        //服务器初始化配队信息
        NetMsgQueue.AddHandler(20900, OnGetCaptain);
        //登陆检测通过后请求数据
        Messenger.AddListener("G2CLOGIN_CHECK_OK", OnG2CLoginCheckOK);
        //选择服务器后显示服务器信息
        Messenger.AddListener<ServerInfo>("SETSELECT_SERVER", SetSelcetServerInfo);
        //服务器返回新角色名字
        NetMsgQueue.AddHandler(20003, OnGCreatPlayerNameDatas);
        //从服务器返回初始化玩家拓展数据
        NetMsgQueue.AddHandler(21000, OnGetPlayerExpandInfo);
        //从服务器获取任务信息
        NetMsgQueue.AddHandler(21800, OnLoadTaskInfosResponse);
        //服务器返回好友数据
        NetMsgQueue.AddHandler(22100, OnG2CFriendsLoad);
        //服务器返回新手七天礼任务数据
        NetMsgQueue.AddHandler(21810, OnG2CNewTaskLoad);
        //服务器返回签到数据
        NetMsgQueue.AddHandler(21600, OnG2CSignInLoad);
        //服务器返回拯救魔龙状态数据
        NetMsgQueue.AddHandler(20012, OnDeadLineRewardLoad);
        
        // Brings back the developer input from the last run, or an empty string on a first run.
        DevCode.text = LocalStorage.GetString("lastInput", string.Empty);
        // These three handlers drive the server list, sending the chosen name, and rolling a
        // random name.
        EventTriggerManager.SetClickHandler(mChangeBtn, ChangeBtnClick);
        EventTriggerManager.SetClickHandler(mCreatBtn, CreatNameBtnClick);
        EventTriggerManager.SetClickHandler(mRefreshBtn, RefreshBtnClick);

        GLogger.Log("Start login");


        //SDK

        OnSdkInitResult(0);

        // Release builds hide the user-guide toggle and server-selection area. SelectServer
        // follows the matching release path and connects straight away.
        if (Util.isReleaseVersion())//正式服
        {
            UserGuideToggle.SetActive(false);
            ServerSelectArea.SetActive(false);
        }
       
    }
    #region Buttons

    /// <summary>
    /// Each platform button records its code in mCurChoosePlatfrom: "100" here, "101" for Google,
    /// "000" for guest. OnLoginSDKResult and OnCountDownTime branch on these same strings.
    /// </summary>
    private void OnFaceBookClick(GameObject go, PointerEventData eventData)
    {
        mCurChoosePlatfrom = "100";
        OnCheckNetwork();
    }

    private void OnGoogleClick(GameObject go, PointerEventData eventData)
    {
        mCurChoosePlatfrom = "101";
        OnCheckNetwork();
    }

    private void OnGuestClick(GameObject go, PointerEventData eventData)
    {
        mCurChoosePlatfrom = "000";
        // Only the guest path writes the platform code to PlayerPrefs here. On the next launch,
        // OnSdkInitResult finds the key and starts the guest countdown.
        PlayerPrefs.SetString(IS_SDK_LOGIN, "000");
        PlayerPrefs.SetString(MEMORY_IS_SDK_LOGIN, "000");
        OnCheckNetwork();
    }

    /// <summary>
    /// Checks reachability before any SDK call. With no network, the message box callback
    /// OnDisconnectAlert2 decides what happens next.
    /// </summary>
    private void OnCheckNetwork()
    {
        //无网络
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(210019), OnDisconnectAlert2, "Setting");
        }
        else
        {
            ChoosePlatform();
        }
    }

    /// <summary>
    /// True opens the system Wi-Fi settings, but only when an SDK interface exists. False quits the
    /// game.
    /// </summary>
    public void OnDisconnectAlert2(bool ret)
    {
        if (ret)
        {
            //进入系统设置界面
            if (SDKFactory.GetInterface != null)
            {
                SDKFactory.GetInterface.OpenWifiSetting();
            }
        }
        else
        {
            //退出游戏
            MonoSingleton<VersionManager>.GetInstance().DoQuitGameHandler(null);
        }
    }

    /// <summary>
    /// With an SDK, the screen is locked, the login panel is hidden and sdk.Init starts; the answer
    /// comes later as "SDK_LOGIN_RESULT". Without an SDK, the login panel is shown and its button
    /// goes straight to SelectServer.
    /// </summary>
    private void ChoosePlatform()
    {
        ISDKInterface sdk = SDKFactory.GetInterface;
        GLogger.Log("cur ChoosePlatfrom :{0} ", mCurChoosePlatfrom);
        if (sdk != null)
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen(false);
            // An earlier listener is replaced, so choosing a platform several times registers
            // OnLoginSDKResult a single time.
            Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnLoginSDKResult);
            Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnLoginSDKResult);
            LogInPanel.SetActive(false);
            // Clears any stored guest id before the SDK starts. The guest branch of
            // OnLoginSDKResult falls back to the uid "test" unless the key is written again.
            PlayerPrefs.DeleteKey(GUTST_UUID_KEY);
            sdk.Init();
        }
        else
        {
            LogInPanel.SetActive(true);
            LoginBtn.onClick.AddListener(SelectServer);
        }

        

        SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.LOGIN, null);
    }
    /// <summary>
    /// The result decides only whether the Google button and its layout appear. Both paths then
    /// replace the normal panel with the SDK panel, and both wire PlayGameBtn to PlayerLogin.
    /// </summary>
    private void OnSdkInitResult(int result)
    {
        if (result == 0)
        {//初始化成功
            horizontalLayoutGroup.spacing = 25;
            sdkTitelTrans.anchoredPosition = new Vector2(-200, 31.9f);
            btnGoogle.SetActive(true);

        }
        goNormal.SetActive(false);
        goSDKPanle.SetActive(true);

        // A cached platform skips the platform buttons. A four-step countdown then reuses the same
        // click handler that the user would have pressed.
        if (PlayerPrefs.HasKey(IS_SDK_LOGIN))
        {//获取缓存信息
            goStarLogin.SetActive(true);
            goChoosePlatform.SetActive(false);

            // The change button stops the countdown and returns to platform choice.
            btnChange.onClick.AddListener(OnChangePlatform);
            mCurChoosePlatfrom = PlayerPrefs.GetString(IS_SDK_LOGIN);
            // Example: with a cached "000", only the item named "000" stays active, and every
            // other item is hidden.
            for(int i = 0; i < goPlatformItems.Length; i++)
            {
                if(goPlatformItems[i].name != mCurChoosePlatfrom)
                {
                    goPlatformItems[i].SetActive(false);
                    continue;
                }
                goPlatformItems[i].SetActive(true);
            }
            // The first tick runs after this method returns, so mCountDownNum is already 4 by
            // then. The ticks show 3, 2 and 1, and the fourth tick, about three seconds in,
            // reaches 0 and fires the platform handler.
            InvokeRepeating("OnCountDownTime", 0.0f, 1.0f);
            mCountDownNum = 4;
            txtTips.text = string.Format(Lang.GetUIString(210020), mCountDownNum);
        }
        else
        {//初始化选择平台
            ChoosePlatformHandler();
        }


        PlayGameBtn.onClick.AddListener(PlayerLogin);


    }

    /// <summary>
    /// Stops the pending automatic login first. Otherwise the countdown could fire the cached
    /// platform after the user has chosen a different one.
    /// </summary>
    private void OnChangePlatform()
    {
        CancelInvoke("OnCountDownTime");

        //退出登陆
        MonoSingleton<VersionManager>.GetInstance().QuitSDKHandler(false);

        //选择平台
        ChoosePlatformHandler();
    }

    /// <summary>
    /// Binds the platform buttons each time the choice panel is shown. The Google button is bound
    /// only when OnSdkInitResult activated it, and OnDestroy clears it under the same check.
    /// </summary>
    private void ChoosePlatformHandler()
    {
        goStarLogin.SetActive(false);
        goChoosePlatform.SetActive(true);

        //提示信息变化
        txtTips.text = Lang.GetUIString(210021);
        EventTriggerManager.SetClickHandler(btnFaceBook, OnFaceBookClick);
        EventTriggerManager.SetClickHandler(btnGuest, OnGuestClick);
        if (btnGoogle.activeSelf)
        {//谷歌开关，缓存获取
            EventTriggerManager.SetClickHandler(btnGoogle, OnGoogleClick);
        }
    }

    /// <summary>
    /// Countdown state shared by OnSdkInitResult and OnCountDownTime. mCurChoosePlatfrom is cleared
    /// to null by OnLoginSDKResult after it is copied to PlayerManager.
    /// </summary>
    private int mCountDownNum = 0;
    private string mCurChoosePlatfrom;
    /// <summary>
    /// Called once per second by InvokeRepeating. When the count reaches zero, the repeat is
    /// cancelled before dispatching, so the platform handler runs only once.
    /// </summary>
    private void OnCountDownTime()
    {
        mCountDownNum--;
        if (mCountDownNum <= 0)
        {
            // A platform code other than the three known ones cancels the timer without logging
            // in.
            CancelInvoke("OnCountDownTime");
            if (mCurChoosePlatfrom == "100")
            {
                OnFaceBookClick(null, null);
            }
            else if(mCurChoosePlatfrom == "000")
            {
                OnGuestClick(null, null);
            }
            else if(mCurChoosePlatfrom == "101")
            {
                OnGoogleClick(null, null);
            }
        }
        else
        {
            txtTips.text = string.Format(Lang.GetUIString(210020), mCountDownNum);
        }
    }

    #endregion

    /// <summary>
    /// Destroying the object triggers OnDestroy, which removes every handler this class registered.
    /// </summary>
    public void Close()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Handlers are removed so replies after the scene changes do not reach a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(1101, OnAnnouncementResponse);
        NetMsgQueue.RemoveHandler(20800, OnG2CPitfallAndTotemLoad);
        NetMsgQueue.RemoveHandler(20100, OnG2CBuildingsLoad);
        NetMsgQueue.RemoveHandler(20200, OnGGetHeros);
        NetMsgQueue.RemoveHandler(20002, OnGGetRole);
        NetMsgQueue.RemoveHandler(20402, OnG2CItemsLoad);
        NetMsgQueue.RemoveHandler(20502, OnG2CTreasuresLoad);
        NetMsgQueue.RemoveHandler(20600, OnMapLook);
        NetMsgQueue.RemoveHandler(20608, OnGetEventList);
        NetMsgQueue.RemoveHandler(20900, OnGetCaptain);
        NetMsgQueue.RemoveHandler(21000, OnGetPlayerExpandInfo);
        NetMsgQueue.RemoveHandler(20003, OnGCreatPlayerNameDatas);
        NetMsgQueue.RemoveHandler(21800, OnLoadTaskInfosResponse);

        Messenger.RemoveListener("G2CLOGIN_CHECK_OK", OnG2CLoginCheckOK);
        Messenger.RemoveListener<ServerInfo>("SETSELECT_SERVER", SetSelcetServerInfo);
        Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnLoginSDKResult);

        NetMsgQueue.RemoveHandler(22100, OnG2CFriendsLoad);
        NetMsgQueue.RemoveHandler(21810, OnG2CNewTaskLoad);
        NetMsgQueue.RemoveHandler(21600, OnG2CSignInLoad);
        NetMsgQueue.RemoveHandler(20012, OnDeadLineRewardLoad);

        LoginBtn.onClick.RemoveListener(SelectServer);
        PlayGameBtn.onClick.RemoveListener(PlayerLogin);
        //移除
        EventTriggerManager.SetClickHandler(btnFaceBook, null);
        EventTriggerManager.SetClickHandler(btnGuest, null);

        NetMsgQueue.RemoveHandler(20700, OnG2CUserGuideLoadResponse);
        // Uses the same activeSelf check as ChoosePlatformHandler, so the Google click handler is
        // cleared only when it could have been set.
        if (btnGoogle.activeSelf)
        {//谷歌开关，缓存获取
            EventTriggerManager.SetClickHandler(btnGoogle, null);
        }
    }

    /// <summary>
    /// A non-empty announcement unlocks the screen and shows the notice panel, and sending the
    /// login is left to whatever follows that panel. An empty announcement sends the login request
    /// at once.
    /// </summary>
    private void OnAnnouncementResponse(object sender, EventArgs pk)
    {
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_l2c_notice>();

        if (msg.content.Length > 0)
        {
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            mNoticePanel.mNoticeInfo.text = msg.content;
            mNoticePanel.mNoticeInfo.gameObject.SetActive(true);
            mNoticePanel.gameObject.SetActive(true);
            mNoticePanel.ShowPanel(ENoticePanelShowType.ANNOUNCEMENT);
        }
        else
        {
            Singleton<NetController>.GetInstance().SendC2LLogin();
        }
    }
    
    //加载玩家的任务数据
    private void OnLoadTaskInfosResponse(object sender, EventArgs pk)
    {
        // The quest list and box array are stored only on success. This reply does not touch
        // ProtocolCounter, so it never holds back or triggers the scene load.
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_quest_load>();
        if (msg.result == (uint)ErrorCode.Succeed)
        {
            Singleton<TaskManager>.GetInstance().AddTasks(msg.quest_arr);
            Singleton<TaskManager>.GetInstance().ActBoxArr = msg.act_box_arr;
        }
    }
    //打开服务器列表
    private void ChangeBtnClick(GameObject go, PointerEventData eventData)
    { 
        mNoticePanel.gameObject.SetActive(true);
        mNoticePanel.ShowPanel(ENoticePanelShowType.SERVER_LIST);
    }
    //将选择的服务器数据显示在界面上
    private void SetSelcetServerInfo(ServerInfo info)
    {
        // Example: a server with ID 12 and state 3 shows its ID through UI string 210036, its name
        // as given, and the orange-coloured text from _GetTypeByState(3). The info is kept for
        // PlayerLogin.
        mServerIdText.text = string.Format(Lang.GetUIString(210036), info.ID);
        mServerNameText.text = info.Name;
        mServerStateText.text = _GetTypeByState(info.State) ;
       mCurServerInfo = info;
    }
    //将创建的名字发送到服务器
    private void CreatNameBtnClick(GameObject go, PointerEventData eventData)
    {
        // Sends message 10003 with the typed name and the player's guid. The reply, 20003, is
        // handled by OnGCreatPlayerNameDatas, which loads the scene.
        msg_c2g_change_name msg = new msg_c2g_change_name();
        msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        msg.name = mNewName.text;
        NetController.Send(10003, msg);
    }
    //刷新按钮被点击后
    private void RefreshBtnClick(GameObject go, PointerEventData eventData)
    {
        // Picks a family name and a given name independently from the name table, using ids that
        // start at 1001.
        TableInfo nameTable = Singleton<TableDataManager>.GetInstance().nameTable;
        List<int> idL = nameTable.GetIDList();
        // The upper bound of Random.Range for integers is exclusive. With 50 table rows, both ids
        // fall in 1001 to 1049.
        int ronum1 = UnityEngine.Random.Range(1001, 1000 + idL.Count);
        int ronum2 = UnityEngine.Random.Range(1001, 1000 + idL.Count);
        mNewName.text = string.Format("{0}{1}" ,nameTable.GetString(ronum1,"familyname"),nameTable.GetString(ronum2,"name"));
    }

    //根据数据填入服务器状态字符串
    private string _GetTypeByState(int state)
    {
        string mstate = string.Empty;
        switch (state)
        {
            case 1:
                mstate = "<color=#3CDC00FF> " + Lang.GetUIString(210013)+ "</color>";//流畅
                break;
            case 2:
                mstate = "<color=#3CDC00FF> " + Lang.GetUIString(210014)+ "</color>";//正常
                break;
            case 3:
                mstate = "<color=#FF8200FF> " + Lang.GetUIString(210015)+ "</color>";//繁忙
                break;
            case 4:
                mstate = "<color=#DC0A0AFF> " + Lang.GetUIString(210016)+ "</color>";//爆满
                break;
            case 5:
                mstate = "<color=#828282FF> " + Lang.GetUIString(210017)+ "</color>";//维护
                break;
        }

        return mstate;
    }

    //SDK登录回调
    private void OnLoginSDKResult(bool result)
    {
        // Handles the "SDK_LOGIN_RESULT" message that ChoosePlatform subscribed to. The screen is
        // unlocked first, and the Facebook branch locks it again while FaceBookSDK.InitAndLogin
        // runs. The Facebook and Google branches do not call SelectServer here.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        if (result)//登录成功
        {
            if (mCurChoosePlatfrom == "100")
            {
                
                Singleton<LockCanvasManager>.GetInstance().LockScreen(false);
                FaceBookSDK.InitAndLogin();
            }
            else if (mCurChoosePlatfrom == "101")
            {
                SDKFactory.GetInterface.Login("");
            }
            else if (mCurChoosePlatfrom == "000")
            {
                // A guest with no stored id gets the uid "test". SelectServer then passes that uid
                // to mNoticePanel.Init.
                if (PlayerPrefs.HasKey(GUTST_UUID_KEY))
                {
                    Singleton<PlayerManager>.GetInstance().Uid = PlayerPrefs.GetString(GUTST_UUID_KEY);
                }
                else
                {
                    Singleton<PlayerManager>.GetInstance().Uid = "test";
                }
                SelectServer();
            }
            else
            {
                SelectServer();
            }

            //记录平台
            if (mCurChoosePlatfrom != null)
            {
                GLogger.Log("OnLoginSDKResult:{0}", mCurChoosePlatfrom != null ? mCurChoosePlatfrom : "null");
                Singleton<PlayerManager>.GetInstance().CurPlatfromType = mCurChoosePlatfrom;
                mCurChoosePlatfrom = null;
            }
        }
        else
        {
            // On a failed SDK login, the login panel is shown again on the SDK layout so the user
            // can retry.
            LogInPanel.SetActive(true);
            goNormal.SetActive(false);
            goSDKPanle.SetActive(true);
        }
    }

    /// <summary>
    /// mNoticePanel.Init checks the current uid and returns 0 on success. Any other value shows an
    /// alert and leaves the panels as they are. The sign-up analytics event is logged in both
    /// cases.
    /// </summary>
    public void SelectServer()
    {
        int state = 0;
        state = mNoticePanel.Init(Singleton<PlayerManager>.GetInstance().Uid);
        if (state == 0)
        {
            // Release builds connect straight to the login server for the announcement. Other
            // builds show EnterPanel, so a server can be picked and PlayGameBtn can call
            // PlayerLogin.
            if (Util.isReleaseVersion())
            {
                LogInPanel.gameObject.SetActive(false);
                Singleton<LockCanvasManager>.GetInstance().LockScreen(false);
                Singleton<NetController>.GetInstance().ConnectLoginServerForRequestAnnouncement();
            }
            else
            {
                EnterPanel.gameObject.SetActive(true);
                LogInPanel.gameObject.SetActive(false);
            }
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(210022), MessageAlertType.CENTRE);
        }
        Dictionary<string, string> context = new Dictionary<string, string>();
        context[FirebaseAnalytics.Param.SIGN_UP_METHOD] = Singleton<PlayerManager>.GetInstance().CurPlatfromType;
        SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.SIGN_UP, LitJson.JsonMapper.ToJson(context));
    }

    /// <summary>
    /// Sends gender and age to analytics as user properties. Age stays 1 when the birthday is empty
    /// or does not split into exactly three parts.
    /// </summary>
    private void InitFirebase()
    {
        SDKFactory.GetInterface.SetUserProperty("gender", Singleton<PlayerManager>.GetInstance().Gender);

        int age = 1;
        if (!string.IsNullOrEmpty(Singleton<PlayerManager>.GetInstance().Birthday))
        {
            // The third slash-separated part is taken as the year and subtracted from the current
            // year. int.Parse throws if that part is not a number.
            var tmp = Singleton<PlayerManager>.GetInstance().Birthday.Split('/');
            if (tmp.Length == 3)
            {
                age = System.DateTime.Now.Year - int.Parse(tmp[2]);
            }
        }
        SDKFactory.GetInterface.SetUserProperty( "age", age.ToString());
    }

    public void OnInternalTogClick(bool value)
    {
        value = InternalTog.isOn;
        if (value == true)
        {
            GLogger.Log("连接内网");
            IsInternalTog = value;
        }
        else
        {
            GLogger.Log("连接外网");
            IsInternalTog = true;
        }
    }

    private void ShowMaintainPanel(string info)
    {
    }


    /// <summary>
    /// Runs when the login check passes. It sends the startup data requests, each tagged with the
    /// player's guid, and the 15 set below matches the number of reply handlers that count down.
    /// Map points and the event list are requested through MapDataManager instead of being built
    /// here.
    /// </summary>
    private void OnG2CLoginCheckOK()
    {
        ProtocolCounter = 15;
        GLogger.LogInformation(1, "network", "1C向G要Heros数据");
        msg_c2g_get_all_heros AllHeroMessage = new msg_c2g_get_all_heros();
        AllHeroMessage.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10200, AllHeroMessage);

        GLogger.LogInformation(1, "network", "2C向G要Buildings数据");
        msg_c2g_get_building_info BuildingMessage = new msg_c2g_get_building_info();
        BuildingMessage.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10100, BuildingMessage);

        GLogger.LogInformation(1, "network", "3C向G要Role数据");
        msg_c2g_get_role tempmsg = new msg_c2g_get_role();
        tempmsg.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10002, tempmsg);

        GLogger.LogInformation(1, "network", "4C向G要Item数据");
        msg_c2g_items_request_info ItemMessage = new msg_c2g_items_request_info();
        ItemMessage.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10402, ItemMessage);

        GLogger.LogInformation(1, "network", "5C向G要Treasure数据");
        msg_c2g_treasures_request_info TreasureMessage = new msg_c2g_treasures_request_info();
        TreasureMessage.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10502, TreasureMessage);

        GLogger.LogInformation(1, "network", "6C向G要MapPoint数据");
        // The event list requested here arrives as message 20608 and is handled by OnGetEventList.
        MonoSingleton<MapDataManager>.GetInstance().GetMapPointFromServer();
        MonoSingleton<MapDataManager>.GetInstance().GetEventListFromServer();

        GLogger.LogInformation(1, "network", "7C向G要PitfallAndTotem数据");
        msg_c2g_trap_totem_load tmpMsg = new msg_c2g_trap_totem_load();
        tmpMsg.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10800, tmpMsg);

        GLogger.LogInformation(1, "network", "8C向G要Captain数据");
        msg_c2g_captain_load tempCaptain = new msg_c2g_captain_load();
        tempCaptain.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10900, tempCaptain);

        GLogger.LogInformation(1, "network", "9Get player expand info");
        msg_c2g_tavern_base playerBaseMessage = new msg_c2g_tavern_base();
        playerBaseMessage.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(11000, playerBaseMessage);

        GLogger.LogInformation(1, "network", "10Get Task info");
        msg_c2g_quest_load taskMessage = new msg_c2g_quest_load();
        taskMessage.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(11800, taskMessage);

        //好友
        GLogger.LogInformation(1, "network", "11C2G 好友数据");
        msg_c2g_friend_load_info friendMsg = new msg_c2g_friend_load_info();
        friendMsg.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(12100, friendMsg);

        //签到
        GLogger.LogInformation(1, "network", "12C2G 签到数据");
        msg_c2g_sign_load signMsg = new msg_c2g_sign_load();
        signMsg.charguid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(11600, signMsg);

        //新手任务
        GLogger.LogInformation(1, "network", "13C2G 新手7日礼数据");
        msg_c2g_new_task_load newTaskMsg = new msg_c2g_new_task_load();
        newTaskMsg.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(11810, newTaskMsg);

        GLogger.LogInformation(1, "network", "14C向G要UserGuide数据");
        msg_c2g_guide_load tmpMsg2 = new msg_c2g_guide_load();
        tmpMsg2.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10700, tmpMsg2);

        GLogger.LogInformation(1, "network", "15C向G要拯救魔龙数据");
        var demsg = new msg_c2g_deadline_reward_load();
        demsg.guid = Singleton<PlayerManager>.GetInstance().guid;
        NetController.Send(10012, demsg);
        //等待回复后才能进入游戏,，显示等待界面
        Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
    }

    /// <summary>
    /// Does nothing until a server has been selected. A server in state 5 only gets the maintenance
    /// message box, with that server's Msg text.
    /// </summary>
    private void PlayerLogin()
    {
        if (mCurServerInfo != null)
        {
            //如果不是维护状态
            if (mCurServerInfo.State != 5)
            {
                Singleton<LockCanvasManager>.GetInstance().LockScreen(true);
                //发送 登陆验证 现在去掉了，直接发送 登陆账号申请
                GLogger.Log(string.Format("get uid is :{0}", Singleton<PlayerManager>.GetInstance().Uid));
                // Both the C2AIP and C2LIP addresses are set to the selected server's IP, and its
                // ID becomes WID, before connecting.
                Singleton<NetController>.GetInstance().C2AIP = mCurServerInfo.IP;
                Singleton<NetController>.GetInstance().C2LIP = mCurServerInfo.IP;
                Singleton<NetController>.GetInstance().WID = (uint)mCurServerInfo.ID;
                // Stores the chosen server id under "lastServerID" in LocalStorage.
                LocalStorage.SetInt("lastServerID", mCurServerInfo.ID);
                Singleton<PlayerManager>.GetInstance().CurSeverName = mCurServerInfo;
                Singleton<NetController>.GetInstance().ConnectLoginServerForRequestAnnouncement();
            }
            else
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxMaintain(mCurServerInfo.Msg, null);
            }
        }
    }

    /// <summary>
    /// Every counting reply handler calls this, and only the call that finds the counter at zero
    /// acts. It unlocks the screen, sends the analytics and account reports, and then either opens
    /// name creation or loads a scene.
    /// </summary>
    private void CheckIfLoadMainScene()
    {
        if (ProtocolCounter == 0)
        {
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            DranoNexRestApi.UserAccess();
            DranoNexRestApi.Level();
            DranoNexRestApi.Life("100");

            InitFirebase();

            //上报fb的账户
            if (Singleton<PlayerManager>.GetInstance().CurPlatfromType == "100")
            {
                DranoNexRestApi.FacebookConnect();
            }

            Messenger.Broadcast("CHECK_AGG_FCM");

            //生成角色界面
            if (IsFirstLogin == true)
            {
                //QD-17 玩家在用户名界面刷新第一次获得的账号名之后，才显示随机名
                LogInPanel.SetActive(false);
                mCreatPanel.SetActive(true);
                EnterPanel.SetActive(false);
            }
            else
            {
                // Sets the LocalStorage prefix to the player's guid before the scene loads.
                LocalStorage.PreFix = Singleton<PlayerManager>.GetInstance().guid.ToString();
                // If the ShowDefenceFight guide group is finished, the main scene loads. Otherwise
                // the base-defence fight scene loads. OnGCreatPlayerNameDatas makes the same
                // choice after a new name is set.
                if (Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
                {
                    Singleton<SceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
                }
                else
                {
                    Singleton<SceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName);
                }
            }
        }
    }

    /// <summary>
    /// Maps deadline_status into two PlayerManager fields. Example: 0 gives status 0 and time 0; 1
    /// gives status 1 and time 0; 5000 gives status 2 with begin time 5000. The counter is
    /// decremented even when the result is not Succeed.
    /// </summary>
    private void OnDeadLineRewardLoad(object sender, EventArgs pk)
    {
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_deadline_reward_load>();
        if (msg.result == (uint)ErrorCode.Succeed)
        {
            if (msg.deadline_status == 0)
            {
                Singleton<PlayerManager>.GetInstance().SaveDragonStatus = 0;
                Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime = 0;
            }
            if (msg.deadline_status == 1)
            {
                Singleton<PlayerManager>.GetInstance().SaveDragonStatus = 1;
                Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime = 0;
            }
            if (msg.deadline_status > 1)
            {
                Singleton<PlayerManager>.GetInstance().SaveDragonStatus = 2;
                Singleton<PlayerManager>.GetInstance().SaveDragonBeginTime = msg.deadline_status;
            }
        }

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    //QD-17刷新随机名字的协议返回
    private void OnGCreatPlayerNameDatas(object sender, EventArgs pk)
    {
        // Reply to the name sent by CreatNameBtnClick. On success, the name is stored and the
        // scene is chosen the same way as in CheckIfLoadMainScene. On failure, the creation panel
        // stays open.
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_change_name>();
        if (msg.result == (uint)ErrorCode.Succeed)
        {
            Singleton<PlayerManager>.GetInstance().Name = msg.name;

            if (Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
            {
                Singleton<SceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
            }
            else
            {
                Singleton<SceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName);
            }
        }
    }


    private void OnGetPlayerExpandInfo(object sender, EventArgs pk)
    {
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_tavern_base>();
        //将角色的酒馆探险数据存储到PlayerManager中
        if (msg.result == (uint)ErrorCode.Succeed)
        {
            //拓展信息也在这里初始化
            long spanTime = (long)msg.server_timestampms - (long)msg.explore_free_tm * 1000;
            Singleton<PlayerManager>.GetInstance().HasTavernFreeTimes = msg.explore_free_times != 0; //判断是否已经使用过免费探险
            Singleton<PlayerManager>.GetInstance().TavernFreeCDTime = spanTime; //初始化免费CD
            Singleton<PlayerManager>.GetInstance().TavernDiamondCDTime = (long)msg.server_timestampms - (long)msg.explore_one_tm * 1000;    //初始化钻石探险CD
        }

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    /// <summary>
    /// Passes the whole hero reply to ArmyHeroManager without checking a result code, then counts
    /// the reply.
    /// </summary>
    private void OnGGetHeros(object sender, EventArgs pk)
    {
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_get_all_heros>();

        Singleton<ArmyHeroManager>.GetInstance().UpdateHeroManger(msg);

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    private void OnGGetRole(object sender, EventArgs pk)
    {
        // Copies the role reply into PlayerManager and PlayerData and syncs the server clock. This
        // reply's name check is the only place that sets IsFirstLogin.
        msg_g2c_get_role getroleMsg = new msg_g2c_get_role();
        getroleMsg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_get_role>();
        GLogger.Log(LitJson.JsonMapper.ToJson(getroleMsg));

        Singleton<PlayerManager>.GetInstance().ChangePlayerData(getroleMsg);

        //如果自动分配的名字里，有"#"，则说明这是一个玩家第一次使用这个账户，需要生成名字
        if (getroleMsg.name.IndexOf("#") >= 0)
        {
            IsFirstLogin = true;
        }

        //解锁的头像
        Singleton<PlayerManager>.GetInstance().UnLockPhotoIDs.Clear();

        Singleton<PlayerManager>.GetInstance().BindFacebok = getroleMsg.bind_fb;
        Singleton<PlayerManager>.GetInstance().BindGoogle = getroleMsg.bind_google;
        for (int i = 0; i < getroleMsg.photo_ids.Count; i++)
        {
            Singleton<PlayerManager>.GetInstance().UnLockPhotoIDs.Add((int)getroleMsg.photo_ids[i]);
        }
        Singleton<PlayerData>.GetInstance().SetNextBuildingID(getroleMsg.nextBuildingId);
        Singleton<PlayerData>.GetInstance().SetFightCDTime((int)getroleMsg.attack_cd_tm);

        Singleton<ServerTimer>.GetInstance().UpdateTime(getroleMsg.server_timestamps);

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    private void OnG2CBuildingsLoad(object sender, EventArgs pk)
    {
        msg_g2c_get_building_info BuildingMessage = new msg_g2c_get_building_info();
        BuildingMessage = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_get_building_info>();
        // The idle worker count is reset to the configured total before the loop.
        // ReceiveNormalBuilding then subtracts one for each building that has a level-up time
        // greater than 0.
        Singleton<PlayerData>.GetInstance().SetIdleWorkerCount(Singleton<GlobalConfig>.GetInstance().WorkerCount);

        int _HightBitRes = 0;
        for (int i = 0; i < BuildingMessage.buildingArray.Count; i++)
        {
            // A highest-bit result of 1 or 2 marks a pitfall or totem. Only its position is
            // recorded, and it does not become a MapBuilding.
            _HightBitRes = Util.GetHighestBitOfPitfallOrTotemID((int)BuildingMessage.buildingArray[i].dataId);
            #region 新方法获得数据
            if (_HightBitRes == 1 || _HightBitRes == 2)
            {
                Singleton<PlayerData>.GetInstance().AddPlacedPitfallTotemPos(BuildingMessage.buildingArray[i].buildingId,
                    BuildingMessage.buildingArray[i].posX, BuildingMessage.buildingArray[i].posY);
                continue;
            }
            #endregion
            ReceiveNormalBuilding(BuildingMessage.buildingArray[i]);
        }
        
        // The server clock is synced after all buildings are processed, and then the reply is
        // counted.
        Singleton<ServerTimer>.GetInstance().UpdateTime(BuildingMessage.server_timestamps);
        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    /// <summary>
    /// Builds a MapBuilding from one server record and adds it to PlayerData. The same test,
    /// CreateTime not equal to LevelUPTime or CreateTime at most 0, guards the base id and each
    /// special-building setter below.
    /// </summary>
    private void ReceiveNormalBuilding(msg_BuildingInfo tempBuilding)
    {
        MapBuilding tempData = new MapBuilding();
        tempData.InitById(tempBuilding.buildingId,(int)tempBuilding.dataId);

        tempData.GridPosIndexForPlace.XIndex = tempBuilding.posX;
        tempData.GridPosIndexForPlace.ZIndex = tempBuilding.posY;

        tempData.CreateTime = tempBuilding.createTime;
        tempData.LevelUPTime = tempBuilding.levelUpTime;


        // A level-up time above zero means a worker is busy, so one is taken from the idle count.
        if (tempData.LevelUPTime > 0)
        {
            Singleton<PlayerData>.GetInstance().SubIdleWorkerCount();
        }

        Singleton<PlayerData>.GetInstance().AddPlayertBuildingData(tempData);

        if (tempData.type == MapBuildingType.Base )
        {

            // When the test holds, the base's data id is stored and the method returns early,
            // skipping the switch. Otherwise a base falls through to the switch.
            if (tempData.CreateTime != tempData.LevelUPTime || tempData.CreateTime <= 0)
            {
                //这是基地第一次创建,并且不是升级的时候
                Singleton<PlayerData>.GetInstance().SetBaseBuildingDataID(tempData.dataId);
                return;
            }
        }
        //根据建筑特性，设定对应的数据
        switch (tempData.CreateableType)
        {
        case MapBuildingCreateableType.TieJiangPu:
            //铁匠铺
            if (tempData.CreateTime != tempData.LevelUPTime || tempData.CreateTime <= 0)
            {
                //这是铁匠铺第一次创建,并且不是升级的时候
                Singleton<PlayerData>.GetInstance().SetTieJiangPuBuildingID(tempData.dataId);
            }
            break;
        case MapBuildingCreateableType.HuiTuShi:
            //绘图师
            if (tempData.CreateTime != tempData.LevelUPTime || tempData.CreateTime <= 0)
            {
                //没有升级的时候
                Singleton<PlayerData>.GetInstance().SetRadarLevel(tempData.LevelNum);
            }
            break;
        case MapBuildingCreateableType.TanXianXueHui:
            //探险雪会
            if (tempData.CreateTime != tempData.LevelUPTime || tempData.CreateTime <= 0)
            {
                //没有升级的时候
                Singleton<PlayerData>.GetInstance().SetDiggerLevel(tempData.LevelNum);
            }
            break;
        case MapBuildingCreateableType.NeiZhengDaTing:
            //内政大厅
            if (tempData.CreateTime != tempData.LevelUPTime || tempData.CreateTime <= 0)
            {
                //没有升级的时候
                Singleton<PlayerData>.GetInstance().SetHomeHallLevel(tempData.LevelNum);
            }
            break;
        case MapBuildingCreateableType.XueShiTa:
            //学识塔
            if (tempData.CreateTime != tempData.LevelUPTime || tempData.CreateTime <= 0)
            {
                //没有升级的时候
                Singleton<PlayerData>.GetInstance().SetBachelorTowerID(tempData.dataId);
            }
            break;
        case MapBuildingCreateableType.QiShiDaTing:
            //骑士大厅
            if (tempData.CreateTime != tempData.LevelUPTime || tempData.CreateTime <= 0)
            {
                //没有升级的时候
                Singleton<PlayerData>.GetInstance().SetKnightsHallID(tempData.dataId);
            }
            break;
            
        }
        
}
    /// <summary>
    /// The item, treasure and map-point handlers pass the reply to their manager without checking a
    /// result code, then count it.
    /// </summary>
    private void OnG2CItemsLoad(object sender, EventArgs pk)
    {
        msg_g2c_items_sync_info ItemMessage = new msg_g2c_items_sync_info();
        ItemMessage = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_items_sync_info>();
        Singleton<ItemManager>.GetInstance().SetItemsFormServer(ItemMessage.items);

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    private void OnG2CTreasuresLoad(object sender, EventArgs pk)
    {
        msg_g2c_treasures_sync_info TreasureMessage = new msg_g2c_treasures_sync_info();
        TreasureMessage = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_treasures_sync_info>();
        Singleton<TreasureManager>.GetInstance().GetTreasuresFormServer(TreasureMessage);

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    private void OnMapLook(object Sender, EventArgs Pack)
    {
        msg_g2c_map_look_over MapLook = new msg_g2c_map_look_over();
        MapLook = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_look_over>();
        MonoSingleton<MapDataManager>.GetInstance().InitMapPointInfo(MapLook);

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    /// <summary>
    /// Done guide chapters are stored only when result is 0. The server clock is updated and the
    /// reply is counted in either case.
    /// </summary>
    private void OnG2CUserGuideLoadResponse(object obj, EventArgs pk)
    {
        msg_g2c_guide_load tempMessage = new msg_g2c_guide_load();
        tempMessage = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_guide_load>();

        if (tempMessage.result == 0)
        {
            UserGuideWhiteList.guideDoneIDs = tempMessage.chapter;
        }

        if (IsUserGuideExcuteToggle.isOn)
        {
            UserGuideWhiteList.IfExcuteGuide = IsUserGuideExcuteToggle.isOn;
        }

        // The UserGuideManager instance is obtained only after the white-list fields above have
        // been written.
        Singleton<UserGuideManager>.GetInstance();

        Singleton<ServerTimer>.GetInstance().UpdateTime(tempMessage.server_timestamps);

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    /// <summary>
    /// Acts only when the logger canvas exists, and passes the inverse of the argument to
    /// SetEnable.
    /// </summary>
    public void EnableGLogger(bool enable)
    {
        if (GLoggerCanvasController.GLoggerCanvasIsExist)
        {//GLogger开启
            MonoSingleton<GLoggerCanvasController>.GetInstance().SetEnable(!enable);
        }
    }

    /// <summary>
    /// The clock is synced before the result check, so it updates even for a failed reply. Captain
    /// data is loaded only when result is 0.
    /// </summary>
    private void OnGetCaptain(object sender, EventArgs Pack)
    {
        msg_g2c_captain_load Captain = new msg_g2c_captain_load();
        Captain = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_captain_load>();

        Singleton<ServerTimer>.GetInstance().UpdateTime(Captain.server_timestamps);

        if (Captain.result == 0)
        {
            Singleton<CommanderHeroManager>.GetInstance().GetCaptainDatasFromServer(Captain);
        }

        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    private void OnGetEventList(object Sender, EventArgs Pack)
    {
        msg_g2c_map_log msg_g2c_map_log = new msg_g2c_map_log();
        msg_g2c_map_log = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_log>();

        // Every log entry is added to MapDataManager with its event time. logcount counts only the
        // entries whose is_new is above 0, and that count becomes the current new-log count.
        int logcount = 0;
        for (int i = 0, length = msg_g2c_map_log.logArr.Count; i < length; i++)
        {
            MapLogStruct data = new MapLogStruct();
            data.Time = msg_g2c_map_log.logArr[i].event_time;
            data.MapLogInfo = msg_g2c_map_log.logArr[i];
            MonoSingleton<MapDataManager>.GetInstance().AddMapLog(data);
            if (msg_g2c_map_log.logArr[i].is_new > 0)
            {//新日志个数加1
                logcount++;
            }
        }

        //设置免费反击次数
        MonoSingleton<MapDataManager>.GetInstance().SetFightBackNum((int)msg_g2c_map_log.fight_back_remain_n);

        MonoSingleton<MapDataManager>.GetInstance().SetCurNewLogCount(logcount);

        Singleton<ServerTimer>.GetInstance().UpdateTime(msg_g2c_map_log.server_timestamps);
        ProtocolCounter--;
        CheckIfLoadMainScene();
    }



    /// <summary>
    /// Stores the trap and totem array in PlayerData, then counts the reply.
    /// </summary>
    private void OnG2CPitfallAndTotemLoad(object sender, EventArgs pk)
    {
        msg_g2c_trap_totem_load msg = new msg_g2c_trap_totem_load();
        msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_trap_totem_load>();
        Singleton<PlayerData>.GetInstance().SetData(msg.trap_totem_arr);
        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    /// <summary>
    /// The friend, new-task and sign-in handlers load their data only on Succeed, but they always
    /// decrement the counter. A failed reply therefore still lets the scene load.
    /// </summary>
    private void OnG2CFriendsLoad(object sender, EventArgs pk)
    {
        msg_g2c_friend_load_info msg = new msg_g2c_friend_load_info();
        msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_load_info>();

        if (msg.result == (uint)ErrorCode.Succeed)
        {
            Singleton<FriendsManager>.GetInstance().GetFriendsLoadDataFromServer(msg);
        }
        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    private void OnG2CNewTaskLoad(object sender, EventArgs pk)
    {
        msg_g2c_new_task_load msg = new msg_g2c_new_task_load();
        msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_new_task_load>();

        if (msg.result == (uint)ErrorCode.Succeed)
        {
            Singleton<SevenDaysManager>.GetInstance().SetNewtargetData(msg.new_task_arr);
            Singleton<SevenDaysManager>.GetInstance().SetDoneNum((int)msg.done_n);
            Singleton<SevenDaysManager>.GetInstance().SetNowDays((int)msg.now_day_num);
            Singleton<SevenDaysManager>.GetInstance().SetLastTime((int)msg.remain_tm);
            Singleton<SevenDaysManager>.GetInstance().SetNewProGressData(msg.box_arr);
        }
        ProtocolCounter--;
        CheckIfLoadMainScene();
    }

    private void OnG2CSignInLoad(object sender, EventArgs pk)
    {
        msg_g2c_sign_load msg = new msg_g2c_sign_load();
        msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_sign_load>();

        if (msg.result == (uint)ErrorCode.Succeed)
        {
            Singleton<SignInManager>.GetInstance().InitDatasFromServer(msg);
        }
        ProtocolCounter--;
        CheckIfLoadMainScene();
    }


    /// <summary>
    /// Loads each data table by name into TableDataManager. Awake calls this before Start, so the
    /// tables are available for all later table lookups.
    /// </summary>
    private void InitTables()
    {
        Singleton<TableDataManager>.GetInstance().heroesTable.InitTable("heroes");
        Singleton<TableDataManager>.GetInstance().buildingsTable.InitTable("buildings");
        Singleton<TableDataManager>.GetInstance().impactsTable.InitTable("impacts");
        Singleton<TableDataManager>.GetInstance().skillsTable.InitTable("skills");
        Singleton<TableDataManager>.GetInstance().soldiersTable.InitTable("soldiers");
        Singleton<TableDataManager>.GetInstance().itemsTable.InitTable("items");
        Singleton<TableDataManager>.GetInstance().treasureTable.InitTable("treasure");
        Singleton<TableDataManager>.GetInstance().vipTable.InitTable("vip");
        Singleton<TableDataManager>.GetInstance().taskTable.InitTable("task");
        Singleton<TableDataManager>.GetInstance().signTable.InitTable("sign");
        Singleton<TableDataManager>.GetInstance().armymatrixTable.InitTable("armymatrix");
        Singleton<TableDataManager>.GetInstance().summonSkillTable.InitTable("summon");
        Singleton<TableDataManager>.GetInstance().talentTable.InitTable("talent");
        Singleton<TableDataManager>.GetInstance().diamond.InitTable("diamond");
        Singleton<TableDataManager>.GetInstance().resource.InitTable("resource");
        Singleton<TableDataManager>.GetInstance().commonTable.InitTable("common");
        Singleton<TableDataManager>.GetInstance().bosspointTable.InitTable("bosspoint");
        Singleton<TableDataManager>.GetInstance().boxTable.InitTable("box");
        Singleton<TableDataManager>.GetInstance().digTable.InitTable("dig");
        Singleton<TableDataManager>.GetInstance().exploreTable.InitTable("explore");
        Singleton<TableDataManager>.GetInstance().fightpointTable.InitTable("fightpoint");
        Singleton<TableDataManager>.GetInstance().resourcepointTable.InitTable("resourcepoint");
        Singleton<TableDataManager>.GetInstance().robpointTable.InitTable("robpoint");
        Singleton<TableDataManager>.GetInstance().mapidTable.InitTable("mapid");
        Singleton<TableDataManager>.GetInstance().characterTable.InitTable("character");
        Singleton<TableDataManager>.GetInstance().resourseBuildingTable.InitTable("resourcebuilding");
        Singleton<TableDataManager>.GetInstance().modelTable.InitTable("modelid");
        Singleton<TableDataManager>.GetInstance().commandTable.InitTable("commandid");
        Singleton<TableDataManager>.GetInstance().uplevelid.InitTable("uplevelid");
        Singleton<TableDataManager>.GetInstance().pvpdropTable.InitTable("pvpdrop");
        Singleton<TableDataManager>.GetInstance().campidTable.InitTable("campid");
        Singleton<TableDataManager>.GetInstance().recruitmentTable.InitTable("recruitment");
        Singleton<TableDataManager>.GetInstance().defenseTable.InitTable("defense");
        Singleton<TableDataManager>.GetInstance().shareconfigTable.InitTable("shareconfig");
        Singleton<TableDataManager>.GetInstance().captainTable.InitTable("captain");
        Singleton<TableDataManager>.GetInstance().triggerTable.InitTable("trigger");
        Singleton<TableDataManager>.GetInstance().tishiTable.InitTable("tishi");
        Singleton<TableDataManager>.GetInstance().captainSkills.InitTable("captainskills");
        Singleton<TableDataManager>.GetInstance().userguidefaledata.InitTable("userguidefaledata");
        Singleton<TableDataManager>.GetInstance().mailTable.InitTable("mail");
        Singleton<TableDataManager>.GetInstance().nameTable.InitTable("name");
        Singleton<TableDataManager>.GetInstance().jiemianwenziTable.InitTable("jiemianwenzi");
        Singleton<TableDataManager>.GetInstance().tripTable.InitTable("trip");
        Singleton<TableDataManager>.GetInstance().guardTable.InitTable("guard");
        Singleton<TableDataManager>.GetInstance().adventureTable.InitTable("adventure");
        Singleton<TableDataManager>.GetInstance().activityboxTable.InitTable("activitybox");
        Singleton<TableDataManager>.GetInstance().guideword.InitTable("guidword");
        Singleton<TableDataManager>.GetInstance().shopTable.InitTable("shop");
        Singleton<TableDataManager>.GetInstance().currencycodeTable.InitTable("currencycode");
    }


    /// <summary>
    /// Calls GetInstance on each manager so the instance exists before Start registers handlers
    /// that use several of them.
    /// </summary>
    private void InitSingletons()
    {
        Singleton<AudioManager>.GetInstance();
        Singleton<RandomControler>.GetInstance();
        Singleton<ServerTimer>.GetInstance();
        Singleton<BuildingFactory>.GetInstance();
        Singleton<SkillManager>.GetInstance();
        Singleton<ArmyHeroManager>.GetInstance();
        Singleton<CommanderHeroManager>.GetInstance();
        Singleton<DiamondManeger>.GetInstance();
        Singleton<ItemManager>.GetInstance();
        Singleton<PlayerManager>.GetInstance();
        Singleton<ResourceBuildingManager>.GetInstance();
        Singleton<SoldiersManager>.GetInstance();
        Singleton<TaskManager>.GetInstance();
        Singleton<TreasureManager>.GetInstance();
        Singleton<NetController>.GetInstance();
        Singleton<GlobalConfig>.GetInstance();
        Singleton<BuildingEditor>.GetInstance();
        Singleton<MapReader>.GetInstance();
        Singleton<SceneManager>.GetInstance();
        Singleton<TableDataManager>.GetInstance();
        Singleton<LockCanvasManager>.GetInstance();
        Singleton<MessageBoxManager>.GetInstance();
        Singleton<RedPonitJudgement>.GetInstance();
        Singleton<ShoppingMalManager>.GetInstance();
        Singleton<FriendsManager>.GetInstance();
        Singleton<SignInManager>.GetInstance();
    }
}
