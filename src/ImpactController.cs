/*
 * Lives as a component on the affected unit and changes its Attackable, DamageData,
 * MoveController, AttackController or AnimationController according to the impact type. Init
 * applies the change at once and remembers the amount in mAppliedValue; UnImpactGameObject
 * subtracts exactly that amount, so a percent impact is undone by what it added, not by
 * recomputing. Update reapplies hp impacts on their frequency and removes the component when the
 * duration runs out. RemoveImpact undoes the change and destroys only this component, not the
 * unit.
 */
using UnityEngine;

/// <summary>
/// 效果控制：one impact on one unit. Init applies it, it lasts GetDuration() ms (0 or less: until
/// removed) and UnImpactGameObject takes back what it changed. An HpCurrent impact with a
/// frequency heals or hurts again every frequency ms.
/// </summary>
public class ImpactController : MonoBehaviour
{
    private ImpactData mData;
    private ImpactControllerManager mManager;
    private float mStartTime;
    private float mLastTickTime;
    /// <summary>
    /// True while a reversible change is in place; hp impacts and unknown types leave it false, so
    /// undoing them does nothing.
    /// </summary>
    private bool mApplied;
    /// <summary>
    /// Amount actually added at Init, in the units of the changed field; percent types store the
    /// computed absolute amount.
    /// </summary>
    private float mAppliedValue;

    public void Init(ImpactData data, ImpactControllerManager manager = null)
    {
        mData = data;
        mManager = manager;
        mStartTime = Time.time;
        // The tick clock starts at Init, whose own hp change counts as the first tick.
        mLastTickTime = Time.time;
        ImpactGameObject();
    }

    public ImpactData GetData()
    {
        return mData;
    }

    public void RemoveImpact()
    {
        UnImpactGameObject();
        Destroy(this);
    }

    void Update()
    {
        if (mData == null)
        {
            return;
        }
        // Ticks come every frequency ms: 1000 with HpCurrent 50 adds 50 hp once per second after
        // the first at Init. Only hp types tick.
        if (mData.frequency > 0 && IsHpChange() && Time.time - mLastTickTime >= mData.frequency / 1000f)
        {
            mLastTickTime = Time.time;
            ChangeHp();
        }
        // The tick runs before the expiry check, so a tick due in the frame of expiry still lands
        // before removal.
        if (mData.GetDuration() > 0 && Time.time - mStartTime >= mData.GetDuration() / 1000f)
        {
            RemoveImpact();
        }
    }

    private void ImpactGameObject()
    {
        Attackable attackable = GetComponent<Attackable>();
        // Any of these lookups may be null; each case then skips its change, while mApplied still
        // becomes true.
        DamageData damage = attackable == null ? null : attackable.GetDamageData();
        AttackController attack = GetComponent<AttackController>();
        MoveController move = GetComponent<MoveController>();
        float value = mData.GetOpValue();
        mAppliedValue = value;
        mApplied = true;
        switch (mData.type)
        {
            case ImpactType.HpMax:
                if (attackable != null) attackable.SetHpMax(attackable.GetHpMax() + (int)value);
                break;
            case ImpactType.HpMaxPercent:
                if (attackable != null)
                {
                    // Percent of the current maximum, truncated: HpMax 1000 and value 0.2 add 200,
                    // and removal subtracts 200 even if the maximum changed meanwhile.
                    mAppliedValue = (int)(attackable.GetHpMax() * value);
                    attackable.SetHpMax(attackable.GetHpMax() + (int)mAppliedValue);
                }
                break;
            case ImpactType.HpCurrent:
            case ImpactType.HpCurrentPercent:
            case ImpactType.CurHpOfMaxHpPercent:
                ChangeHp();
                // Hp changes are one-off heals or hits, not held state, so nothing is taken back
                // at removal.
                mApplied = false;
                break;
            case ImpactType.Guard:
                // Flat types cast the value to int, truncating toward zero: 2.9 adds 2 and removal
                // subtracts 2.
                if (damage != null) damage.guardAddition += (int)value;
                break;
            case ImpactType.GuardPercent:
                if (damage != null) damage.guardFactor += value;
                break;
            case ImpactType.Damage:
                if (damage != null) { damage.physicalDamageAddition += (int)value; damage.magicalDamageAddition += (int)value; }
                break;
            case ImpactType.DamagePercent:
                if (damage != null) { damage.physicalDamageFactor += value; damage.magicalDamageFactor += value; }
                break;
            case ImpactType.MagicalDamageDec:
                if (damage != null) damage.magicalDamageDecFactor += (int)value;
                break;
            case ImpactType.MagicalDamageDecPercent:
                if (damage != null) damage.MagicalDamageDecPercent += value;
                break;
            case ImpactType.MoveSpeed:
                if (move != null) move.GetMoveData().MoveSpeed += (int)value;
                break;
            case ImpactType.MoveSpeedPercent:
            case ImpactType.MOVESPEED_ADD:
                // Both speed percent types go through AddSpeedFactor and are undone by adding the
                // negative value.
                if (move != null) move.AddSpeedFactor(value);
                break;
            case ImpactType.AttackInterval:
                if (attack != null) attack.GetAttackData().ainterval += (int)value;
                break;
            case ImpactType.AttackIntervalPercent:
                if (attack != null)
                {
                    // ainterval 1000 and value -0.3 store -300, giving 700 ms between attacks;
                    // removal subtracts -300 to restore 1000.
                    mAppliedValue = (int)(attack.GetAttackData().ainterval * value);
                    attack.GetAttackData().ainterval += (int)mAppliedValue;
                }
                break;
            case ImpactType.AttackDistance:
                if (attack != null) attack.GetAttackData().arange += (int)value;
                break;
            case ImpactType.PauseMove:
                if (move != null) move.Pause();
                break;
            case ImpactType.PauseAttack:
                // AttackController counts pauses, so two overlapping PauseAttack impacts keep the
                // pawn idle until both are removed.
                if (attack != null) attack.Pause();
                break;
            case ImpactType.PauseAnimation:
                AnimationController animation = GetComponent<AnimationController>();
                if (animation != null) animation.Pause();
                break;
            case ImpactType.SHIELD:
                // The shield registers this controller on the Attackable; removal clears it there
                // and, if a manager was given to Init, in the manager too.
                if (attackable != null) attackable.SetShieldImpactController(this);
                break;
            default:
                // Unhandled types change nothing and are marked unapplied, so removal skips them.
                mApplied = false;
                break;
        }
    }

    /// <summary>
    /// Takes back what Init changed; a second call does nothing.
    /// </summary>
    public void UnImpactGameObject()
    {
        // Also returns at once for hp and unknown types, which never set the flag, and for a
        // controller whose Init never ran.
        if (!mApplied || mData == null)
        {
            return;
        }
        mApplied = false;
        Attackable attackable = GetComponent<Attackable>();
        DamageData damage = attackable == null ? null : attackable.GetDamageData();
        AttackController attack = GetComponent<AttackController>();
        MoveController move = GetComponent<MoveController>();
        float value = mAppliedValue;
        switch (mData.type)
        {
            case ImpactType.HpMax:
            case ImpactType.HpMaxPercent:
                // Both HpMax types subtract the stored absolute amount, which for the percent type
                // is the computed value.
                if (attackable != null) attackable.SetHpMax(attackable.GetHpMax() - (int)value);
                break;
            case ImpactType.Guard:
                if (damage != null) damage.guardAddition -= (int)value;
                break;
            case ImpactType.GuardPercent:
                if (damage != null) damage.guardFactor -= value;
                break;
            case ImpactType.Damage:
                if (damage != null) { damage.physicalDamageAddition -= (int)value; damage.magicalDamageAddition -= (int)value; }
                break;
            case ImpactType.DamagePercent:
                if (damage != null) { damage.physicalDamageFactor -= value; damage.magicalDamageFactor -= value; }
                break;
            case ImpactType.MagicalDamageDec:
                if (damage != null) damage.magicalDamageDecFactor -= (int)value;
                break;
            case ImpactType.MagicalDamageDecPercent:
                if (damage != null) damage.MagicalDamageDecPercent -= value;
                break;
            case ImpactType.MoveSpeed:
                if (move != null) move.GetMoveData().MoveSpeed -= (int)value;
                break;
            case ImpactType.MoveSpeedPercent:
            case ImpactType.MOVESPEED_ADD:
                if (move != null) move.AddSpeedFactor(-value);
                break;
            case ImpactType.AttackInterval:
            case ImpactType.AttackIntervalPercent:
                if (attack != null) attack.GetAttackData().ainterval -= (int)value;
                break;
            case ImpactType.AttackDistance:
                if (attack != null) attack.GetAttackData().arange -= (int)value;
                break;
            case ImpactType.PauseMove:
                if (move != null) move.Resume();
                break;
            case ImpactType.PauseAttack:
                if (attack != null) attack.Resume();
                break;
            case ImpactType.PauseAnimation:
                AnimationController animation = GetComponent<AnimationController>();
                if (animation != null) animation.Resume();
                break;
            case ImpactType.SHIELD:
                if (attackable != null) attackable.ClearShieldImpactController();
                if (mManager != null) mManager.ClearShieldImpact();
                break;
        }
    }

    private bool IsHpChange()
    {
        return mData.type == ImpactType.HpCurrent || mData.type == ImpactType.HpCurrentPercent
            || mData.type == ImpactType.CurHpOfMaxHpPercent;
    }

    private void ChangeHp()
    {
        Attackable attackable = GetComponent<Attackable>();
        if (attackable == null)
        {
            return;
        }
        float value = mData.GetOpValue();
        // HpCurrent adds the value flat; both percent types scale the current maximum, e.g. HpMax
        // 800 and value -0.05 take 40 hp, cast toward zero. The result goes through SetHp with
        // source IMPACT.
        int change = mData.type == ImpactType.HpCurrent ? (int)value : (int)(attackable.GetHpMax() * value);
        attackable.SetHp(attackable.GetHp() + change, SetHpSource.IMPACT);
    }
}
