/*
 * Moves a pawn each frame toward the first of a list of waypoints. MoveToPosition and MoveToTarget
 * only set the destination, clear the path and register this controller with FightManager. The
 * path itself is filled later by RefreshPath, and until then Update steers straight at the
 * destination. Update stops on death, drops each waypoint it reaches, and on reaching a fixed
 * position turns idle and tells the pawn's army. Pauses stack in a counter, and speed is the
 * MoveAIData speed scaled by a summed factor unless a commander skill overrides it.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

/// <summary>
/// 移动控制：walks the pawn along the path its AStar finds (FightManager refreshes a few paths
/// per frame through RefreshPath) to a position or after a target. MoveSpeed is in scene units
/// per second, changed by speed impacts.
/// </summary>
public class MoveController : MonoBehaviour
{
    private MoveAIData mData;
    private List<Vector3> mPath = new List<Vector3>();
    private Vector3 mDestination;
    private GameObject mTargetObject;
    private bool mMoving;
    /// <summary>
    /// Number of Pause calls not yet matched by Resume. Movement runs only while it is zero.
    /// </summary>
    private int mPauseCount;
    /// <summary>
    /// Sum of all speed fractions added so far, starting at 1. After adding 0.2 and -0.3 it is 0.9
    /// of the base speed.
    /// </summary>
    private float mSpeedFactor = 1f;

    public void Init(MoveAIData data)
    {
        mData = data;
    }

    public MoveAIData GetMoveData()
    {
        return mData;
    }

    /// <summary>
    /// Adds a fraction to the speed (0.2 is 20% faster, -0.3 30% slower).
    /// </summary>
    public void AddSpeedFactor(float factor)
    {
        mSpeedFactor += factor;
    }

    public bool IsMoving()
    {
        return mMoving;
    }

    public void MoveToPosition(Vector3 pos)
    {
        // Clearing the target makes this a fixed-position move, which is the only kind that ends
        // with OnPawnArrived in Update.
        mTargetObject = null;
        mDestination = pos;
        mMoving = true;
        mPath.Clear();
        // Position moves go to FightManager's priority list, while target chases go to the
        // ordinary one.
        FightManager.GetInstance().AddPriorityPawnMoveControllerInfos(gameObject.GetInstanceID(), this);
    }

    public void MoveToTarget(GameObject target)
    {
        // A repeated call for the same target while already moving is ignored, so the current path
        // is not cleared and re-requested.
        if (mMoving && mTargetObject == target)
        {
            return;
        }
        mTargetObject = target;
        // The target's position is sampled now, and RefreshPath reads it again each time it runs.
        mDestination = target.transform.position;
        mMoving = true;
        mPath.Clear();
        FightManager.GetInstance().AddPawnMoveControllerInfo(gameObject.GetInstanceID(), this);
    }

    public void Stop()
    {
        if (mMoving)
        {
            mMoving = false;
            mPath.Clear();
            SetAnimation(AnimationState.idle);
        }
    }

    /// <summary>
    /// 重新寻路 to the destination (the target's place when following one); a straight line when
    /// no path is found.
    /// </summary>
    public void RefreshPath()
    {
        if (!mMoving)
        {
            return;
        }
        if (mTargetObject != null)
        {
            mDestination = mTargetObject.transform.position;
        }
        mPath.Clear();
        AStar aStar = GetComponent<AStar>();
        // The target's Building, if it has one, is passed to GetPath along with the two end
        // points.
        Building building = mTargetObject == null ? null : mTargetObject.GetComponent<Building>();
        // Any of three failures falls back to a single waypoint at the destination: no AStar,
        // GetPath returning false, or GetPath returning no points.
        if (aStar == null || !aStar.GetPath(transform.position, mDestination, building, ref mPath) || mPath.Count == 0)
        {
            mPath.Clear();
            mPath.Add(mDestination);
        }
    }

    /// <summary>
    /// 暂停移动 (an impact or the guide); pauses stack.
    /// </summary>
    public void Pause()
    {
        mPauseCount++;
    }

    public void Resume()
    {
        mPauseCount = Mathf.Max(0, mPauseCount - 1);
    }

    void Update()
    {
        // Nothing moves before Init has supplied data, while paused, before the battle starts, or
        // after game over.
        if (!mMoving || mPauseCount > 0 || mData == null
            || !MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted()
            || FightManager.GetInstance().IsGameOver())
        {
            return;
        }
        Attackable attackable = GetComponent<Attackable>();
        if (attackable != null && attackable.GetHp() <= 0)
        {
            // A dead pawn just stops, with no idle animation and no arrival callback.
            mMoving = false;
            return;
        }
        if (mPath.Count == 0)
        {
            // Before RefreshPath has filled the path, the pawn heads straight for the destination.
            mPath.Add(mDestination);
        }
        float step = GetSpeed() * Time.deltaTime;
        Vector3 next = mPath[0];
        // The waypoint's height is replaced with the pawn's own, so movement and facing stay
        // horizontal.
        next.y = transform.position.y;
        Vector3 toNext = next - transform.position;
        if (toNext != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(toNext);
        }
        SetAnimation(AnimationState.move);
        // With speed 3 and deltaTime 0.02 the step is 0.06. A waypoint 0.5 away is approached by
        // 0.06, while one 0.04 away is snapped to and removed.
        if (toNext.magnitude > step)
        {
            transform.position += toNext.normalized * step;
            return;
        }
        transform.position = next;
        mPath.RemoveAt(0);
        // When following a target, this test fails, so the empty path is refilled next frame with
        // mDestination and the chase continues.
        if (mPath.Count == 0 && mTargetObject == null)
        {
            mMoving = false;
            SetAnimation(AnimationState.idle);
            FightObject fightObject = GetComponent<FightObject>();
            if (fightObject != null && fightObject.GetArmy() != null)
            {
                fightObject.GetArmy().OnPawnArrived(gameObject);
            }
        }
    }

    private float GetSpeed()
    {
        FightObject fightObject = GetComponent<FightObject>();
        // A commander rushing to cast his skill moves at the skill's speed.
        if (fightObject != null && fightObject.GetArmy() != null
            && fightObject.GetArmy().GetMoveTargetType() == ArmyMoveTargetType.COMMANDER_SKILL
            && MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData != null
            && MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData.MoveSpeedWhenSkill > 0)
        {
            return MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData.MoveSpeedWhenSkill;
        }
        // A negative total factor cannot reverse movement: a base of 2 times a factor of -0.5
        // gives -1, which is clamped to 0.
        return Mathf.Max(0f, mData.MoveSpeed * mSpeedFactor);
    }

    private void SetAnimation(AnimationState state)
    {
        AnimationController animation = GetComponent<AnimationController>();
        // Skips redundant state changes and never interrupts a running attack animation.
        if (animation != null && animation.state != state && animation.state != AnimationState.attack)
        {
            animation.SetState(state);
        }
    }
}
