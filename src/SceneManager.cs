/*
 * Guards scene switches. LoadScene drops calls while a change is pending, saves the current
 * scene's music position, plays a sound, broadcasts NOTIFY_LOAD_SCENE and opens the "loading"
 * scene. The target name is kept in loadingSceneName. The pending flag is cleared through
 * SetSceneIsChanging by SceneConfig in the next scene that is not the loading scene.
 */
using UnityEngine;
using Common.Base;

public class SceneManager : Common.Base.Singleton<SceneManager>
{
    /// <summary>
    /// 要跳转的场景
    /// </summary>
    public string loadingSceneName;
    private bool bSceneIsChanging;

    public void LoadScene(string name)
    {
        if (bSceneIsChanging)
        {
            return;
        }
        bSceneIsChanging = true;

        //切换场景保存背景音乐播放进度
        Common.Base.Singleton<AudioManager>.GetInstance().SetAudioTimeProgress(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType(), MonoSingleton<AudioPlayer>.GetInstance().GetBackAudioCurrentTime());

        this.loadingSceneName = name;
        AudioPlayer audioPalyer = MonoSingleton<AudioPlayer>.GetInstance();
        audioPalyer.PlayAudio("snd_sence_choose");
        Messenger.Broadcast("NOTIFY_LOAD_SCENE");
        Application.LoadLevel("loading");
    }

    public override void OnUninitSingleton()
    {
    }

    public string GetLoadedSceneName()
    {
        // Reports the active Unity scene, not loadingSceneName.
        return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    public void SetSceneIsChanging(bool isChanging)
    {
		bSceneIsChanging = isChanging;
    }
}
