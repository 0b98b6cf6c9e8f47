using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test an empty scene of the engine stand-in and runs frames, as the Player does.
/// </summary>
public abstract class EngineScene
{
    protected EngineScene()
    {
        EngineHost.RegisterScene("test", () => { });
        EngineHost.LoadScene("test");
    }

    protected static T Create<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        return (T)EngineHost.AddSceneComponent(go, typeof(T));
    }

    protected static void RunSeconds(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end)
            EngineHost.Frame();
    }
}
