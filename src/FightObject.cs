/*
 * Links one pawn to its Army and pawn type and caches its fight components so other code avoids
 * repeated GetComponent calls. Init must run after those components are attached, because they are
 * looked up only once; any that were missing stay null in the getters.
 */
using UnityEngine;

/// <summary>
/// 战斗单位：one hero or soldier of an Army, and quick access to its fight components.
/// </summary>
public class FightObject : MonoBehaviour
{
    private Army mArmy;
    private PawnType mPawnType;
    private AttackController mAttackController;
    private Attackable mAttackable;
    private MoveController mMoveController;
    private SearchEnemyController mSearchEnemyController;

    public void Init(Army army, PawnType pawnType)
    {
        mArmy = army;
        mPawnType = pawnType;
        mAttackController = GetComponent<AttackController>();
        mAttackable = GetComponent<Attackable>();
        mMoveController = GetComponent<MoveController>();
        mSearchEnemyController = GetComponent<SearchEnemyController>();
    }

    public Army GetArmy()
    {
        return mArmy;
    }

    public ArmySide GetSide()
    {
        // A pawn with no army reports ArmySide.None instead of failing.
        return mArmy == null ? ArmySide.None : mArmy.GetSide();
    }

    public PawnType GetPawnType()
    {
        return mPawnType;
    }

    public AttackController GetAttackControllerComponent()
    {
        return mAttackController;
    }

    public Attackable GetAttackableComponent()
    {
        return mAttackable;
    }

    public MoveController GetMoveControllerComponent()
    {
        return mMoveController;
    }

    public SearchEnemyController GetSearchEnemyControllerComponent()
    {
        return mSearchEnemyController;
    }
}
