// Stand-in for the Unity engine: AudioClip, a sound asset (blank: the sounds are missing).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }
}
