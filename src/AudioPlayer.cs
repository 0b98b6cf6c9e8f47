using Common.Base;
using UnityEngine;

/// <summary>
/// Plays the background music and the sound effects. There is no sound device here: it keeps the
/// settings and the music that plays and how long it has played; a sound effect plays nothing.
/// </summary>
public class AudioPlayer : MonoSingleton<AudioPlayer>
{
    public bool EnableAudio = true;
    public bool EnableMusic = true;
    public float AudioVolume = 1f;
    public float MusicVolume = 1f;

    private string mMusicName;
    /// <summary>Time.time at which the current music would have started from its beginning.</summary>
    private float mMusicStartTime;

    /// <summary>Starts a background music; it goes on from where it stopped when this scene was left.</summary>
    public void PlayMusic(string name)
    {
        if (mMusicName == name)
        {
            return;
        }
        mMusicName = name;
        float progress = 0f;
        if (MonoSceneSingleton<SceneConfig>.GetInstance() != null)
        {
            progress = Singleton<AudioManager>.GetInstance().GetAudioTimeProgress(MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType());
        }
        mMusicStartTime = Time.time - progress;
    }

    /// <summary>Seconds that the current background music has played.</summary>
    public float GetBackAudioCurrentTime()
    {
        if (mMusicName == null)
        {
            return 0f;
        }
        return Time.time - mMusicStartTime;
    }

    public void PlayAudio(string name)
    {
    }

    public void PlayAudio(AudioClip clip)
    {
    }

    /// <summary>Plays a guide voice; "-1" means the step has none.</summary>
    public void PlayGuideAudio(string name)
    {
    }
}
