// Stand-in for the Unity engine: enumerations the scripts use (Unity's member values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        N = 110,
        S = 115,
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8,
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2,
    }

    public enum FullScreenMovieScalingMode
    {
        AspectFill = 2,
    }
}
