/*
 * Opens the squad canvas with a show type and callback. In the main scene it first sets the main
 * camera's culling mask to 0 so it draws no layer, and hides the passed main UI.
 */
using Common.Base;
using Debug = Common.Base.GLogger;
using UnityEngine;
public class SquadUIBridge : MonoSceneSingleton<SquadUIBridge>
{
    public UISquadCanvas SquadCanvas;

    void Start()
    {

    }

    public void ShowSquad(SquadShowType type, Callback callback = null, GameObject mainUI = null)
    {
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
        {
            Camera.main.cullingMask = 0;
            if (mainUI != null)
            {
                mainUI.SetActive(false);
            }

        }
        SquadCanvas.OpenPanel(null);
        SquadCanvas.SetShowType(type, callback);
    }

    void Update()
    {

    }
}
