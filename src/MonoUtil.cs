/*
 * Holds app-wide helpers on a singleton. When the singleton wakes, it computes a scale factor
 * against a 960x640 design size and fixes the device id and client version strings. It also runs
 * delegates after a delay through coroutines. Every 0.1 s of real time, Update inspects the
 * pending guide agent list and broadcasts a notification when exactly one agent is waiting.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class MonoUtil : MonoSingleton<MonoUtil>
{
    private float mExpandFactor = 0;		// 拉伸比例，根据设计尺寸为960*640；
    private string mDeviceID = string.Empty;
    private string mClientVersion = string.Empty;

    public List<GuideAgentHelper> PendingGuideAgents = new List<GuideAgentHelper>();
    private float timer;
    public MonoUtil()
    {
    }

    public float GetExpandFactor()
    {
        return this.mExpandFactor;
    }

    private void CalculateExpandFactor()
    {
        float designX = 960;
        float designY = 640;
        float currentFactorX = designX / Screen.width;
        float currentFactorY = designY / Screen.height;
        // Keeps the smaller of the two ratios, e.g. 1920x1080 gives 0.5 and about 0.593, so 0.5.
        mExpandFactor = currentFactorX > currentFactorY ? currentFactorY : currentFactorX;   
    }

    private IEnumerator IEDelayedExcuteFunction(DelayedFunction function, float t, params object[] parameters)
    {
        yield return new WaitForSeconds(t);

        // All extra arguments reach the delegate as one array.
        function(parameters);
    }

    /// <summary>
    /// 延时调用函数
    /// </summary>
    /// <param name="t">time</param>
    /// <param name="parameters">params array</param>
    public void DelayedExcuteFunction(DelayedFunction function, float t, params object[] parameters)
    {
        // The coroutine runs on this component, so it stops if this component is destroyed or its
        // GameObject is deactivated.
        StartCoroutine(IEDelayedExcuteFunction(function, t, parameters));
    }

    public void TextDigitalGradientWithUpLimit()
    {

    }

    public void TextDigitalGradientWithoutUpLimit(float curNumber, float targetNumber, Text useText)
    {
        float dif = targetNumber - curNumber;
        // Change relative to the current value, e.g. 100 to 150 gives 0.5. When curNumber is 0,
        // float division gives infinity or NaN, and both fall through to 1 below.
        float rate = dif / curNumber;
        float grandientm = 0.0f;
        // Magnitudes under 0.1 become 0.1, magnitudes from 0.1 up to 1 keep the signed rate, and
        // anything larger becomes 1.
        if (Mathf.Abs(rate) < 0.1)
        {
            grandientm = 0.1f;
        }
        else if (Mathf.Abs(rate) >= 0.1 && Mathf.Abs(rate) < 1)
        {
            grandientm = rate;
        }
        else
        {
            grandientm = 1;
        }
        StartCoroutine(TextDigitalGradientWithoutUpLimit(curNumber, targetNumber, useText, grandientm));
    }
    private IEnumerator TextDigitalGradientWithoutUpLimit(float curNumber, float targetNumber, Text useText, float grandientm)
    {
        while(true)
        {
            yield return new WaitForSeconds(0.02f);
        }
    }
    public override void OnUninitSingleton()
    {
    }

    protected override void OnSingletonAwake()
    {
        CalculateExpandFactor();
        // Always uses the ANDROID+ prefix followed by the id, whatever the platform.
        mDeviceID = "ANDROID+{0}";
        mDeviceID = string.Format(mDeviceID, Util.GetDeviceId());
        mClientVersion = Application.version;
    }

    public string GetDeviceID()
    {
        return mDeviceID;
    }

    public string GetClientVersion()
    {
        return mClientVersion;
    }

    void Update() 
    {
        // Limits guide checks to about ten per real second. SetTimerToNow delays the next check by
        // a full 0.1 s.
        if(Time.realtimeSinceStartup > timer + 0.1f)
        {
            timer = Time.realtimeSinceStartup;
            CheckGuideInfos();
        }
    }
    public void SetTimerToNow()
    {
        timer = Time.realtimeSinceStartup;
    }

    private void CheckGuideInfos()
    {
        // Only a single pending agent causes a broadcast: type 0 sends value as the z of a Vector3
        // and type 1 sends it as an int. With two or more agents nothing is sent. The list is not
        // emptied here, so the same broadcast repeats on every check until the agent is removed
        // elsewhere.
        if (PendingGuideAgents.Count == 0)
            return;
        else
        {
            if(PendingGuideAgents.Count == 1)
            {
                if (PendingGuideAgents[0].type == 0)
                    Messenger.Broadcast<GuideStepInfo,Vector3>("NOTIFY_GUIDE_AGENT", PendingGuideAgents[0].info, new Vector3(0, 0, PendingGuideAgents[0].value));
                else if (PendingGuideAgents[0].type == 1)
                    Messenger.Broadcast<GuideStepInfo, int>("NOTIFY_GUIDE_AGENT_CONTAINER", PendingGuideAgents[0].info, PendingGuideAgents[0].value);
            }
           
        }
      
    }
}
