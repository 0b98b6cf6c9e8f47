/*
 * Each frame it first prunes expired or destroyed effect records, then, only while the battle
 * runs, tests every untriggered pitfall for a living attacking pawn inside its TriggerRange.
 * Trigger marks the pitfall used, builds one impact from the Quality-indexed impact id, applies it
 * through FightManager to every living attacker in EffectRange and records an end time per target.
 * IsUnderPitfallEffect reads those records so other code can ask whether a pawn is still affected.
 * Pitfalls join through AddPitfallBuilding, which ignores null and duplicates.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

/// <summary>
/// 战斗陷阱管理：a hidden pitfall fires the first time an attacking pawn comes within its
/// TriggerRange; its impact (of its quality) then hits every attacking pawn within EffectRange,
/// and the effect stays recorded on each for the impact's duration.
/// </summary>
public class FightPitfallManager : MonoSceneSingleton<FightPitfallManager>
{
    private struct PitfallEffect
    {
        public int EffectType;
        public GameObject Target;
        public float EndTime;
    }

    private List<PitfallBuilding> mPitfalls = new List<PitfallBuilding>();
    private List<PitfallEffect> mEffects = new List<PitfallEffect>();

    public void AddPitfallBuilding(PitfallBuilding pitfall)
    {
        if (pitfall != null && !mPitfalls.Contains(pitfall))
        {
            mPitfalls.Add(pitfall);
        }
    }

    /// <summary>
    /// True while a pitfall effect of that type (an impact type, see SkillEffect) is on target.
    /// </summary>
    public bool IsUnderPitfallEffect(int effectType, GameObject target)
    {
        for (int i = 0; i < mEffects.Count; i++)
        {
            if (mEffects[i].EffectType == effectType && mEffects[i].Target == target && Time.time < mEffects[i].EndTime)
            {
                return true;
            }
        }
        return false;
    }

    public void ClearPitfallBuildingByKingDefense()
    {
        mPitfalls.Clear();
        mEffects.Clear();
    }

    void Update()
    {
        // Pruning runs even before the battle starts or after it ends, so stale records never
        // outlive their end time.
        mEffects.RemoveAll(e => e.Target == null || Time.time >= e.EndTime);
        if (!MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted() || FightManager.GetInstance().IsGameOver())
        {
            return;
        }
        for (int i = 0; i < mPitfalls.Count; i++)
        {
            PitfallBuilding pitfall = mPitfalls[i];
            if (pitfall.IsTriggered)
            {
                continue;
            }
            if (GetAttackersInRange(pitfall.CenterPos, pitfall.TriggerRange).Count > 0)
            {
                Trigger(pitfall);
            }
        }
    }

    private void Trigger(PitfallBuilding pitfall)
    {
        // Marked before the impact check, so a pitfall with no impacts is spent on its first
        // trigger and never checked again.
        pitfall.IsTriggered = true;
        if (pitfall.Impacts == null || pitfall.Impacts.Length == 0)
        {
            return;
        }
        ImpactData impact = new ImpactData();
        // Quality is clamped into the impact list: quality 5 with 3 impact ids uses the third, a
        // negative quality the first.
        impact.InitById(pitfall.Impacts[Mathf.Clamp(pitfall.Quality, 0, pitfall.Impacts.Length - 1)], pitfall.LevelNum);
        List<GameObject> targets = GetAttackersInRange(pitfall.CenterPos, pitfall.EffectRange);
        for (int i = 0; i < targets.Count; i++)
        {
            FightManager.GetInstance().ImpactApply(targets[i], impact);
            PitfallEffect effect;
            effect.EffectType = (int)impact.type;
            effect.Target = targets[i];
            // Duration is in milliseconds: 3000 keeps the record for 3 seconds. One impact object
            // serves all targets of this trigger.
            effect.EndTime = Time.time + impact.GetDuration() / 1000f;
            mEffects.Add(effect);
        }
    }

    private static List<GameObject> GetAttackersInRange(Vector3 center, float range)
    {
        List<GameObject> result = new List<GameObject>();
        foreach (Army army in FightManager.GetInstance().GetAttackArmys().Values)
        {
            if (army == null)
            {
                continue;
            }
            List<GameObject> pawns = army.GetPawns();
            for (int i = 0; i < pawns.Count; i++)
            {
                // Only pawns of attacking armies with hp above zero count, measured on the ground
                // plane.
                Vector3 offset = pawns[i].transform.position - center;
                offset.y = 0;
                Attackable attackable = pawns[i].GetComponent<Attackable>();
                if (offset.magnitude <= range && attackable != null && attackable.GetHp() > 0)
                {
                    result.Add(pawns[i]);
                }
            }
        }
        return result;
    }
}
