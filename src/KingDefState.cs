/// <summary>
/// 夜王防守状态：未开始/开始/结束
/// </summary>
public enum KingDefState
{
    /// <summary>
    /// Setup is 0 and so the default state.
    /// </summary>
    Setup = 0,
    Start,
    Over
}
