/// <summary>
/// 定义血量改变的来源，IMPACT这里会做限制造成的血量改变，UNIMPACT不会做限制
/// </summary>
public enum SetHpSource
{
    /// <summary>
    /// NONE is 0 and so the default source.
    /// </summary>
    NONE,
    IMPACT,
    UNIMPACT
}
