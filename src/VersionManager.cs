/*
 * Bootstraps the game at launch. In the editor it jumps straight to the login scene. On a device
 * it checks connectivity, fetches a JSON version manifest and asks for an app upgrade if one is
 * needed, then loads each listed AssetBundle one at a time through Unity's WWW cache before
 * loading the login scene. Loaded bundles are kept by name in mAbDict, which GetAssetBundle reads
 * and OnUnloadAsset empties. A failure shows a message box and starts a 4-second timer that runs
 * ZhuXiaoHandler, which tears down singletons and reloads scene 0 so the sequence starts again.
 * Pause, resume and quit handling also build the local push-notification list handed to the SDK
 * interface.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
using ThreadPriority = Common.Base.ThreadPriority;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;
/// <summary>
/// 1.1 检查下载信息
/// 1.2 下载AssetBundle资源
/// 1.3 加载AssetBundle资源
/// </summary>
public class VersionManager : MonoSingleton<VersionManager>
{
    /// <summary>
    /// Declared states for bundle loading; nothing in this class reads or assigns them.
    /// </summary>
    enum LoadState
    {
        Ready,
        Loading,
        Complete,
    }

    /// <summary>
    /// Manifest endpoint used when Util.isReleaseVersion() is false; the next constant is used when
    /// it is true.
    /// </summary>
    const string mVersionTest = "http://203.0.113.10/clientpath/version_Test.php";
    const string kVersionURL = "http://client1.game.example/versioninfo/version_android_debug.php";
    public Text ProcessText;
    public Slider ProcessSlider;
    public Image imgBg;
    public Image imgSplash;

    public string testS;

    public ELanguage Language = ELanguage.CHINESE;

    public string DranoNexVersionString;

    public Text VersionText;
    public Text TipText;

    /// <summary>
    /// 资源文件的版本管理信息
    /// </summary>
    private VersionInfo mVersion = new VersionInfo();

    /// <summary>
    /// AssetBundle信息
    /// </summary>
    private Dictionary<string, AssetBundleInfo> mAbDict = new Dictionary<string, AssetBundleInfo>();

    /// <summary>
    /// Bundles from the manifest still waiting to load, in manifest order; CheckAssetBundles takes
    /// them one at a time, so only one download runs at once.
    /// </summary>
    private Queue<AssetBundleInfo> mCheckList = new Queue<AssetBundleInfo>();

    /// <summary>
    /// Total number of bundles in this run, set when the queue is filled; Update divides by it, so
    /// it starts at 1 to avoid a division by zero.
    /// </summary>
    private int mAssetBundleCount = 1;

    /// <summary>
    /// 服务器发布类型
    /// </summary>
    public EPublishType PublishType;

    /// <summary>
    /// Editor-assigned name/version pairs, used by GetAssetBundleVersion as the known version when
    /// PlayerPrefs has no record of a bundle.
    /// </summary>
    public List<AssetBundleVersionInfo> AssetBundleVersionInfos = new List<AssetBundleVersionInfo>();
    public GameObject MessageBoxCanvas;

    protected override void OnSingletonAwake()
    {
        // Stores the inspector's Language only on first run, so a language already saved in
        // PlayerPrefs is never overwritten.
        if (!PlayerPrefs.HasKey("language"))
        {
            PlayerPrefs.SetString("language", Language.ToString());
        }
    }
    void Start()
    {
        imgSplash.enabled = true;
        VersionText.text = "v" + Application.version;
        // The handler is registered before the check starts, so the UNLOAD_ASSETBUNDLE broadcast
        // sent by ZhuXiaoHandler can free bundles loaded in this run.
        Messenger.AddListener("UNLOAD_ASSETBUNDLE", OnUnloadAsset);
        StartCoroutine(StartCheckVersion());
    }
    public IEnumerator StartCheckVersion()
    {
        // In the editor, bundles are not downloaded: the completion message is broadcast and the
        // login scene loads directly.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Messenger.Broadcast("ASSETBUNDLE_DOWNLOAD_COMPLETE");
            Application.LoadLevelAsync("login");
        }
        else
        {
            CheckNetwork();
        }
        yield return null;
    }

    private void CheckNetwork()
    {
        // With no network, a message box is shown whose OK button opens the device Wi-Fi settings;
        // the version check does not start, and it runs again only if the scene is reloaded.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowMessageBox(TableDataManager.GetInstance().rawTextTable.GetString(10002, "helpremarks"), OnDisconnectAlert2, "Setting");
		} else {
			StartCoroutine (CheckVersion());
		}
    }

    /// <summary>
    /// OK opens Wi-Fi settings when an SDK interface exists; cancel quits through DoQuitGameHandler
    /// with no message, which first saves push data.
    /// </summary>
    private void OnDisconnectAlert2(bool ok)
    {
        if (ok)
        {
            if (SDKFactory.GetInterface != null)
            {
                SDKFactory.GetInterface.OpenWifiSetting();
            }
        }
        else
        {
            DoQuitGameHandler();
        }
    }

    void OnUnloadAsset()
    {
        // Unloads every bundle along with all objects loaded from it (Unload(true)), clears the
        // name and URL, then empties the dictionary so the next run can add the same names again.
        var enumerator = mAbDict.GetEnumerator();
        while (enumerator.MoveNext())
        {
            AssetBundleInfo info = enumerator.Current.Value;
            info.AB.Unload(true);
            info.Name = null;
            info.URL = null;
        }
        mAbDict.Clear();
    }

    IEnumerator CheckVersion()
    {
        // Picks the manifest endpoint; the request is awaited, and its text and error are copied
        // out before Dispose, because they cannot be read afterwards.
        string versionURL = Util.isReleaseVersion() ? kVersionURL : mVersionTest;
        WWW www = new WWW(versionURL);
        yield return www;
        string responsText = www.text;
        string errorString = www.error;

        www.Dispose();
        www = null;

        JsonData versionObject = null;

		// A body that does not parse as JSON is treated like a network error, so either case takes
		// the retry path below.
		try{
		versionObject = JsonMapper.ToObject (responsText);
		}catch(Exception){
			versionObject = null;
		}
	
        if((errorString != null && errorString.Length > 0) || versionObject == null)
        {
            GLogger.LogErrInfo("loaderdev", "版本文件加载错误");

			ShowMessageBox(TableDataManager.GetInstance().rawTextTable.GetString(10001, "helpremarks"), OnDisconnectAlert, TableDataManager.GetInstance().rawTextTable.GetString(10003, "helpremarks"));
			// Shows the error box and also starts a 4000 ms timer that calls OnReloadTimer, so the
			// restart happens even if the user never answers.
			TimerManager.AddTimer (4000, 0,OnReloadTimer);

            yield return null;
        }
        else
        {
            // The manifest's "v" field holds the newest app version; the upgrade box appears when
            // Application.version sorts before it under string.Compare, and the bundle list is
            // then never read.
            string version = versionObject["v"].ToString();

            if (string.Compare(Application.version, version) < 0)
            {
                ShowMessageBox(TableDataManager.GetInstance().rawTextTable.GetString(10031, "helpremarks"), OnGoVersionUpgrade, TableDataManager.GetInstance().rawTextTable.GetString(10032, "helpremarks"), TableDataManager.GetInstance().rawTextTable.GetString(10033, "helpremarks"));
                yield break;
            }
            else
            {
                // The screen is unlocked and the expansion-file check runs before the bundle list
                // is processed.
                LockCanvasManager.GetInstance().UnlockScreen();
                LoadObb();
            }

            float allSize = 0.0f;
            // Each "ab" entry gives name, v (version), url, l (1 means the bundle ships inside the
            // app) and s (size); the casts fail if a numeric field is not stored as an integer.
            JsonData absObject = versionObject["ab"];
            for (int i = 0; i < absObject.Count; i++)
            {
                JsonData abObj = absObject[i];
                string abName = abObj["name"].ToString();
                int abVersion = (int)abObj["v"];
                string abURL = abObj["url"].ToString();
                int abLocal = (int)abObj["l"];
                int abSize = (int)abObj["s"];

                AssetBundleInfo abInfo = new AssetBundleInfo();
                abInfo.Version = abVersion;
                abInfo.URL = abURL;
                abInfo.Name = abName;
                abInfo.Local = abLocal == 1 ? true : false;
                abInfo.Size = abSize;

                mCheckList.Enqueue(abInfo);

                // A bundle's size counts toward the total when its saved PlayerPrefs version is
                // older; with no saved entry, the editor-assigned version list is used, and -1
                // (unknown) always counts.
                if (PlayerPrefs.HasKey(abName))
                {
                    if (PlayerPrefs.GetInt(abName) < abVersion)
                    {
                        allSize += abSize;
                    }
                }
                else
                {
                    if (GetAssetBundleVersion(abName) < abVersion)
                    {
                        allSize += abSize;
                    }
                }
            }

            // The first bundle is dequeued here and each finished load starts the next; with an
            // empty "ab" list nothing more happens and the login scene is never loaded.
            if (mCheckList.Count > 0)
            {
                mAssetBundleCount = mCheckList.Count;
                AssetBundleInfo info = mCheckList.Dequeue();
                StartCoroutine(CheckAssetBundles(info));
            }
        }
    }

    void OnGoVersionUpgrade(bool ok)
    {
        if (SDKFactory.GetInterface != null)
        {
            var ret = SDKFactory.GetInterface.UpdatedAppVersion();
            if (!ret)
            {
                DoQuitGameHandler();
            }
        }
        else
        {
            GLogger.LogError("Unsupported platform");
        }
    }

    public void OnDisconnectAlert(bool ret)
    {
        if (ret)
        {
            ZhuXiaoHandler();
        }
        else
        {
            DoQuitGameHandler();
        }
    }

    /// <summary>
    /// Get the assetBundle version by name
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    private int GetAssetBundleVersion(string name)
    {
        // Linear search of the editor list; returns the first match, or -1 when the name is
        // missing, which is lower than any manifest version.
        for (int i = 0; i < AssetBundleVersionInfos.Count; i++)
        {
            if (AssetBundleVersionInfos[i].AssetBundleName == name)
            {
                return AssetBundleVersionInfos[i].AssetBundleVersion;
            }
        }
        return -1;
    }

    public VersionInfo GetVersion()
    {
        return mVersion;
    }

    /// <summary>
    /// Loads one bundle, then either starts the coroutine for the next queued bundle or, after the
    /// last one, moves on to the login scene.
    /// </summary>
    IEnumerator CheckAssetBundles(AssetBundleInfo info)
    {
        string url = info.URL;
        // Bundles marked local are read from the app package, using each platform's layout for
        // streaming assets; other bundles use the manifest URL.
        if (info.Local)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                url = "jar:file://" + Application.dataPath + "!/assets/" + info.Name;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                url = "file://" + Application.dataPath + "/Raw/" + info.Name;
            }
            else
            {
                url = "file://" + Application.dataPath + "/StreamingAssets/" + info.Name;
            }
        }

        GLogger.LogInformation(1, "asset", "assetBundle url:" + url);

        // The cache is keyed by URL and version, so a higher manifest version forces a new
        // download while an unchanged one is served from the cache.
        using (WWW www = WWW.LoadFromCacheOrDownload(url, info.Version))
        {
            // Publishing the active request lets Update show progress; it is cleared once the
            // request finishes, whether it succeeded or failed.
            mCurrentDownloader = www;
            yield return www;

            mCurrentDownloader = null;

            // On failure the chain stops and nothing is recorded: the restart triggered by the box
            // or the timer runs the whole check again.
            if (www.error != null)
            {
                GLogger.LogErrInfo("loaderdev", "download ab error:" + www.error);
				ShowMessageBox(TableDataManager.GetInstance().rawTextTable.GetString(10002, "helpremarks"), OnDisconnectAlert, TableDataManager.GetInstance().rawTextTable.GetString(10003, "helpremarks"));
				TimerManager.AddTimer (4000, 0,OnReloadTimer);
                yield break;
            }

            info.AB = www.assetBundle;

            // Add throws on a duplicate name, so a manifest that lists the same bundle twice stops
            // the chain at the second copy.
            mAbDict.Add(info.Name, info);

            // Saves the loaded version under the bundle name; the next launch compares it with the
            // manifest when it adds up the size total.
            PlayerPrefs.SetInt(info.Name, info.Version);
            GLogger.LogInformation(1, "loaderdev", "AssetBundle " + info.Name + " Load Complete");

            if (mCheckList.Count > 0)
            {
                AssetBundleInfo nextInfo = mCheckList.Dequeue();
                StartCoroutine(CheckAssetBundles(nextInfo));
            }
            else
            {
                // Only the last bundle in the chain reaches this point, so the login scene loads
                // once, after every bundle is in mAbDict.
                yield return JumpToUnity();
            }
        }
    }

	/// <summary>
	/// Timer callback: behaves as if the user pressed OK on the error box, which tears down and
	/// restarts through ZhuXiaoHandler.
	/// </summary>
	private void OnReloadTimer()
	{
		OnDisconnectAlert (true);
	}

    IEnumerator JumpToUnity()
    {
        GLogger.LogInformation(1, "loaderdev", "AssetBundle Update Complete");

        Messenger.Broadcast("ASSETBUNDLE_DOWNLOAD_COMPLETE");
        TipText.text = string.Empty;
        Application.LoadLevelAsync("login");
        yield return null;
    }

    WWW mCurrentDownloader = null;
    void Update()
    {
        if (mCurrentDownloader != null)
        {
            // Finished bundles count as whole shares and the current one as a fraction. Example: 4
            // bundles, 2 still queued, current at 0.5 gives (4-2-1)/4 + 0.25*0.5 = 0.375, shown as
            // "38%".
            float progress = ((float)(mAssetBundleCount - mCheckList.Count - 1)) / mAssetBundleCount + (1.0f / mAssetBundleCount) * mCurrentDownloader.progress;
            ProcessText.text = string.Format("{0:00}%", progress * 100);
            ProcessSlider.value = progress;
        }
        // Escape (the Android back key) passes a message, so the SDK's quit path runs without the
        // push-data save done by QuitClearAndPush.
        if (UnityEngine.Input.GetKeyUp(KeyCode.Escape))
        {
            DoQuitGameHandler("Quit game?");
        }
    }


    bool mCanLoad = false;

    /// <summary>
    /// 获取AB的引用
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <returns></returns>
    public AssetBundle GetAssetBundle(string assetBundleName)
    {
        // Returns null when the name was never loaded, or after OnUnloadAsset has emptied the
        // dictionary.
        if (mAbDict.ContainsKey(assetBundleName))
        {
            return mAbDict[assetBundleName].AB;
        }
        return null;
    }

    public void SetChannel(Int16 channel)
    {
        mVersion.Channel = channel;
    }

    public override void OnUninitSingleton()
    {
    }


    void GetBase64EncodedPublicKey(string str)
    {
        using (AndroidJavaClass AJC = new AndroidJavaClass("com.dranonex.fireandice.MainActivity"))
        {
            AJC.SetStatic("Base64EncodedPublicKey", GooglePlayDownloader.GOOGLE_BASE64_PUBLIC_KEY);
        }
    }

    /// <summary>
    /// On resume, the OBB check is repeated if the splash was left showing for a pending expansion
    /// download.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false && mNeedLoadObb)
        {
            LoadObb();
        }

        if (pauseStatus == false)
        {
			// When the app was backgrounded past scene index 1 on a device, a timestamp was saved;
			// on resume, a gap over 60*1000 (timestamps are compared in milliseconds) triggers a
			// disconnect, and the key is always deleted afterwards.
			if (Application.platform != RuntimePlatform.WindowsEditor &&
			   Application.platform != RuntimePlatform.OSXEditor
                && PlayerPrefs.HasKey("TUICHUYOUXI_JITINGIDBNG"))
            {
				if(Application.loadedLevel > 1){
                    long exitTime = long.Parse(PlayerPrefs.GetString("TUICHUYOUXI_JITINGIDBNG"));
					if (long.Parse(Util.GetTimeStamp()) - exitTime > 60 * 1000) {
						NetController.GetInstance().OnDisconnected();
					}
				}
                PlayerPrefs.DeleteKey("TUICHUYOUXI_JITINGIDBNG");
            }

            // Past scene index 1, resuming reports app activation to Facebook when the platform
            // type is "100", initialising the SDK first if needed, then refreshes player data
            // through REST calls.
            if (Application.loadedLevel > 1)
            {
                //player backgroud go back game
                if (PlayerManager.GetInstance ().CurPlatfromType == "100") {
					if(FB.IsInitialized){
						FB.ActivateApp();
					}else{
						FB.Init(delegate(){FB.ActivateApp();});
					}
                }
                DranoNexRestApi.UserAccess();
                DranoNexRestApi.Level();
                DranoNexRestApi.Life("100");
                DranoNexRestApi.Currency();
            }

            // Resuming passes "GameStart" to SetAlarm.
            if (SDKFactory.GetInterface != null)
            {
                SDKFactory.GetInterface.SetAlarm("GameStart");
            }
        }
        else
        {
            // When pausing in-game on a device, the time is saved for the resume check; otherwise
            // SetAlarm(null) is called. In any scene after the first, the push list is rebuilt and
            // sent.
            int lev = Application.loadedLevel;
            if (lev > 1 && Application.platform != RuntimePlatform.WindowsEditor &&
                Application.platform != RuntimePlatform.OSXEditor)
            {
                //off the game
                PlayerPrefs.SetString("TUICHUYOUXI_JITINGIDBNG", Util.GetTimeStamp());
            }
            else if (SDKFactory.GetInterface != null)
            {
                SDKFactory.GetInterface.SetAlarm(null);
            }

            if (lev > 0)
            {
                OnPushDataHandler();
            }
        }
    }

    void OnApplicationQuit()
    {
        DoQuitGameHandler();
    }

    #region Public Methods 

    /// <summary>
    /// A null or empty message closes connections, saves push data and quits; a message goes
    /// straight to the SDK quit with that text.
    /// </summary>
    public void DoQuitGameHandler(string msg = null)
    {
        if (string.IsNullOrEmpty(msg))
        {
            QuitClearAndPush();
        }
        else
        {
            QuitGame(msg);
        }
    }

    //退出游戏并且保存数据，提示推送信息
    public void QuitClearAndPush()
    {
        // The null check lets this run during teardown, when the network controller may no longer
        // exist.
        if (NetController.GetInstance() != null)
        {
            NetController.GetInstance().CloseAll();
        }
        OnPushDataHandler();
        QuitGame();
    }

    /// <summary>
    /// Without an SDK interface this does nothing, so the application is not closed.
    /// </summary>
    void QuitGame(string msg = null)
    {
        if (SDKFactory.GetInterface != null)
        {
            SDKFactory.GetInterface.QuitGame(msg);
        }
    }


    //推送数据的处理函数
    public void OnPushDataHandler()
    {
        // Gathers every upcoming reminder (activity start hours, building, trap and totem
        // upgrades, fight cooldown, resource upgrade), sorts them by Time and hands them to
        // SetAlarm as one ';'-joined string.
        List<PushInformData> dataList = new List<PushInformData>();

        int[] times = TableDataManager.GetInstance().activitypointTable.GetIntArray(100001, "starttime");

        if (times != null && times.Length > 0)
        {
            // The table array holds pairs, and only the even entries (start hours) are used.
            // Example: {12, x, 20, y} at local 14:00 gives 12-14 < 0, which is skipped, and 20-14
            // = 6, so a reminder is set 6 hours ahead at the top of that hour.
            int typeNum = times.Length / 2;
            List<int> showHoures = new List<int>();

            for (int i = 0; i < typeNum; i++)
            {
                int hour = times[i * 2];
                // Only hours later today are set; the difference uses local time but is added to
                // UTC now, then the current minutes are subtracted.
                int timeIntervel = hour - System.DateTime.Now.Hour;

                if (timeIntervel > 0)
                {
                    DateTime tt = DateTime.UtcNow.AddHours(timeIntervel).AddMinutes(-System.DateTime.UtcNow.Minute);
                    PushInformData push = new PushInformData();
                    push.Key = "shuakahuodong";
                    push.Time = ulong.Parse(Util.GetTimeStamp(tt));
                    push.Desc = TableDataManager.GetInstance().rawTextTable.GetString(210041, "helpremarks");
                    push.Loop = "YES";
                    dataList.Add(push);
                }
            }
        }

        List<MapBuilding> buildingList = PlayerData.GetInstance().GetUpgradingBuilding();
        for (int i = 0; i < buildingList.Count; i++)
        {
            // Upgrades with 3 or fewer time units left get no reminder; the due time is the
            // upgrade start plus its required duration.
            if (buildingList[i].NeedTimeForLevelUP > 3)
            {
                PushInformData push = new PushInformData();
                push.Key = "jianzhushengji";
                push.Time = (ulong)buildingList[i].NeedTimeForLevelUP + buildingList[i].LevelUPTime;
                push.Desc = string.Format(TableDataManager.GetInstance().rawTextTable.GetString(210043, "helpremarks"), buildingList[i].Name);
                dataList.Add(push);
            }
        }

        List<TrapAndStatueBase> upgradingPitList = PlayerData.GetInstance().GetUpgradingPitfall();
        for (int i = 0; i < upgradingPitList.Count; i++)
        {
            if (upgradingPitList[i].NeedTimeForLevelUP > 3)
            {
                PushInformData push = new PushInformData();
                push.Key = "xianjingshengji";
                push.Time = (ulong)upgradingPitList[i].NeedTimeForLevelUP + upgradingPitList[i].LevelUPTime;
                push.Desc = string.Format(TableDataManager.GetInstance().rawTextTable.GetString(210044, "helpremarks"), upgradingPitList[i].Name);
                dataList.Add(push);
            }
        }

        List<TrapAndStatueBase> upgradingTotemList = PlayerData.GetInstance().GetUpgradingTotem();
        for (int i = 0; i < upgradingTotemList.Count; i++)
        {
            if (upgradingTotemList[i].NeedTimeForLevelUP > 3)
            {
                PushInformData push = new PushInformData();
                push.Key = "tutengshengji";
                push.Time = (ulong)upgradingTotemList[i].NeedTimeForLevelUP + upgradingTotemList[i].LevelUPTime;
                push.Desc = string.Format(TableDataManager.GetInstance().rawTextTable.GetString(210045, "helpremarks"), upgradingTotemList[i].Name);
                dataList.Add(push);
            }
        }

        int restFightTime = PlayerData.GetInstance().GetCurFightCDTime();
        if (restFightTime > 3)
        {
            PushInformData push = new PushInformData();
            push.Key = "zhandoucd";
            // The cooldown is in seconds and is converted to milliseconds before being added to
            // the current timestamp.
            push.Time = ulong.Parse(Util.GetTimeStamp()) + ((ulong)restFightTime) * 1000;
            push.Desc = TableDataManager.GetInstance().rawTextTable.GetString(210047, "helpremarks");
            dataList.Add(push);
        }


        ulong resourceBuildingUPTime = ResourceBuildingManager.GetInstance().GetUplevelRsOverTime();
        if (resourceBuildingUPTime > 3)
        {
            PushInformData push = new PushInformData();
            push.Key = "ziyuanshengji";
            push.Time = resourceBuildingUPTime;
            push.Desc = TableDataManager.GetInstance().rawTextTable.GetString(210049, "helpremarks");
            dataList.Add(push);
        }

        if (dataList.Count > 0)
        {
            // Sorts by the Time member; the string is built from each item's Assemble, and the
            // trailing ';' is cut off before it is sent.
            dataList = Util.AutoSort<PushInformData>(dataList, new MemberInfoStringBool("Time", false));

            string msg = string.Empty;
            for (int i = 0; i < dataList.Count; i++)
            {
                msg += string.Format("{0};", dataList[i].Assemble);
            }

            if (!string.IsNullOrEmpty(msg))
            {
                msg = msg.Substring(0, msg.Length - 1);

                GLogger.Log("OnPushDataHandler msg{0}", msg);

                if (SDKFactory.GetInterface != null)
                {
                    SDKFactory.GetInterface.SetAlarm(msg);
                }
            }
        }
    }

    /// <summary>
    /// Always closes network connections; when autoLogin is false it also logs out of the SDK and
    /// Facebook and clears the platform type, so the next login is not automatic.
    /// </summary>
    public void QuitSDKHandler(bool autoLogin = true)
    {
        NetController.GetInstance().CloseAll();
        if (!autoLogin)
        {
            if (SDKFactory.GetInterface != null)
            {
                SDKFactory.GetInterface.Logout(string.Empty);
            }
            PlayerManager.GetInstance().CurPlatfromType = null;
            FaceBookSDK.Logout();
        }

    }
    /// <summary>
    /// Only one box exists: a new call re-initialises the shared canvas, replacing any text and
    /// callback already shown.
    /// </summary>
    void ShowMessageBox(string context, Callback<bool> callback, string okString = null, string cancelString = null)
    {
        MessageBoxCanvas.GetComponent<MessageBoxCanvasController>().Init(context, callback, okString, cancelString);
        MessageBoxCanvas.SetActive(true);
    }

    /// <summary>
    /// Full restart: resets time scale, locks the screen, destroys persistent singleton objects,
    /// closes connections, unloads bundles by broadcast before Messenger.Cleanup removes listeners,
    /// clears timers, frees memory and reloads scene 0, where Start begins the version check again.
    /// </summary>
    public void ZhuXiaoHandler(bool autoLogin = true)
    {
        Time.timeScale = 1;

        if (LockCanvasManager.GetInstance() != null)
        {
            LockCanvasManager.GetInstance().LockScreen(false);
        }

        var monoSingletonObj = GameObject.Find("MonoSingleton");
        if (monoSingletonObj != null) GameObject.Destroy(monoSingletonObj);

        var gameConfigObj = GameObject.Find("SceneConfig");
        if (gameConfigObj != null) GameObject.Destroy(gameConfigObj);

        DranoNexRestApi.ReXSellPopupAPI();
        QuitSDKHandler(autoLogin);
        NetController.GetInstance().CloseAll();
        SingletonManager.DestroySingletons();
        SingletonManager.sSingletons.Clear();

        // Must come before Messenger.Cleanup, otherwise OnUnloadAsset is no longer registered and
        // the bundles stay loaded.
        Messenger.Broadcast("UNLOAD_ASSETBUNDLE");
        Messenger.Broadcast("CLEAER_SINGLETION");
        Messenger.Cleanup();
        TimerManager.Clear();

        Resources.UnloadUnusedAssets();

        // The saved SDK-login flag is removed only for a manual logout, so an automatic restart
        // keeps it.
        if (!autoLogin && PlayerPrefs.HasKey(UILogin.IS_SDK_LOGIN))
        {
            PlayerPrefs.DeleteKey(UILogin.IS_SDK_LOGIN);
        }

        System.GC.Collect();

        Application.LoadLevelAsync(0);
    }
    #endregion

    #region Event Handler

    bool mNeedLoadObb = false;

    /// <summary>
    /// Android only. A TextAsset named ObbTest/ObbTest in Resources means the content is already
    /// inside the app, so no expansion file is needed.
    /// </summary>
    private void LoadObb()
    {
        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            return;
        }

        TextAsset abTest = Resources.Load<TextAsset>("ObbTest/ObbTest");
        if (abTest != null)
        {
            DontNeedObb();
            abTest = null;
            return;
        }

        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        // When storage is available, the splash stays up and a fetch starts only if neither the
        // main nor the patch OBB is present; either one is enough to hide it.
        if (string.IsNullOrEmpty(expPath))
        {
            GLogger.LogErrInfo(string.Empty, "External storage is not available!");
        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            string patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

            // Logs each path relative to the expansion directory, or "NOT AVAILABLE" when it is
            // missing.
            GLogger.LogInformation(1, string.Empty, "Main = ..." + (mainPath != null ? mainPath.Substring(expPath.Length) : " NOT AVAILABLE"));
            GLogger.LogInformation(1, string.Empty, "Patch = ..." + (patchPath != null ? patchPath.Substring(expPath.Length) : " NOT AVAILABLE"));

            if (mainPath == null && patchPath == null)
            {
                ShowSplash(true);
                GooglePlayDownloader.FetchOBB();
            }
            else
            {
                DontNeedObb();
            }
        }
    }

    /// <summary>
    /// Hides the splash, which also clears mNeedLoadObb, so later resumes skip the OBB check.
    /// </summary>
    void DontNeedObb()
    {
        ShowSplash(false);
    }

    void OnDisconnectNetwork(bool ok)
    {
        if (ok)
        {
            CheckNetwork();
        }
        else
        {
            CheckNetwork();
        }
    }

    /// <summary>
    /// Opens Wi-Fi settings when OK is pressed and an SDK interface exists; the OBB fetch starts in
    /// either case.
    /// </summary>
    void OnSettingWifi(bool ok)
    {
        if (ok && SDKFactory.GetInterface != null)
        {
            SDKFactory.GetInterface.OpenWifiSetting();
        }
        GooglePlayDownloader.FetchOBB();
    }

    /// <summary>
    /// The splash and background are never shown together; the flag is set together with the splash
    /// so OnApplicationPause knows a download is pending.
    /// </summary>
    void ShowSplash(bool show)
    {
        mNeedLoadObb = show;
        GLogger.Log("show times : " + show);
        imgSplash.enabled = show;
        imgBg.enabled = !show;
    }

    void SetLoadObbBg(string data)
    {
        // The 960x640 size is only an initial value, since LoadImage resizes the texture to the
        // decoded image; the sprite pivot is the image centre.
        Texture2D bgTex = new Texture2D(960, 640);
        bgTex.LoadImage(Encoding.Default.GetBytes(data));
        imgBg.overrideSprite = Sprite.Create(bgTex, new Rect(0f, 0f, bgTex.width, bgTex.height), new Vector2(0.5f, 0.5f));
    }
    #endregion 

}

/// <summary>
/// 推送信息的数据
/// </summary>
public class PushInformData
{
    public string Key;
    public ulong Time;
    public string Desc;
    public string Loop = "NO";

    /// <summary>
    /// Joins the fields with '_', e.g. Key "zhandoucd", Time 1000, Desc "x", Loop "NO" gives
    /// "zhandoucd_1000_x_NO"; a '_' or ';' inside Desc would end up in the string unchanged.
    /// </summary>
    public string Assemble
    {
        get { return string.Format("{0}_{1}_{2}_{3}", Key, Time, Desc, Loop); }
    }
}
