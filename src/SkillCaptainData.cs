/*
 * Adds captain skill fields (animation name, skill type, move speed during the skill, effect
 * duration) to SkillNormalData, with InitById looking up the captain skill table.
 */
using Common.Base;
using UnityEngine;

/// <summary>
/// 统领技能
/// </summary>
public class SkillCaptainData : SkillNormalData
{
    public string SkillAnimation = string.Empty;
    public CaptainSkillType SkillType;
    public float MoveSpeedWhenSkill = 0f;
    public int SkillEffectDuration;
    public void InitById(int selectedId, int dataId)
    {
        var table = TableDataManager.GetInstance().captainSkills;
        if (table != null)
        {

        }
    }
}
