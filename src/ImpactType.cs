/// <summary>
/// Starts at 1, so 0 names no impact. Values count up implicitly to PauseAttack at 23, then SHIELD
/// jumps to 50. That leaves 24–49 free for members added without moving SHIELD.
/// </summary>
public enum ImpactType
{
    /// <summary>
    /// 最大生命
    /// </summary>
    HpMax = 1,

    /// <summary>
    /// 当前生命
    /// </summary>
    HpCurrent,

    /// <summary>
    /// 护甲值
    /// </summary>
    Guard,

    /// <summary>
    /// 攻击值
    /// </summary>
    Damage,

    /// <summary>
    /// 移动速度
    /// </summary>
    MoveSpeed,

    /// <summary>
    /// 攻击间隔
    /// </summary>
    AttackInterval,

    /// <summary>
    /// 攻击距离
    /// </summary>
    AttackDistance,

    /// <summary>
    /// 物理减伤
    /// </summary>
    PhysicalDamageDec,

    /// <summary>
    /// 魔法减伤
    /// </summary>
    MagicalDamageDec,

    /// <summary>
    /// 最大生命百分比
    /// </summary>
    HpMaxPercent,

    /// <summary>
    /// 攻击力百分比
    /// </summary>
    DamagePercent,

    /// <summary>
    /// 防御力百分比
    /// </summary>
    GuardPercent,

    /// <summary>
    /// 当前生命百分比
    /// </summary>
    HpCurrentPercent,

    /// <summary>
    /// 移动速度百分比
    /// </summary>
    MoveSpeedPercent,

    /// <summary>
    /// 攻击间隔百分比
    /// </summary>
    AttackIntervalPercent,
    /// <summary>
    /// CurHpOfMaxHpPercent is 16. A member inserted above it shifts it and every value through
    /// PauseAttack.
    /// </summary>
    CurHpOfMaxHpPercent,

    /// <summary>
    /// 添加特效，在场种添加效果
    /// </summary>
    AddEffect,

    /// <summary>
    /// 修改动画
    /// </summary>
    ChangeAnimation,

    /// <summary>
    /// 根据ValueOrOperation参数决定，大于0清除类型,非0增加类型
    /// </summary>
    ClearOrEffect,

    /// <summary>
    /// 修改材质
    /// </summary>
    ChangeMaterial,

    /// <summary>
    /// 暂停动画
    /// </summary>
    PauseAnimation,

    /// <summary>
    /// 暂停移动
    /// </summary>
    PauseMove,

    /// <summary>
    /// 暂停攻击
    /// </summary>
    PauseAttack,

    /// <summary>
    /// 移动速度增加（可替换类：MOVESPEED_ADD..NOT_TAUNT 只保留一个）
    /// </summary>
    MOVESPEED_ADD,

    /// <summary>
    /// 不受嘲讽（可替换类的最后一个）
    /// </summary>
    NOT_TAUNT,

    /// <summary>
    /// 护盾类型
    /// </summary>
    SHIELD = 50,

    /// <summary>
    /// 魔法伤害减免百分比
    /// </summary>
    MagicalDamageDecPercent = 51,
}
