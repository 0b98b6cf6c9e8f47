using LitJson;

/// <summary>
/// 语言类型
/// </summary>
public enum ELanguage
{
    /// <summary>
    /// NONE is 0 and so the default. CHINESE is 1 and ENGLISH 2.
    /// </summary>
    NONE,
    CHINESE,
    ENGLISH,
}
