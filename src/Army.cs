using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 部队：one hero (null for a summoned troop) and its soldiers on the field, made by ArmyFactory
/// from an ArmyData. Orders given to the army (move, lock a target) reach every pawn.
/// </summary>
public class Army
{
    private ArmyData mData;
    private GameObject mHero;
    private FightObject mHeroFightObject;
    private List<GameObject> mSoldiers = new List<GameObject>();
    private List<FightObject> mSoldiersFightObject = new List<FightObject>();

    private bool mTargetLock;
    private GameObject mTargetBuilding;
    private Vector3 mTargetPositionLock = Vector3.zero;
    private ArmyMoveTargetType mMoveTargetType = ArmyMoveTargetType.NONE;

    public Army(ArmyData data)
    {
        mData = data;
    }

    public void SetHero(GameObject hero)
    {
        mHero = hero;
        mHeroFightObject = hero == null ? null : hero.GetComponent<FightObject>();
    }

    public void AddSoldier(GameObject soldier)
    {
        mSoldiers.Add(soldier);
        mSoldiersFightObject.Add(soldier.GetComponent<FightObject>());
    }

    public ArmyData GetArmyData()
    {
        return mData;
    }

    public ArmySide GetSide()
    {
        return mData.mSide;
    }

    public GameObject GetHero()
    {
        return mHero;
    }

    public FightObject GetHeroFightObjectComponent()
    {
        return mHeroFightObject;
    }

    public List<GameObject> GetSoldiers()
    {
        return mSoldiers;
    }

    public List<FightObject> GetSoldiersFightObjectComponent()
    {
        return mSoldiersFightObject;
    }

    /// <summary>
    /// Every pawn of the army, hero first; destroyed ones are left out.
    /// </summary>
    public List<GameObject> GetPawns()
    {
        List<GameObject> pawns = new List<GameObject>();
        if (mHero != null)
        {
            pawns.Add(mHero);
        }
        for (int i = 0; i < mSoldiers.Count; i++)
        {
            if (mSoldiers[i] != null)
            {
                pawns.Add(mSoldiers[i]);
            }
        }
        return pawns;
    }

    /// <summary>
    /// 部队存活：any pawn with hp left.
    /// </summary>
    public bool IsAlive()
    {
        List<GameObject> pawns = GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            Attackable attackable = pawns[i].GetComponent<Attackable>();
            if (attackable != null && attackable.GetHp() > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Where the army is: its hero, or its first living soldier, or the start position.
    /// </summary>
    public Vector3 GetArmyPosition()
    {
        List<GameObject> pawns = GetPawns();
        return pawns.Count > 0 ? pawns[0].transform.position : mData.startPos;
    }

    public string GetPlaceAudio()
    {
        return mData.hero != null ? mData.hero.placeAudio : string.Empty;
    }

    public bool IsTargetLockState()
    {
        return mTargetLock;
    }

    public void SetTargetLockState(bool isLock)
    {
        mTargetLock = isLock;
    }

    public GameObject GetTargetBuilding()
    {
        return mTargetBuilding;
    }

    public void SetTargetBuilding(GameObject building)
    {
        mTargetBuilding = building;
    }

    /// <summary>
    /// The enemy army this one is sent against; no order sends an army against another, so -1.
    /// </summary>
    public int GetTargetArmyID()
    {
        return -1;
    }

    public Vector3 GetTargetPositionLock()
    {
        return mTargetPositionLock;
    }

    public ArmyMoveTargetType GetMoveTargetType()
    {
        return mMoveTargetType;
    }

    /// <summary>
    /// A position lock (not Vector3.zero) makes the pawns walk there and leave their targets;
    /// Vector3.zero ends it and they search for enemies again.
    /// </summary>
    public void SetTargetPositionLock(Vector3 pos, ArmyMoveTargetType type)
    {
        mTargetPositionLock = pos;
        mMoveTargetType = pos == Vector3.zero ? ArmyMoveTargetType.NONE : type;
        if (pos == Vector3.zero)
        {
            RequestSearch();
        }
    }

    /// <summary>
    /// 移动部队：the hero walks to vPos, the soldiers to vPos plus their own offsets.
    /// </summary>
    public void MoveTo(Vector3 vPos, ArmyMoveTargetType type)
    {
        mTargetLock = false;
        mTargetBuilding = null;
        SetTargetPositionLock(vPos, type);
        List<GameObject> pawns = GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            AttackController attack = pawns[i].GetComponent<AttackController>();
            if (attack != null)
            {
                attack.SetTarget(null);
            }
            MoveController move = pawns[i].GetComponent<MoveController>();
            if (move != null)
            {
                move.MoveToPosition(vPos + PawnOffset(pawns[i]));
            }
        }
    }

    /// <summary>
    /// Sends every pawn against one target (a building the player tapped).
    /// </summary>
    public void Attack(GameObject target)
    {
        SetTargetPositionLock(Vector3.zero, ArmyMoveTargetType.NONE);
        List<GameObject> pawns = GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            AttackController attack = pawns[i].GetComponent<AttackController>();
            if (attack != null)
            {
                attack.SetTarget(target);
            }
        }
    }

    /// <summary>
    /// Called by a pawn that reached the locked position; when the whole army is there the lock
    /// ends (a commander casts his skill on arrival).
    /// </summary>
    public void OnPawnArrived(GameObject pawn)
    {
        if (mTargetPositionLock == Vector3.zero)
        {
            return;
        }
        if (mMoveTargetType == ArmyMoveTargetType.COMMANDER_SKILL)
        {
            if (pawn == mHero)
            {
                AnimationController animation = pawn.GetComponent<AnimationController>();
                if (animation != null)
                {
                    animation.SetState(AnimationState.skill);
                }
                CommanderSkillManager.GetInstance().StartSkill(pawn.transform.position);
                SetTargetPositionLock(Vector3.zero, ArmyMoveTargetType.NONE);
            }
            return;
        }
        List<GameObject> pawns = GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            MoveController move = pawns[i].GetComponent<MoveController>();
            if (move != null && move.IsMoving())
            {
                return;
            }
        }
        SetTargetPositionLock(Vector3.zero, ArmyMoveTargetType.NONE);
    }

    private Vector3 PawnOffset(GameObject pawn)
    {
        SoldierController soldier = pawn.GetComponent<SoldierController>();
        return soldier != null && soldier.GetArmySoldierData() != null ? soldier.armyOffset : Vector3.zero;
    }

    private void RequestSearch()
    {
        List<GameObject> pawns = GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            SearchEnemyController search = pawns[i].GetComponent<SearchEnemyController>();
            if (search != null)
            {
                FightManager.GetInstance().AddPawnSearchEnemyInfo(pawns[i].GetInstanceID(), search);
            }
        }
    }

    /// <summary>
    /// Removes the pawns from the scene when the fight ends.
    /// </summary>
    public void Uninit()
    {
        List<GameObject> pawns = GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            Object.Destroy(pawns[i]);
        }
        mHero = null;
        mHeroFightObject = null;
        mSoldiers.Clear();
        mSoldiersFightObject.Clear();
    }
}
