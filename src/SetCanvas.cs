/*
 * Drives a settings panel with two tabs. The player-data tab shows photo, name, level, short guid
 * and VIP level from PlayerManager. The basic tab uses scrollbars as music, sound and push toggles
 * and as volume sliders bound to AudioPlayer. Linking a Facebook or Google account runs in steps:
 * a confirmation box, the SDK login, a bind request sent once the login reports success, and the
 * server reply, which updates PlayerManager and saved preferences and refreshes the link buttons.
 * mPlatformCode carries the chosen platform from confirmation to reply, and Start registers the
 * click, value-change, message and network handlers that OnDestroy removes.
 */
using System;
using Common.Base;
using Common.Tools;
using Facebook.Unity;
using NetProto;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetCanvas : UIPanel
{
	public UnityEngine.UI.Button CloseUIBtn;

	public UnityEngine.UI.Button BtPlayerData;

	public UnityEngine.UI.Button BtBasic;

	public UnityEngine.GameObject PlayerDataPanel;

	public AtlasImage ImagePlayerPhoto;

	public UnityEngine.UI.Button ButtonChangePhoto;

	public UnityEngine.UI.Button ButtonFacebook;

	/// <summary>
	/// False once Facebook is linked; the Facebook click handler stays registered, so
	/// OnButtonFacebookClick checks this flag and does nothing while it is false. BindBtnHandler
	/// sets it.
	/// </summary>
	private bool FaceBookBtnTogghle;

	public LabelText TextFacebook;

	public UnityEngine.UI.Button ButtonGoogle;

	public LabelText TextGoogle;

	public UnityEngine.UI.Text TextName;

	public UnityEngine.UI.Button ButtonNameChange;

	public UnityEngine.UI.Text TextGuid;

	public UnityEngine.UI.Text TextLevel;

	public UnityEngine.UI.Text TextVipLevel;

	public UnityEngine.UI.Button ButtonVipRight;

	public UnityEngine.GameObject BasicPanel;

	public UnityEngine.UI.Scrollbar ScrollbarMusicToggle;

	public UnityEngine.UI.Image ScrollbarMusicToggleHandle;

	public UnityEngine.UI.Scrollbar ScrollbarMusicVolume;

	public UnityEngine.UI.Button ButtonMusicPlus;

	public UnityEngine.UI.Button ButtonMusicReduce;

	public UnityEngine.UI.Scrollbar ScrollbarAudioToggle;

	public UnityEngine.UI.Image ScrollbarAudioToggleHandle;

	public UnityEngine.UI.Scrollbar ScrollbarAudioVolume;

	public UnityEngine.UI.Button ButtonAudioplus;

	public UnityEngine.UI.Button ButtonAudioReduce;

	public UnityEngine.UI.Scrollbar ScrollbarPushToggle;

	public UnityEngine.UI.Image ScrollbarPushToggleHandle;

	public UnityEngine.UI.Button BtGiftBagFor;

	public UnityEngine.UI.Button BtHelp;

	public UnityEngine.UI.Button BtLogOut;

	public UnityEngine.GameObject BtAnnouncement;

	public GiftBagForPanel MGiftBagForPanel;

	public ChangNamePanel MChangNamePanel;

	public SetHelpView MSetHelpView;

	public ChangePhotoPanel MChangePhotoPanel;

	/// <summary>
	/// Platform chosen in the confirmation callbacks, "100" on the Facebook path and "101" on the
	/// Google path; OnBindThirdPartyUid reads it to pick which link flag to set or which SDK to log
	/// out of.
	/// </summary>
	private string mPlatformCode;

	private void Start()
	{
		// Sets the link buttons from the current PlayerManager flags; the Google button gets its
		// click handler only through BindBtnHandler, not in the list below.
		BindBtnHandler();
		EventTriggerManager.SetClickHandler(CloseUIBtn.gameObject, ClosePanel);
		EventTriggerManager.SetClickHandler(BtPlayerData.gameObject, OnBtPlayerDataClick);
		EventTriggerManager.SetClickHandler(BtBasic.gameObject, OnBtBasicClick);
		EventTriggerManager.SetClickHandler(ButtonFacebook.gameObject, OnButtonFacebookClick);
		EventTriggerManager.SetClickHandler(ButtonChangePhoto.gameObject, OnButtonChangePhotoClick);
		EventTriggerManager.SetClickHandler(ButtonNameChange.gameObject, OnButtonNameChangeClick);
		EventTriggerManager.SetClickHandler(ButtonVipRight.gameObject, OnButtonVipRightClick);
		EventTriggerManager.SetClickHandler(ButtonMusicPlus.gameObject, OnButtonMusicPlusClick);
		EventTriggerManager.SetClickHandler(ButtonMusicReduce.gameObject, OnButtonMusicReduceClick);
		EventTriggerManager.SetClickHandler(ButtonAudioplus.gameObject, OnButtonAudioplusClick);
		EventTriggerManager.SetClickHandler(ButtonAudioReduce.gameObject, OnButtonAudioReduceClick);
		EventTriggerManager.SetClickHandler(BtGiftBagFor.gameObject, OnBtGiftBagForClick);
		EventTriggerManager.SetClickHandler(BtHelp.gameObject, OnBtHelpClick);
		EventTriggerManager.SetClickHandler(BtLogOut.gameObject, OnBtLogOutClick);
		EventTriggerManager.SetClickHandler(ScrollbarMusicToggle.gameObject, OnScrollbarMusicToggleClick);
		EventTriggerManager.SetClickHandler(ScrollbarMusicToggleHandle.gameObject, OnScrollbarMusicToggleHandleClick);
		EventTriggerManager.SetClickHandler(ScrollbarAudioToggle.gameObject, OnScrollbarAudioToggleClick);
		EventTriggerManager.SetClickHandler(ScrollbarAudioToggleHandle.gameObject, OnScrollbarAudioToggleHandleClick);
		EventTriggerManager.SetClickHandler(ScrollbarPushToggle.gameObject, OnScrollbarPushToggleClick);
		EventTriggerManager.SetClickHandler(ScrollbarPushToggleHandle.gameObject, OnScrollbarPushToggleHandleClick);
		// Re-reads the player-data texts whenever a name or photo change is broadcast.
		Messenger.AddListener("CHANGE_NAME_OR_PHOTO", InitPlayerData);
		// The toggle click handlers only move the scrollbar value; these listeners pass the value
		// on to AudioPlayer.
		ScrollbarMusicToggle.onValueChanged.AddListener(MusicToggleScrollBarValueChange);
		ScrollbarMusicVolume.onValueChanged.AddListener(MusicVolumeScrollBarValueChange);
		ScrollbarAudioToggle.onValueChanged.AddListener(AudioToggleScrollBarValueChange);
		ScrollbarAudioVolume.onValueChanged.AddListener(AudioVolumeScrollBarValueChange);
		ScrollbarPushToggle.onValueChanged.AddListener(PushToggleScrollBarValueChange);
		// Server replies under 20007 go to OnBindThirdPartyUid, which parses them as
		// msg_g2c_bind_uid.
		NetMsgQueue.AddHandler(20007, OnBindThirdPartyUid);
	}

	/// <summary>
	/// Clicking a toggle scrollbar snaps it to the opposite end: below 0.5 becomes 1, anything else
	/// becomes 0. For example 0.3 goes to 1, which fires MusicToggleScrollBarValueChange and
	/// enables music.
	/// </summary>
	private void OnScrollbarMusicToggleClick(GameObject go, PointerEventData eventData)
	{
		if (ScrollbarMusicToggle.value < 0.5)
		{
			ScrollbarMusicToggle.value = 1f;
		}
		else
		{
			ScrollbarMusicToggle.value = 0f;
		}
	}

	private void OnScrollbarMusicToggleHandleClick(GameObject go, PointerEventData eventData)
	{
	}

	/// <summary>
	/// Same snap-to-opposite-end toggle as the music scrollbar, for sound effects.
	/// </summary>
	private void OnScrollbarAudioToggleClick(GameObject go, PointerEventData eventData)
	{
		if (ScrollbarAudioToggle.value < 0.5)
		{
			ScrollbarAudioToggle.value = 1f;
		}
		else
		{
			ScrollbarAudioToggle.value = 0f;
		}
	}

	private void OnScrollbarAudioToggleHandleClick(GameObject go, PointerEventData eventData)
	{
	}

	/// <summary>
	/// Same toggle for push; its value-change listener takes no action.
	/// </summary>
	private void OnScrollbarPushToggleClick(GameObject go, PointerEventData eventData)
	{
		if (ScrollbarPushToggle.value < 0.5)
		{
			ScrollbarPushToggle.value = 1f;
		}
		else
		{
			ScrollbarPushToggle.value = 0f;
		}
	}

	private void OnScrollbarPushToggleHandleClick(GameObject go, PointerEventData eventData)
	{
	}

	private void OnDestroy()
	{
		EventTriggerManager.SetClickHandler(CloseUIBtn.gameObject, null);
		EventTriggerManager.SetClickHandler(BtPlayerData.gameObject, null);
		EventTriggerManager.SetClickHandler(BtBasic.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonChangePhoto.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonFacebook.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonNameChange.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonVipRight.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonMusicPlus.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonMusicReduce.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonAudioplus.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonAudioReduce.gameObject, null);
		EventTriggerManager.SetClickHandler(BtGiftBagFor.gameObject, null);
		EventTriggerManager.SetClickHandler(BtHelp.gameObject, null);
		EventTriggerManager.SetClickHandler(BtLogOut.gameObject, null);
		EventTriggerManager.SetClickHandler(ScrollbarMusicToggle.gameObject, null);
		EventTriggerManager.SetClickHandler(ScrollbarMusicToggleHandle.gameObject, null);
		EventTriggerManager.SetClickHandler(ScrollbarAudioToggle.gameObject, null);
		EventTriggerManager.SetClickHandler(ScrollbarAudioToggleHandle.gameObject, null);
		EventTriggerManager.SetClickHandler(ScrollbarPushToggle.gameObject, null);
		EventTriggerManager.SetClickHandler(ScrollbarPushToggleHandle.gameObject, null);
		Messenger.RemoveListener("CHANGE_NAME_OR_PHOTO", InitPlayerData);
		ScrollbarMusicToggle.onValueChanged.RemoveListener(MusicToggleScrollBarValueChange);
		ScrollbarMusicVolume.onValueChanged.RemoveListener(MusicVolumeScrollBarValueChange);
		ScrollbarAudioToggle.onValueChanged.RemoveListener(AudioToggleScrollBarValueChange);
		ScrollbarAudioVolume.onValueChanged.RemoveListener(AudioVolumeScrollBarValueChange);
		ScrollbarPushToggle.onValueChanged.RemoveListener(PushToggleScrollBarValueChange);
		NetMsgQueue.RemoveHandler(20007, OnBindThirdPartyUid);
		// This listener is added only when a link is confirmed and is removed after a successful
		// login, so it may still be registered here.
		Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
	}

	/// <summary>
	/// Handles the server's bind reply; the screen locked in OnSDKLoginResult is unlocked first,
	/// whatever the result.
	/// </summary>
	private void OnBindThirdPartyUid(object sender, EventArgs pk)
	{
		Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
		msg_g2c_bind_uid protoData = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_bind_uid>();
		if (protoData.result == enErrorCode.enErrorCode_SUCCEED)
		{
			// On success the server's guid and uid replace the player's, the guest id key is
			// deleted and IS_SDK_LOGIN is set to the new platform code.
			Singleton<PlayerManager>.GetInstance().guid = protoData.guid;
			Singleton<PlayerManager>.GetInstance().Uid = protoData.uid;
			Singleton<ServerTimer>.GetInstance().UpdateTime(protoData.server_timestamps);
			PlayerPrefs.DeleteKey(UILogin.GUTST_UUID_KEY);
			if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
			{
				PlayerPrefs.DeleteKey(UILogin.MEMORY_IS_SDK_LOGIN);
			}
			PlayerPrefs.SetString(UILogin.IS_SDK_LOGIN, mPlatformCode);
			MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211107), MessageAlertType.CENTRE);
			// mPlatformCode picks the flag: "101" marks Google as linked, "100" marks Facebook and
			// also broadcasts BIND_FACEBOOK_AND_REWARD.
			if (mPlatformCode == "101")
			{
				Singleton<PlayerManager>.GetInstance().BindGoogle = true;
				Singleton<PlayerManager>.GetInstance().CurPlatfromType = "101";
			}
			else if (mPlatformCode == "100")
			{
				Singleton<PlayerManager>.GetInstance().BindFacebok = true;
				Singleton<PlayerManager>.GetInstance().CurPlatfromType = "100";
				DranoNexRestApi.FacebookConnect();
				Messenger.Broadcast("BIND_FACEBOOK_AND_REWARD");
			}
			// Refreshes the buttons so the newly linked one turns gray and stops acting on clicks.
			BindBtnHandler();
		}
		else
		{
			// On failure the SDK session just opened is logged out and IS_SDK_LOGIN is reset to
			// the platform the player is already on; PlayerManager is left unchanged.
			if (mPlatformCode == "101")
			{
				SDKFactory.GetInterface.Logout(string.Empty);
			}
			else if (mPlatformCode == "100")
			{
				FaceBookSDK.Logout();
			}
			PlayerPrefs.SetString(UILogin.IS_SDK_LOGIN, Singleton<PlayerManager>.GetInstance().CurPlatfromType);
		}
	}

	/// <summary>
	/// Linked buttons get the ImageGray material and label tip 211108 or 211109, unlinked ones no
	/// material and tip 11113. Facebook clicks are gated through FaceBookBtnTogghle, Google clicks
	/// by adding or removing the handler. Called from Start and again after each successful bind.
	/// </summary>
	private void BindBtnHandler()
	{
		if (Singleton<PlayerManager>.GetInstance().BindFacebok)
		{
			TextFacebook.TipId = 211108;
			ButtonFacebook.image.material = Util.LoadResource<Material>("Materials/ImageGray");
			FaceBookBtnTogghle = false;
		}
		else
		{
			TextFacebook.TipId = 11113;
			ButtonFacebook.image.material = null;
			FaceBookBtnTogghle = true;
		}
		if (Singleton<PlayerManager>.GetInstance().BindGoogle)
		{
			TextGoogle.TipId = 211109;
			ButtonGoogle.image.material = Util.LoadResource<Material>("Materials/ImageGray");
			EventTriggerManager.SetClickHandler(ButtonGoogle.gameObject, null);
		}
		else
		{
			TextGoogle.TipId = 11113;
			ButtonGoogle.image.material = null;
			EventTriggerManager.SetClickHandler(ButtonGoogle.gameObject, OnButtonGoogleClick);
		}
	}

	/// <summary>
	/// Each opening re-reads player data and shows the player-data tab; that tab handler ignores
	/// its arguments, so null is passed for both.
	/// </summary>
	protected override void OnOpenPanel()
	{
		InitBasic();
		InitPlayerData();
		OnBtPlayerDataClick(null, null);
		Messenger.Broadcast("NOTIFY_OPEN_SET_CANVAS");
	}

	protected override void OnClosePanel()
	{
		Messenger.Broadcast("NOTIFY_CLOSE_SET_CANVAS");
	}

	private void InitBasic()
	{
	}

	private void InitPlayerData()
	{
		// The photo sprite name is looked up in PhotosDic by the player's current PhotoID.
		ImagePlayerPhoto.spriteName = Singleton<PlayerManager>.GetInstance().PhotosDic[Singleton<PlayerManager>.GetInstance().PhotoID];
		TextName.text = Singleton<PlayerManager>.GetInstance().Name;
		TextLevel.text = Singleton<PlayerManager>.GetInstance().GetPlayerLevel().ToString();
		TextGuid.text = Singleton<PlayerManager>.GetInstance().GetShortGuid();
		TextVipLevel.text = Singleton<PlayerManager>.GetInstance().vipLevel.ToString();
	}

	private void OnBtPlayerDataClick(GameObject go, PointerEventData eventData)
	{
		PlayerDataPanel.gameObject.SetActive(true);
		BasicPanel.gameObject.SetActive(false);
	}

	private void OnBtBasicClick(GameObject go, PointerEventData eventData)
	{
		PlayerDataPanel.gameObject.SetActive(false);
		BasicPanel.gameObject.SetActive(true);
	}

	private void OnButtonChangePhotoClick(GameObject go, PointerEventData eventData)
	{
		MChangePhotoPanel.OpenPanel();
	}

	/// <summary>
	/// Does nothing once Facebook is linked. The prompt is text 211110 with "Facebook" when the
	/// player is on Google ("101") or has no MEMORY_IS_SDK_LOGIN key, and text 211104 otherwise; OK
	/// leads to OnBindLoginSdk.
	/// </summary>
	private void OnButtonFacebookClick(GameObject go, PointerEventData eventData)
	{
		if (FaceBookBtnTogghle)
		{
			string text = string.Empty;
			if (Singleton<PlayerManager>.GetInstance().CurPlatfromType == "101")
			{
				text = string.Format(Lang.GetUIString(211110), "Facebook");
			}
			else if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
			{
				text = Lang.GetUIString(211104);
			}
			else
			{
				text = string.Format(Lang.GetUIString(211110), "Facebook");
			}
			Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(text, OnBindLoginSdk, "OK", "NO");
		}
	}

	/// <summary>
	/// Mirrors the Facebook prompt: text 211110 with "Google" when the player is on Facebook
	/// ("100") or has no MEMORY_IS_SDK_LOGIN key, text 211105 otherwise. Reachable only while
	/// Google is unlinked, since BindBtnHandler removes this handler after linking.
	/// </summary>
	private void OnButtonGoogleClick(GameObject go, PointerEventData eventData)
	{
		string text = string.Empty;
		if (Singleton<PlayerManager>.GetInstance().CurPlatfromType == "100")
		{
			text = string.Format(Lang.GetUIString(211110), "Google");
		}
		else if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
		{
			text = Lang.GetUIString(211105);
		}
		else
		{
			text = string.Format(Lang.GetUIString(211110), "Google");
		}
		Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(text, OnBindGoogleLoginSdk, "OK", "NO");
	}

	/// <summary>
	/// Runs when the Google prompt closes; only OK starts a login.
	/// </summary>
	private void OnBindGoogleLoginSdk(bool ok)
	{
		if (ok)
		{
			mPlatformCode = "101";
			// The listener replaces an earlier one and is removed after a successful login or when
			// the panel is destroyed.
			Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
			Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
			SDKFactory.GetInterface.Login(string.Empty);
		}
	}

	private void OnBindLoginSdk(bool ok)
	{
		if (ok)
		{
			// Same flow as the Google path with code "100", starting the Facebook SDK login
			// instead.
			mPlatformCode = "100";
			Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
			Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
			FaceBookSDK.InitAndLogin();
		}
	}

	/// <summary>
	/// Receives the SDK_LOGIN_RESULT broadcast. A failed login does nothing and leaves the listener
	/// registered. A successful one locks the screen until OnBindThirdPartyUid answers, sends the
	/// current guid and uid under 10007, and removes the listener so one login sends one request.
	/// </summary>
	private void OnSDKLoginResult(bool result)
	{
		if (result)
		{
			Singleton<LockCanvasManager>.GetInstance().LockScreen();
			msg_c2g_bind_uid msg_c2g_bind_uid = new msg_c2g_bind_uid();
			msg_c2g_bind_uid.guid = Singleton<PlayerManager>.GetInstance().guid;
			msg_c2g_bind_uid.uid = Singleton<PlayerManager>.GetInstance().Uid;
			NetController.Send<msg_c2g_bind_uid>(10007, msg_c2g_bind_uid);
			Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
			DranoNexRestApi.FacebookConnect();
		}
	}

	private void OnButtonNameChangeClick(GameObject go, PointerEventData eventData)
	{
		MChangNamePanel.OpenPanel();
	}

	private void OnButtonVipRightClick(GameObject go, PointerEventData eventData)
	{
	}

	private void MusicToggleScrollBarValueChange(float arg0)
	{
		// Only exactly 1 enables music; any other value, such as 0.7 from a drag, disables it.
		MonoSingleton<AudioPlayer>.GetInstance().EnableMusic = (arg0 == 1f);
	}

	private void MusicVolumeScrollBarValueChange(float arg0)
	{
		MonoSingleton<AudioPlayer>.GetInstance().MusicVolume = arg0;
	}

	/// <summary>
	/// Raises music volume by 0.1, capped at 1: 0.95 becomes 1.05 and is clamped to 1. The result
	/// is written to AudioPlayer directly as well as reaching the scrollbar's own listener.
	/// </summary>
	private void OnButtonMusicPlusClick(GameObject go, PointerEventData eventData)
	{
		float num = ScrollbarMusicVolume.value;
		num += 0.1f;
		if (num >= 1f)
		{
			num = 1f;
		}
		ScrollbarMusicVolume.value = num;
		MonoSingleton<AudioPlayer>.GetInstance().MusicVolume = ScrollbarMusicVolume.value;
	}

	/// <summary>
	/// Lowers music volume by 0.1, floored at 0: 0.05 becomes -0.05 and is clamped to 0.
	/// </summary>
	private void OnButtonMusicReduceClick(GameObject go, PointerEventData eventData)
	{
		float num = ScrollbarMusicVolume.value;
		num -= 0.1f;
		if (num <= 0f)
		{
			num = 0f;
		}
		ScrollbarMusicVolume.value = num;
		MonoSingleton<AudioPlayer>.GetInstance().MusicVolume = ScrollbarMusicVolume.value;
	}

	private void AudioToggleScrollBarValueChange(float arg0)
	{
		// As with music, sound effects are enabled only at exactly 1.
		MonoSingleton<AudioPlayer>.GetInstance().EnableAudio = (arg0 == 1f);
	}

	private void AudioVolumeScrollBarValueChange(float arg0)
	{
		MonoSingleton<AudioPlayer>.GetInstance().AudioVolume = arg0;
	}

	/// <summary>
	/// Same 0.1 step and clamping as the music buttons, applied to sound-effect volume.
	/// </summary>
	private void OnButtonAudioplusClick(GameObject go, PointerEventData eventData)
	{
		float num = ScrollbarAudioVolume.value;
		num += 0.1f;
		if (num >= 1f)
		{
			num = 1f;
		}
		ScrollbarAudioVolume.value = num;
		MonoSingleton<AudioPlayer>.GetInstance().AudioVolume = ScrollbarAudioVolume.value;
	}

	private void OnButtonAudioReduceClick(GameObject go, PointerEventData eventData)
	{
		float num = ScrollbarAudioVolume.value;
		num -= 0.1f;
		if (num <= 0f)
		{
			num = 0f;
		}
		ScrollbarAudioVolume.value = num;
		MonoSingleton<AudioPlayer>.GetInstance().AudioVolume = ScrollbarAudioVolume.value;
	}

	private void OnBtGiftBagForClick(GameObject go, PointerEventData eventData)
	{
		MGiftBagForPanel.OpenPanel();
	}

	private void OnBtHelpClick(GameObject go, PointerEventData eventData)
	{
		Application.OpenURL("https://help.example/a/game-help/");
	}

	/// <summary>
	/// Asks for confirmation with localized text and button labels; only OK reaches
	/// OnLogOutHandler.
	/// </summary>
	private void OnBtLogOutClick(GameObject go, PointerEventData eventData)
	{
		Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(211106), OnLogOutHandler, Lang.GetUIString(10521), Lang.GetUIString(17104));
	}

	private void OnBtAnnouncementClick(GameObject go, PointerEventData ed)
	{
	}

	/// <summary>
	/// When confirmed, the logout itself is handed to VersionManager.ZhuXiaoHandler.
	/// </summary>
	private void OnLogOutHandler(bool ok)
	{
		if (ok)
		{
			MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler();
		}
	}

	private void PushToggleScrollBarValueChange(float arg0)
	{
	}
}
