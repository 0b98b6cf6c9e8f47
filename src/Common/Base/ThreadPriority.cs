namespace Common.Base
{
    /// <summary>
    /// Priority of a background job. VersionManager names this type (over UnityEngine's and
    /// System.Threading's) and uses no value of it.
    /// </summary>
    public enum ThreadPriority
    {
    }
}
