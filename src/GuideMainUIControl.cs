/*
 * Shows or hides main-screen UI objects when NOTIFY_MAIN_UI_CONTROL arrives, subscribing in Awake
 * and unsubscribing in OnDestroy. In the MapEditor scene it sends that message itself at start
 * with only BtBuild listed.
 */
using UnityEngine;

/// <summary>
/// 用来控制在引导状态下显示或者不显示相应的UI
/// </summary>
public class GuideMainUIControl : MonoBehaviour
{
    public GameObject[] ControlUIs;

    void Awake()
    {
        Messenger.AddListener<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", OnMainUIControl);
    }

    // Use this for initialization
    void Start()
    {
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            MainUiNames[] names = new MainUiNames[] { MainUiNames.BtBuild };
            Messenger.Broadcast<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", names, true);
        }
    }

    void OnMainUIControl(MainUiNames[] uis, bool ifCloseOrOpen)
    {
        // True shows only the listed entries and hides the rest; false does the opposite. Each
        // MainUiNames value indexes ControlUIs, and out-of-range or null slots are skipped.
        for (int i = 0; i < ControlUIs.Length; i++)
            if (ControlUIs[i] != null)
                ControlUIs[i].SetActive(!ifCloseOrOpen);

        for (int i = 0; i < uis.Length; i++)
			if ((int)uis [i] < ControlUIs.Length && ControlUIs [(int)uis [i]] != null)
                ControlUIs[(int)uis[i]].SetActive(ifCloseOrOpen);
		
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<MainUiNames[], bool>("NOTIFY_MAIN_UI_CONTROL", OnMainUIControl);
    }
}
