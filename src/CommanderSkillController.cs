/*
 * Applies a commander skill once at this object's position, then hides the object after the effect
 * time. StartSkill maps the skill's relative target side to an absolute army side, asks
 * FightManager for targets within the radius, gives each its level's impacts and then the damage,
 * and sets the hide time that Update watches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 圆形指挥官技能：StartSkill hits once the targets of the skill's side within its radius around
/// this object (impacts of the skill's level, then its damage) and hides after the effect time.
/// </summary>
public class CommanderSkillController : MonoBehaviour
{
    /// <summary>
    /// Negative means no hide is pending; Update hides the object once and resets this.
    /// </summary>
    private float mHideTime = -1f;

    public void StartSkill(CommanderSkillData data)
    {
        // Sides are relative to the player: if the player defends, Enemy means Attack and any
        // other non-All target means Defend; otherwise the two swap.
        ArmySide side = ArmySide.Both;
        if (data.TargetSide != SkillTargetSide.All)
        {
            bool enemy = data.TargetSide == SkillTargetSide.Enemy;
            side = FightManager.GetInstance().GetMyArmySide() == ArmySide.Defend
                ? (enemy ? ArmySide.Attack : ArmySide.Defend)
                : (enemy ? ArmySide.Defend : ArmySide.Attack);
        }
        SkillTarget target = FightManager.GetInstance().GetAttackTarget(side, data.TargetType, transform.position, data.GetRadius(), true);
        List<GameObject> targets = new List<GameObject>(target.targets);
        for (int i = 0; i < targets.Count; i++)
        {
            if (targets[i] == null)
            {
                continue;
            }
            ImpactControllerManager impacts = targets[i].GetComponent<ImpactControllerManager>();
            for (int j = 0; impacts != null && j < data.GetImpacts().Length; j++)
            {
                // Each row of GetImpacts is indexed by level: at Level 3 a row needs at least 3
                // entries and a positive third one, else it is skipped.
                if (data.GetImpacts()[j].Length >= data.Level && data.GetImpacts()[j][data.Level - 1] > 0)
                {
                    ImpactData impact = new ImpactData();
                    impact.InitById(data.GetImpacts()[j][data.Level - 1], data.Level);
                    impacts.AddImpact(impact, false);
                }
            }
            Attackable attackable = targets[i].GetComponent<Attackable>();
            if (attackable != null)
            {
                attackable.Attack(data.Damage, null);
            }
        }
        // Milliseconds to seconds: 2000 hides the object 2 seconds after the cast.
        mHideTime = Time.time + data.SkillEffectDuration / 1000f;
    }

    void Update()
    {
        if (mHideTime >= 0 && Time.time >= mHideTime)
        {
            mHideTime = -1f;
            gameObject.SetActive(false);
        }
    }
}
