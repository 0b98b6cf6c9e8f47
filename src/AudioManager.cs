using System.Collections.Generic;
using Common.Base;

/// <summary>
/// Remembers, for each scene, how far its background music had played when the scene was left,
/// so that the music goes on from there when the scene comes back.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    private Dictionary<SceneType, float> mAudioTimeProgress = new Dictionary<SceneType, float>();

    public void SetAudioTimeProgress(SceneType type, float time)
    {
        mAudioTimeProgress[type] = time;
    }

    public float GetAudioTimeProgress(SceneType type)
    {
        float time;
        return mAudioTimeProgress.TryGetValue(type, out time) ? time : 0f;
    }
}
