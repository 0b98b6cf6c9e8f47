/*
 * Runs one pawn's combat loop every frame. While the battle runs and the pawn lives, it drops a
 * dead target and queues a search request, walks toward a live target until in reach, then faces
 * it and attacks when not paused and the interval has passed. Fire either hits at once or, for a
 * remote attack with a positive bullet speed, queues a timed hit that UpdatePendingHits lands
 * later only if the target still lives. Every attack counts toward the attack-count talents, whose
 * impacts go to the whole army. Init must run first, since a null AttackData skips the loop.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

/// <summary>
/// 攻击控制：keeps the pawn's target, walks it into range (arange plus the target's attackable
/// range) and hits it every ainterval ms with the pawn's DamageData. A remote pawn's hit lands
/// when its bullet arrives (distance / bulletSpeed).
/// </summary>
public class AttackController : MonoBehaviour
{
    private struct PendingHit
    {
        public GameObject Target;
        public float HitTime;
    }

    private AttackData mAttackData;
    private DamageData mDamageData;
    private GameObject mTarget;
    /// <summary>
    /// Starts far in the past so the first attack in reach is never held back by the interval.
    /// </summary>
    private float mLastAttackTime = -1000f;
    private int mPauseCount;
    private int mAttackCount;
    private List<TalentData> mAttackCountTalents = new List<TalentData>();
    private List<PendingHit> mPendingHits = new List<PendingHit>();
    private FightObject mFightObject;
    private Attackable mAttackable;
    private MoveController mMoveController;

    public void Init(AttackData attackData, DamageData damageData)
    {
        mAttackData = attackData;
        mDamageData = damageData;
        mFightObject = GetComponent<FightObject>();
        mAttackable = GetComponent<Attackable>();
        mMoveController = GetComponent<MoveController>();
    }

    public AttackData GetAttackData()
    {
        return mAttackData;
    }

    public DamageData GetDamageData()
    {
        return mDamageData;
    }

    public GameObject GetTarget()
    {
        return mTarget;
    }

    public void SetTarget(GameObject target)
    {
        mTarget = target;
    }

    public void SetAttackCountTalents(List<TalentData> talents)
    {
        // Copies the list, so later changes to the caller's list do not change which talents
        // count.
        mAttackCountTalents = new List<TalentData>(talents);
    }

    /// <summary>
    /// 暂停攻击 (an impact); pauses stack, each Resume undoes one.
    /// </summary>
    public void Pause()
    {
        mPauseCount++;
    }

    public void Resume()
    {
        // Clamped at zero, so an extra Resume cannot bank credit against a later Pause.
        mPauseCount = Mathf.Max(0, mPauseCount - 1);
    }

    /// <summary>
    /// 王国守卫换关：bullets still flying hit nothing.
    /// </summary>
    public void ClearBulletForCircleByKingDefense()
    {
        mPendingHits.Clear();
    }

    /// <summary>
    /// 触发天赋：its impacts go to every pawn of the army, and a summon talent calls its troop to
    /// the hero.
    /// </summary>
    public static void TriggerTalent(Army army, TalentData talent)
    {
        if (army == null || talent == null)
        {
            return;
        }
        // Every impact goes to every pawn: 8 pawns and 2 impacts make 16 ImpactApply calls.
        List<GameObject> pawns = army.GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            for (int j = 0; j < talent.ImpactDatas.Count; j++)
            {
                MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(pawns[i], talent.ImpactDatas[j]);
            }
        }
        if (!string.IsNullOrEmpty(talent.TriggerSoundName))
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(talent.TriggerSoundName));
        }
        if (talent.SummonData != null)
        {
            // The summon gets a fresh army id for the army's side and appears at the army's
            // position.
            int armyId = FightManager.GetInstance().GenerateArmyID(army.GetSide());
            Singleton<SkillManager>.GetInstance().AddSkillSummon(army.GetArmyPosition(), talent.SummonData, army.GetSide(), armyId);
        }
    }

    void Update()
    {
        if (mAttackData == null || FightManager.GetInstance().IsGameOver()
            || !MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted())
        {
            return;
        }
        // Pending hits land before the hp check, so bullets already fired still arrive after their
        // shooter dies.
        UpdatePendingHits();
        if (mAttackable == null || mAttackable.GetHp() <= 0)
        {
            return;
        }
        Army army = mFightObject == null ? null : mFightObject.GetArmy();
        // While the army has a target position lock, its pawns neither chase nor attack; a zero
        // vector means no lock.
        if (army != null && army.GetTargetPositionLock() != Vector3.zero)
        {
            return;
        }
        if (!IsTargetAlive(mTarget))
        {
            mTarget = null;
            SearchEnemyController search = GetComponent<SearchEnemyController>();
            if (search != null)
            {
                // The search is handed to FightManager, keyed by this object's instance id,
                // instead of running here.
                FightManager.GetInstance().AddPawnSearchEnemyInfo(gameObject.GetInstanceID(), search);
            }
            return;
        }
        Attackable targetAttackable = mTarget.GetComponent<Attackable>();
        Vector3 toTarget = mTarget.transform.position - transform.position;
        // Height is ignored so reach is measured on the ground plane.
        toTarget.y = 0;
        // Reach adds the target's own attackable range: arange 2 and target range 1.5 start the
        // walk beyond 3.5 units between transform positions.
        if (toTarget.magnitude > mAttackData.arange + targetAttackable.GetAttackableRange())
        {
            if (mMoveController != null)
            {
                mMoveController.MoveToTarget(mTarget);
            }
            return;
        }
        if (mMoveController != null)
        {
            mMoveController.Stop();
        }
        if (toTarget != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(toTarget);
        }
        // ainterval is in milliseconds: 1500 allows one attack per 1.5 seconds, and the timer
        // restarts at each Fire.
        if (mPauseCount > 0 || Time.time - mLastAttackTime < mAttackData.ainterval / 1000f)
        {
            return;
        }
        Fire(toTarget.magnitude);
    }

    private void Fire(float distance)
    {
        mLastAttackTime = Time.time;
        AnimationController animation = GetComponent<AnimationController>();
        if (animation != null)
        {
            animation.SetState(AnimationState.attack);
        }
        if (!string.IsNullOrEmpty(mAttackData.attackAudio))
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(mAttackData.attackAudio);
        }
        if (mAttackData.bIsRemote && mAttackData.bulletInfo.bulletSpeed > 0)
        {
            PendingHit hit;
            hit.Target = mTarget;
            // Flight time is distance over speed: 6 units at speed 12 lands 0.5 seconds later. The
            // hit keeps the target chosen now, even if mTarget changes meanwhile.
            hit.HitTime = Time.time + distance / mAttackData.bulletInfo.bulletSpeed;
            mPendingHits.Add(hit);
        }
        else
        {
            mTarget.GetComponent<Attackable>().Attack(mDamageData, gameObject);
        }
        mAttackCount++;
        for (int i = 0; i < mAttackCountTalents.Count; i++)
        {
            TalentData talent = mAttackCountTalents[i];
            // The period is read for the talent's level, clamped into the array: parameters
            // [5,4,3] at level 2 give 4, so the talent fires on attacks 4, 8, 12; a period of 0 or
            // less never fires.
            int every = talent.TriggerParameter[Mathf.Clamp(talent.TalentLevel - 1, 0, talent.TriggerParameter.Length - 1)];
            if (every > 0 && mAttackCount % every == 0)
            {
                TriggerTalent(mFightObject.GetArmy(), talent);
            }
        }
    }

    private void UpdatePendingHits()
    {
        // Walks backwards so RemoveAt does not skip the next entry.
        for (int i = mPendingHits.Count - 1; i >= 0; i--)
        {
            if (Time.time < mPendingHits[i].HitTime)
            {
                continue;
            }
            GameObject target = mPendingHits[i].Target;
            mPendingHits.RemoveAt(i);
            if (IsTargetAlive(target))
            {
                target.GetComponent<Attackable>().Attack(mDamageData, gameObject);
            }
        }
    }

    private static bool IsTargetAlive(GameObject target)
    {
        if (target == null || !target.activeInHierarchy)
        {
            return false;
        }
        Attackable attackable = target.GetComponent<Attackable>();
        return attackable != null && attackable.GetHp() > 0;
    }
}
