/// <summary>
/// Where a talent-triggered skill is placed: nowhere, at the hero, or at the attack target.
/// </summary>
public enum TalentTriggerSkillPosType
{
    NONE,
    HERO_POSITION,
    ATTACK_TARGET_POSITION
}
