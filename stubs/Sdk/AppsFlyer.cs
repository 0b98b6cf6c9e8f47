// Stand-in for the AppsFlyer attribution SDK: accepts its setup and events and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static void init(string devKey)
    {
    }

    public static void setIsDebug(bool shouldEnable)
    {
    }

    public static void setAppID(string appleAppId)
    {
    }

    public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
    {
    }

    public static void createValidateInAppListener(string aObject, string callbackMethod, string callbackFailedMethod)
    {
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
    }
}

/// <summary>The object the SDK's native side would send its answers to; with no native side, none come.</summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
}
