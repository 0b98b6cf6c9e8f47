/*
 * Plays a full-screen movie on Android and iOS only, letting input cancel it. If a curtain object
 * is set, it is shown and then hidden half a second later through a name-based Invoke.
 */
using Common.Base;
using UnityEngine;

public class MoviePlayer : MonoSceneSingleton<MoviePlayer>
{
    public GameObject Curtain;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play(string moviePath)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //第一次播放时 屏幕显示黑色 播放返回后 镜头推向基地 屏幕内闪了一下之前的状态 然后显示黑色 推的镜头比较远所以不明显
            if (Curtain != null)
            {
                Curtain.SetActive(true);
                // The string must match the CloseCurtain method name for Invoke to find it.
                Invoke("CloseCurtain", 0.5f);
            }
            Handheld.PlayFullScreenMovie(moviePath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
        }

        
    }

    void CloseCurtain()
    {
        Curtain.SetActive(false);
    }
}
