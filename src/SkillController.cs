/*
 * Init stores the data and hits at once. Update then ends the effect when its time is up, and
 * otherwise hits again once interval has passed since the last hit. Setting mData to null marks
 * the object as finished.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

/// <summary>
/// 技能效果体：the prefab of a normal skill. From Init it hits the targets of the skill's side and
/// type within its radius every interval ms for duration ms (once when either is 0): damage from
/// the skill's DamageData and its impacts.
/// </summary>
public class SkillController : MonoBehaviour
{
    private SkillNormalData mData;
    private float mStartTime;
    private float mLastHitTime;

    public void Init(SkillNormalData data)
    {
        mData = data;
        mStartTime = Time.time;
        mLastHitTime = Time.time;
        Hit();
    }

    void Update()
    {
        if (mData == null)
        {
            return;
        }
        // Expiry is checked before the next hit. With interval 500 and duration 1200, hits land at
        // about 0, 0.5 and 1.0 s, and the object is destroyed near 1.2 s, before a fourth hit.
        if (mData.duration <= 0 || mData.interval <= 0 || Time.time - mStartTime >= mData.duration / 1000f)
        {
            mData = null;
            Destroy(gameObject);
            return;
        }
        if (Time.time - mLastHitTime >= mData.interval / 1000f)
        {
            // Set to the current time rather than last plus interval, so a late frame pushes every
            // later hit back.
            mLastHitTime = Time.time;
            Hit();
        }
    }

    private void Hit()
    {
        SkillTarget target = FightManager.GetInstance().GetAttackTarget(GetTargetSide(), mData.targetType, transform.position, mData.radius);
        List<GameObject> targets = new List<GameObject>(target.targets);
        for (int i = 0; i < targets.Count; i++)
        {
            if (targets[i] == null)
            {
                continue;
            }
            ImpactControllerManager impacts = targets[i].GetComponent<ImpactControllerManager>();
            for (int j = 0; impacts != null && j < mData.impacts.Length; j++)
            {
                // Impact ids of 0 or less are skipped. A target without an ImpactControllerManager
                // gets no impacts but can still take damage.
                if (mData.impacts[j] <= 0)
                {
                    continue;
                }
                ImpactData impact = new ImpactData();
                impact.InitById(mData.impacts[j], mData.mQuality);
                impacts.AddImpact(impact, mData.IsInitiativeSkill);
            }
            Attackable attackable = targets[i].GetComponent<Attackable>();
            if (attackable != null && mData.damage.baseDamage > 0)
            {
                attackable.Attack(mData.damage, null);
            }
        }
    }

    private ArmySide GetTargetSide()
    {
        ArmySide source = mData.SkillSourceArmySide;
        // Any source side other than Attack counts Attack as its enemy. Both is returned for
        // targetSide values other than Mine and Enemy.
        ArmySide enemy = source == ArmySide.Attack ? ArmySide.Defend : ArmySide.Attack;
        switch (mData.targetSide)
        {
            case SkillTargetSide.Mine:
                return source;
            case SkillTargetSide.Enemy:
                return enemy;
            default:
                return ArmySide.Both;
        }
    }
}
