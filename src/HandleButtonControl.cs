/*
 * Wires a building action bar in which each assigned button forwards its click to a matching
 * BuildingTipUIController method. The level-up button is grayed while no worker is idle. The bar
 * also binds the account to Facebook or Google: a click asks for confirmation, the chosen SDK logs
 * in, and a successful SDK_LOGIN_RESULT sends a bind request. The bind reply then stores the new
 * guid and uid and grays the button of the platform just bound. mPlatformCode, "100" for Facebook
 * and "101" for Google, carries the chosen platform from the confirmation to the reply.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NetProto;

public class HandleButtonControl : MonoBehaviour 
{
    public Button LevelUPButton;
    public Button InfoButton;
    public Button CancelButton;
    public Button SpeedUpButton;
    public Button EnterButton;
    public Button RemoveButton;
    public Button RetrieveButton;

    public Text DiamondText;
    /// <summary>
    /// The level-up image material saved the first time the button is grayed, so that it can be
    /// restored later. It stays null until then.
    /// </summary>
    private Material mOriginMaterial = null;

    public Button mKingDefBarracksBtn;
    public Common.Tools.AtlasImage ObstacleRemoveImg;
    public GameObject goFacebook;
    public GameObject goGoogle;
    /// <summary>
    /// Written just before an SDK login starts. The reply handler reads it to decide which platform
    /// to mark as bound, or which SDK to log out of.
    /// </summary>
    private string mPlatformCode;

	// Use this for initialization
	void Start () 
    {
        // Every button is optional, and an unassigned one gets no handler.
        if (LevelUPButton != null)
            EventTriggerManager.SetClickHandler(LevelUPButton.gameObject, OnLevelUp);

        if (InfoButton != null)
            EventTriggerManager.SetClickHandler(InfoButton.gameObject, OnInfo);

        if (CancelButton != null)
            EventTriggerManager.SetClickHandler(CancelButton.gameObject, OnCancel);

        if (SpeedUpButton != null)
            EventTriggerManager.SetClickHandler(SpeedUpButton.gameObject, OnSpeedUp);

        if (EnterButton != null)
            EventTriggerManager.SetClickHandler(EnterButton.gameObject, OnEnterBuilding);

        if (RemoveButton != null)
            EventTriggerManager.SetClickHandler(RemoveButton.gameObject, OnRemove);

        if (RetrieveButton != null)
            EventTriggerManager.SetClickHandler(RetrieveButton.gameObject, OnRetrieve);

        if (mKingDefBarracksBtn != null)
            EventTriggerManager.SetClickHandler(mKingDefBarracksBtn.gameObject, OnKingDefBarracks);
        // Sets the look and click handlers of the bind buttons from the bind flags already stored
        // in PlayerManager.
        BindBtnHandler();
    }

    private void OnBindThirdPartyUid(object sender, System.EventArgs pk)
    {
        // The handler unlocks the screen and unregisters itself before reading the result, so both
        // happen on success and on failure.
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(20007, OnBindThirdPartyUid);
        msg_g2c_bind_uid msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_bind_uid>();
        if (msg.result == 0)
        {
            PlayerManager.GetInstance().guid = msg.guid;
            PlayerManager.GetInstance().Uid = msg.uid;
            ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
            // On success the stored login switches from GUTST_UUID_KEY to IS_SDK_LOGIN, which
            // holds the platform code just bound.
            PlayerPrefs.DeleteKey(UILogin.GUTST_UUID_KEY);
            if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN)) PlayerPrefs.DeleteKey(UILogin.MEMORY_IS_SDK_LOGIN);
            PlayerPrefs.SetString(UILogin.IS_SDK_LOGIN, mPlatformCode);
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Common.Base.Lang.GetUIString(211107), MessageAlertType.CENTRE);
            
            if (mPlatformCode == "101")
            {
                PlayerManager.GetInstance().BindGoogle = true;
                PlayerManager.GetInstance().CurPlatfromType = "101";
            }
            else if (mPlatformCode == "100")
            {
                PlayerManager.GetInstance().BindFacebok = true;
                PlayerManager.GetInstance().CurPlatfromType = "100";
                // Only the Facebook path notifies the REST API and broadcasts the bind reward
                // event.
                DranoNexRestApi.FacebookConnect();
                Messenger.Broadcast("BIND_FACEBOOK_AND_REWARD");
            }
            // Run again so that the newly bound platform's button turns gray and stops responding
            // to clicks.
            BindBtnHandler();
        }
        else
        {
            // If the server rejects the bind, the SDK session just opened is logged out and the
            // bind flags stay unchanged.
            if (mPlatformCode == "101")
                SDKFactory.GetInterface.Logout(string.Empty);
            else if (mPlatformCode == "100")
                FaceBookSDK.Logout();
        }
    }

    /// <summary>
    /// For each platform object present: if it is bound, every child Image gets the gray material
    /// and the click handler is removed. Otherwise the materials reset to null and the bind click
    /// is attached. Calling it again after a bind flag changes switches the button over.
    /// </summary>
    private void BindBtnHandler()
    {
        if (goFacebook != null)
        {
            if (PlayerManager.GetInstance().BindFacebok)
            {
                Image[] images = goFacebook.transform.GetComponentsInChildren<Image>();
                Material mat = Util.LoadResource<Material>("Materials/ImageGray");
                for (int i = 0; i < images.Length; i++)
                {
                    images[i].material = mat;
                }
                EventTriggerManager.SetClickHandler(goFacebook, null);
            }
            else
            {
                Image[] images = goFacebook.transform.GetComponentsInChildren<Image>();
                for (int i = 0; i < images.Length; i++)
                {
                    images[i].material = null;
                }
                EventTriggerManager.SetClickHandler(goFacebook, OnBindFacebook);
            }
        }
        if (goGoogle != null)
        {
            if (PlayerManager.GetInstance().BindGoogle)
            {
                Image[] images = goGoogle.transform.GetComponentsInChildren<Image>();
                Material mat = Util.LoadResource<Material>("Materials/ImageGray");
                for (int i = 0; i < images.Length; i++)
                {
                    images[i].material = mat;
                }
                EventTriggerManager.SetClickHandler(goGoogle, null);
            }
            else
            {
                Image[] images = goGoogle.transform.GetComponentsInChildren<Image>();
                for (int i = 0; i < images.Length; i++)
                {
                    images[i].material = null;
                }
                EventTriggerManager.SetClickHandler(goGoogle, OnBindGoogle);
            }
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
    }

    /// <summary>
    /// The prompt uses the formatted 211110 text unless the current platform is not Facebook and a
    /// MEMORY_IS_SDK_LOGIN key exists, in which case it uses 211105.
    /// </summary>
    void OnBindGoogle(GameObject obj, PointerEventData data)
    {
        string loginString = string.Empty;
        if (PlayerManager.GetInstance().CurPlatfromType == "100")
        {
            loginString = string.Format(Common.Base.Lang.GetUIString(211110), "Google");
        }
        else if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
        {
            loginString = Common.Base.Lang.GetUIString(211105);
        }
        else
        {
            loginString = string.Format(Common.Base.Lang.GetUIString(211110), "Google");
        }
        // Only the box's answer reaches OnBindGoogleLoginSdk, which does nothing unless the answer
        // is true.
        MessageBoxManager.GetInstance().ShowMessageBox(loginString, OnBindGoogleLoginSdk, "OK", "NO", true);
    }

    /// <summary>
    /// Mirrors OnBindGoogle with the platform roles swapped, and its answer goes to OnBindLoginSdk.
    /// </summary>
    void OnBindFacebook(GameObject obj, PointerEventData data)
    {
        string loginString = string.Empty;
        if (PlayerManager.GetInstance().CurPlatfromType == "101")
        {
            loginString = string.Format(Common.Base.Lang.GetUIString(211110), "Facebook");
        }
        else if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
        {
            loginString = Common.Base.Lang.GetUIString(211104);
        }
        else
        {
            loginString = string.Format(Common.Base.Lang.GetUIString(211110), "Facebook");
        }
        MessageBoxManager.GetInstance().ShowMessageBox(loginString, OnBindLoginSdk, "OK", "NO", true);
    }

    void OnBindGoogleLoginSdk(bool ok)
    {
        if (ok == true)
        {
            mPlatformCode = "101";
            // Removing before adding keeps a single subscription, even after repeated attempts.
            Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
            Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
            SDKFactory.GetInterface.Login(string.Empty);
        }
    }

    void OnBindLoginSdk(bool ok)
    {
        if (ok == true)
        {
            mPlatformCode = "100";
            Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
            Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
            FaceBookSDK.InitAndLogin();
        }
    }

    /// <summary>
    /// The listener is removed after a successful login or when the control is destroyed; after a
    /// failed one it stays attached for the next try, which replaces it.
    /// </summary>
    private void OnSDKLoginResult(bool result)
    {
        if (result)
        {
            // The screen stays locked until OnBindThirdPartyUid runs. Its handler is registered
            // before the send, so the reply finds a listener.
            LockCanvasManager.GetInstance().LockScreen(true);
            NetMsgQueue.AddHandler(20007, OnBindThirdPartyUid);
            msg_c2g_bind_uid msg = new msg_c2g_bind_uid();
            msg.guid = PlayerManager.GetInstance().guid;
            msg.uid = PlayerManager.GetInstance().Uid;
            NetController.Send(10007, msg, true);
            Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
        }
    }

    /// <summary>
    /// These click handlers only forward to the scene's BuildingTipUIController singleton.
    /// </summary>
    void OnLevelUp(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectLevelUP();
    }

    void OnInfo(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectInfoDetail();
    }

    void OnCancel(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectLevelUPCancel();
    }

    void OnSpeedUp(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectSpeedUP();
    }

    void OnEnterBuilding(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectEnter();
    }

    void OnRemove(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectRemove();
    }

    void OnRetrieve(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().PitfallOrTotemRetrieve();
    }

    void OnKingDefBarracks(GameObject obj, PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OpenBarracksByKingDef();
    }

    public void UpdateLevelUpButtonState()
    {
        if (LevelUPButton == null)
        {
            return;
        }

        if (PlayerData.GetInstance().HaveIdleWorker())
        {
            LevelUPButton.interactable = true;
            // Restores the cached material. Before any graying that value is null, which Unity
            // treats as the default UI material.
            LevelUPButton.GetComponent<Image>().material = mOriginMaterial;
        }
        else
        {
            // Cached only once, so later grayings do not overwrite it with the gray material.
            if(mOriginMaterial == null)
            {
                mOriginMaterial = LevelUPButton.GetComponent<Image>().material;
            }
            Material grayMat = Util.LoadResource<Material>("Materials/ImageGray");
            // If the gray material fails to load, the button is left as it was, including staying
            // interactable.
            if (grayMat != null)
            {
                LevelUPButton.interactable = false;
                LevelUPButton.GetComponent<Image>().material = grayMat;
            }
        }
    }

    /// <summary>
    /// Writes the number as text, and does nothing when DiamondText is unassigned.
    /// </summary>
    public void UpdateDiamont(int number)
    {
        if (DiamondText != null)
        {
            DiamondText.text = number.ToString();
        }
    }
}
