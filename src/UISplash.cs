/*
 * Plays a frame-by-frame splash loaded from Resources, then hides it and starts the version check
 * once Duration seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;


public class UISplash : MonoBehaviour
{
    public Image SplashImage;
    public int StartFrame = 0;
    public int EndFrame = 60;
    public int FrameRate = 30;
    public float Duration = 3.0f;
    float mFrameTime = 0;
    int mCurrentFrame = 0;
    bool mStarted = false;
    float mLastTime = 0;

    void Start()
    {
        mStarted = true;
    }

    void Update()
    {
        if (mStarted)
        {
            mFrameTime += Time.deltaTime;
            mLastTime += Time.deltaTime;
            // A frame advances, starting from frame 1, each time accumulated time exceeds
            // 1/FrameRate (about 0.033 s at 30). Past EndFrame the last sprite stays while time
            // keeps counting.
            if (mFrameTime > 1.0f / FrameRate)
            {
                mCurrentFrame++;

                if (mCurrentFrame <= EndFrame)
                {
                    SplashImage.sprite = Resources.Load<Sprite>("Textures/Splash/" + GetFrameName(mCurrentFrame));   
                }
                mFrameTime = 0;
            }
            if (mLastTime >= Duration)
            {
                mStarted = false;
                SplashImage.gameObject.SetActive(false);

                MonoSingleton<VersionManager>.GetInstance().StartCheckVersion();
            }
        }
    }

    string GetFrameName(int index)
    {
        // Numbers below 10 get a leading zero, so 7 becomes Finger07 and 12 becomes Finger12.
        if (index < 10)
        {
            return string.Format("Finger0{0}", index);
        }
        else
        {
            return string.Format("Finger{0}", index);
        }

    }
}
