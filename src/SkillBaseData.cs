/// <summary>
/// 装备表中的字段定义
/// </summary>
public interface SkillBaseData
{
    bool Enable
    {
        get;
        set;
    }

    /// <summary>
    /// 冷却时间
    /// </summary>
    int CD
    {
        get;
        set;
    }

    /// <summary>
    /// id
    /// </summary>
    int Id
    {
        get;
        set;
    }

    string Icon
    {
        get;
        set;
    }

    string Name
    {
        get;
        set;
    }

    /// <summary>
    /// Unlike Enable, CD, Id, Icon and Name above, this property and the next two have only
    /// getters, so callers cannot set them through this interface.
    /// </summary>
    int SkillLevel
    {
        get;
    }

    string SkillDescribe
    {
        get;
    }

    int SkillQuality
    {
        get;
    }
}
