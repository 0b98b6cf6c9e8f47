using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a time down on the Text of its object, shown as Util.GetNeedTimeStr shows a time, and
/// calls the given callback when it reaches zero.
/// </summary>
[RequireComponent(typeof(Text))]
public class CountDown : MonoBehaviour
{
    private Text mText;
    /// <summary>Milliseconds left.</summary>
    private float mLeftTime;
    private bool mRunning;
    private Callback mOnEnd;

    /// <summary>Starts counting from time milliseconds.</summary>
    public void StartCountDown(uint time, Callback onEnd)
    {
        mText = GetComponent<Text>();
        mLeftTime = time;
        mOnEnd = onEnd;
        mRunning = true;
        Show();
    }

    void Update()
    {
        if (!mRunning)
        {
            return;
        }
        mLeftTime -= Time.deltaTime * 1000f;
        if (mLeftTime <= 0)
        {
            mLeftTime = 0;
            mRunning = false;
            Show();
            Callback onEnd = mOnEnd;
            mOnEnd = null;
            if (onEnd != null)
            {
                onEnd();
            }
            return;
        }
        Show();
    }

    private void Show()
    {
        mText.text = Util.GetNeedTimeStr((ulong)mLeftTime);
    }
}
