/// <summary>
/// 进入地图战斗模式
/// </summary>
public enum EnterMapModle
{
    /// <summary>
    /// Every value is implicit from NONE = 0, and DETECT_FROM_RANK is 10.
    /// </summary>
    NONE,
    /// <summary>
    /// 搜索后进入打PVE
    /// </summary>
    ATTACK_PVE,
    /// <summary>
    /// 打PVP
    /// </summary>
    ATTACK_PVP,
    /// <summary>
    /// 反击 打PVP
    /// </summary>
    FIGHT_BACK_PVP,
    /// <summary>
    /// 侦查PVE
    /// </summary>
    DETECT_PVE,
    /// <summary>
    /// 侦查PVP
    /// </summary>
    DETECT_PVP,
    /// <summary>
    /// 防守
    /// </summary>
    DEFENSE,
    /// <summary>
    /// 战斗录像回放
    /// </summary>
    FIGHT_VIDEO_REPLAY,
    /// <summary>
    /// PVE战斗录像回放
    /// </summary>
    FIGHT_PVE_VIDEO_REPLAY,
    /// <summary>
    /// 新手引导
    /// </summary>
    User_GuideAttack,
    /// <summary>
    /// 通过排行榜查看玩家进入侦查
    /// </summary>
    DETECT_FROM_RANK,
    /// <summary>
    /// The activity modes continue at 11 and end with ACTIVITY_ATTACK_PVP at 19. A member inserted
    /// earlier renumbers them.
    /// </summary>
    ACTIVITY_EXPEDITION_DETECT,
    ACTIVITY_EXPEDITION_ATTACK,
    ACTIVITY_KING_DEFENSE,
    INTRUSION_KING_DEFENSE,
    ACTIVITY_EXPLORE_HAR_DETECT,
    ACTIVITY_EXPLORE_HAR,
    ACTIVITY_ATTACK_PVE,
    ACTIVITY_DETECT_PVE,
    ACTIVITY_ATTACK_PVP,
}
