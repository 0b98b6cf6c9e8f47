/// <summary>
/// 状态（buff）类型：the statelogic column of the impact table, the same numbers as ImpactType
/// (SMSX is ImpactType.HpMax ... TZGJ is ImpactType.PauseAttack). Its label is Lang UI string
/// 15400 + value.
/// </summary>
public enum BuffType
{
    /// <summary>生命上限</summary>
    SMSX = (int)ImpactType.HpMax,
    /// <summary>当前生命</summary>
    DQSM,
    /// <summary>护甲</summary>
    HJ,
    /// <summary>攻击</summary>
    GJ,
    /// <summary>移动速度</summary>
    YDSD,
    /// <summary>攻击间隔</summary>
    GJJG,
    /// <summary>攻击距离</summary>
    GJJL,
    /// <summary>防御减免（物理减伤）</summary>
    FYJM,
    /// <summary>魔抗</summary>
    MK,
    /// <summary>生命上限百分比</summary>
    SMSXBFB,
    /// <summary>攻击百分比</summary>
    GJBFB,
    /// <summary>防御百分比</summary>
    FYBFB,
    /// <summary>当前生命百分比</summary>
    DQSMBFB,
    /// <summary>减速（移动速度百分比）</summary>
    JS,
    /// <summary>攻击间隔百分比</summary>
    JGJSD,
    /// <summary>按最大生命百分比</summary>
    JSMBFB,
    DJSJ,
    DSSJ,
    /// <summary>眩晕时间</summary>
    YYSJ,
    /// <summary>冰冻</summary>
    BD,
    /// <summary>停止动作</summary>
    TZDZ,
    /// <summary>停止移动</summary>
    TZYD,
    /// <summary>停止攻击</summary>
    TZGJ,
}
