/// <summary>
/// NONE is 0. My-side groups are 4–6, ATTACK_TARGET is 7 and enemy-side groups are 8–10.
/// </summary>
public enum TalentSelectType
{
    //无
    NONE,
    //英雄自己
    HERO,
    //所属于这个英雄的士兵
    SOLDIER_BELONE_THIS_HERO,
    //所属于这个英雄的全部单位
    ARMY,
    //全部我方阵营英雄
    ALL_HERO_MY_SIDE,
    //全部我方阵营士兵
    ALL_SOLDIER_MY_SIDE,
    //全部我方阵营单位
    ALL_ARMY_MY_SIDE,
    // 目标
    ATTACK_TARGET,
    //全部敌方英雄
    ALL_HERO_ENEMY_SIDE,
    //全部敌方阵营士兵
    ALL_SOLDIER_ENEMY_SIDE,
    //全部敌方阵营单位
    ALL_ARMY_ENEMY_SIDE,
}
