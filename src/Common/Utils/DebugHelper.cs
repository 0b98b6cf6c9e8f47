namespace Common.Utils
{
    /// <summary>
    /// Debug output of the game's own. CommanderSkillManager names this type as its Debug (over
    /// UnityEngine.Debug) and calls nothing of it.
    /// </summary>
    public static class DebugHelper
    {
    }
}
