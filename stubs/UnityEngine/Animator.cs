// Stand-in for the Unity engine: Animator and ParticleSystem. Nothing moves on screen; they keep
// the state the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> mParameters = new Dictionary<string, object>();
        string mState = "";

        public float speed = 1f;

        public void Play(string stateName) { mState = stateName; }
        public void Play(string stateName, int layer) { mState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { mState = stateName; }

        public void SetBool(string name, bool value) { mParameters[name] = value; }
    }

    public class ParticleSystem : Component
    {
        bool mPlaying;

        public bool isPlaying { get { return mPlaying; } }

        public void Play() { mPlaying = true; }
    }
}
