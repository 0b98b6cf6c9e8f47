// The scenes of the start: the first scene (init), the login scene and the loading scene between scenes.
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;

namespace Player
{
    public static class StartScenes
    {
        /// <summary>The first scene: the kept MonoSingleton object (VersionManager, InitController, the map's data, the
        /// pushes' handlers, the heartbeat and the guide's canvas), the splash and the message box.</summary>
        public static void Init()
        {
            Camera camera = MainCamera();
            EventSystem();
            Config(SceneType.INIT);

            // One kept object: a script that asked for a singleton as the last scene went (after a logout) made it already.
            GameObject mono = GameObject.Find("MonoSingleton") ?? new GameObject("MonoSingleton");
            VersionManager version = Add<VersionManager>(mono);
            Add<InitController>(mono);
            Add<MapDataManager>(mono);
            Add<ProtocolReceiveManager>(mono);
            Add<HeartBeatManager>(mono);
            // The guide's canvas, kept with it: the arrow (hidden until the guide points) and the guide's words.
            GameObject guideCanvas = Child(mono, "GuideCanvas");
            MakeCanvas(guideCanvas, camera);
            GuideCanvasController guide = Add<GuideCanvasController>(guideCanvas);
            Add<GuideArrowImg>(guide.ArrowImage.gameObject);
            guide.ArrowImage.gameObject.SetActive(false);
            // Its board of a single line: the character, the board and the words, hidden with the arrow.
            Nest(guide.ImagedMessagePanel, guide.CharacterImage.gameObject, guide.WordPanel.gameObject, guide.WordBack.gameObject, guide.WordText.gameObject);
            guide.ImagedMessagePanel.SetActive(false);
            // Its settings of the guided defence: the spell that falls on the city.
            guide.SkillIDForDefenseFight = 101;
            // And of the guided attack on the raiders' camp (Maps/2): where its armies land, in the landing area, the
            // spell on their barracks, and the commander who comes at the end.
            guide.PlaceArmyPos = new Vector3[]
            {
                new Vector3(100, 0, -500), new Vector3(300, 0, -500), new Vector3(200, 0, -500), new Vector3(100, 0, -700),
                new Vector3(300, 0, -700), new Vector3(200, 0, -700), new Vector3(100, 0, -600), new Vector3(300, 0, -600),
            };
            guide.SkillPosForFight = new Vector3(150, 0, -150);
            // Its camera stays where a fight's camera starts.
            guide.CameraStartPosForEnterScene = guide.CameraEndPosForEnterScene = guide.CameraMoveEndPosAfterFirstPlaceArmy
                = guide.CameraMoveEndPosAfterSecondPlaceArmy = guide.CameraMoveEndPosAfterBarracProgressFlash
                = guide.CameraMoveEndPosAfterThirdPlaceArmy = guide.CameraMoveEndPosAfterBarrackDestroy
                = guide.CameraMoveEndPosBeforeMyDragonAppear = new Vector3(0f, 2100f, -2100f);
            guide.MyDragonAppearPos = new Vector3(200, 0, -400);
            guide.DragonAppearEffect = "DragonAppear";
            // The message box canvas the version check shows, kept with the MonoSingleton object; hidden until shown.
            Add<MessageBoxCanvasController>(version.MessageBoxCanvas);
            MakeCanvas(version.MessageBoxCanvas, camera);
            version.MessageBoxCanvas.SetActive(false);

            GameObject canvas = Canvas("SplashCanvas", camera);
            Add<UISplash>(canvas);
            Nest(canvas, version.imgBg, version.imgSplash, version.VersionText, version.TipText, version.ProcessText, version.ProcessSlider);
        }

        /// <summary>The login scene: UILogin on its canvas, its panels nested as the screen shows them.</summary>
        public static void Login()
        {
            Camera camera = MainCamera();
            EventSystem();
            Config(SceneType.Login);

            GameObject canvas = Canvas("LoginCanvas", camera);
            UILogin login = Add<UILogin>(canvas);
            // Platform choice: Facebook, Google, guest; the saved-platform row; the tip line.
            Nest(login.goChoosePlatform, login.btnFaceBook, login.btnGoogle, login.btnGuest);
            Nest(login.goStarLogin, login.btnChange);
            Nest(login.goSDKPanle, login.goChoosePlatform, login.goStarLogin, login.txtTips, login.sdkTitelTrans);
            Nest(login.goSDKPanle, login.horizontalLayoutGroup);
            login.btnGoogle.SetActive(false);
            // Developer login and server choice.
            Nest(login.LogInPanel, login.LoginBtn, login.DevCode);
            Nest(login.ServerSelectArea, login.InternalTog, login.OuterTog);
            Nest(login.UserGuideToggle, login.IsUserGuideExcuteToggle);
            login.IsUserGuideExcuteToggle.isOn = true;
            Nest(login.EnterPanel, login.mChangeBtn, login.mServerIdText, login.mServerNameText, login.mServerStateText, login.PlayGameBtn);
            Nest(login.EnterPanel, login.ServerSelectArea, login.UserGuideToggle);
            // Name of a new player.
            Nest(login.mCreatPanel, login.mNewName, login.mRefreshBtn, login.mCreatBtn);
            Nest(login.goRemindPanel, login.btnNewStart, login.btnBindFB);
            foreach (GameObject hidden in new GameObject[] { login.LogInPanel, login.EnterPanel, login.mCreatPanel, login.goRemindPanel, login.mNoticePanel.gameObject, login.goStarLogin })
                hidden.SetActive(false);
            // A server row of the notice panel's list: a tappable object with a Text child.
            NoticePanel notice = login.mNoticePanel;
            Label(notice.ServerItemTemplate, "Name");
            Nest(notice.goServerList, notice.ServerListContainer.gameObject, notice.ServerItemTemplate);
            notice.ServerItemTemplate.SetActive(false);
            MakeCanvas(notice.gameObject, camera);
            Alerts(camera);
        }

        /// <summary>The loading scene: UILoading, which loads the scene SceneManager names.</summary>
        public static void Loading()
        {
            Camera camera = MainCamera();
            EventSystem();
            Config(SceneType.LODING);
            GameObject canvas = Canvas("LoadingCanvas", camera);
            Add<UILoading>(canvas);
        }
    }
}
