/*
 * Shows an averaged frame rate in a text element. It counts frames and rewrites the text once more
 * than UpdateInterval real-time seconds have passed since the last refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

/// <summary>
/// 左上角FPS显示
/// </summary>
public class FPSCanvas : MonoSingleton<FPSCanvas>
{
    public Text FPSText;

    //上一次更新帧率的时间;
    private float mLastUpdateTime = 0.0f;

    //帧数;
    private float mFrameCount = 0;

    //更新帧率的时间间隔;
    public float UpdateInterval = 0.5f;

    void Start()
    {
    }

    void Update()
    {
        //FPS仅仅是一个时间段内的统计结果，而非一个动态的值；
        mFrameCount++;

        // 如果时间差大于更新间隔UpdateInterval，则更新FPS ；
        if (mLastUpdateTime + UpdateInterval < Time.realtimeSinceStartup)
        {
            // Frames divided by elapsed real seconds, e.g. 30 frames over 0.5 s shows 60, printed
            // unrounded.
            FPSText.text = ((float)mFrameCount / (Time.realtimeSinceStartup - mLastUpdateTime)).ToString();

            //清空统计基础数据，用于下一次数据统计；
            mLastUpdateTime = Time.realtimeSinceStartup;
            mFrameCount = 0;
        }
    }
}
