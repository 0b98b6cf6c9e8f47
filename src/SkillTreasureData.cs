using UnityEngine;

/// <summary>
/// 宝物数据
/// </summary>
public interface SkillTreasureData:SkillBaseData
{
    /// <summary>
    /// 升级所需基础源力值
    /// </summary>
    int SkillNeedPowerBase { get; set; }

    /// <summary>
    ///升级所需额外源力值
    /// </summary>
    int SkillNeedPowerAdd { get; set; }

    /// <summary>
    /// Get-only, so callers cannot reassign the kind.
    /// </summary>
    SkillKind Kind {
        get;
    }
}
