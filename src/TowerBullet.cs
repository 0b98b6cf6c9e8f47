using UnityEngine;

/// <summary>
/// 防御塔子弹：flies (moved by ArrowBulletController) to its target and, on AttackTarget, deals
/// the tower's damage to it once and stops.
/// </summary>
public class TowerBullet : MonoBehaviour
{
    private GameObject mTarget;
    private GameObject mSource;
    private DamageData mDamage;
    private bool mMoving;

    public void Init(GameObject target, DamageData damage, GameObject source)
    {
        mTarget = target;
        mDamage = damage;
        mSource = source;
        mMoving = target != null;
    }

    public bool IsMoving()
    {
        return mMoving;
    }

    /// <summary>
    /// The target's hit point (raised by hitYOffset), or Vector3.zero once it is gone.
    /// </summary>
    public Vector3 GetCurrentTargetPosition()
    {
        if (mTarget == null)
        {
            mMoving = false;
            return Vector3.zero;
        }
        Vector3 pos = mTarget.transform.position;
        Attackable attackable = mTarget.GetComponent<Attackable>();
        if (attackable != null && attackable.GetAttackableData() != null)
        {
            pos.y += attackable.GetAttackableData().hitYOffset * mTarget.transform.localScale.y;
        }
        return pos;
    }

    public void AttackTarget()
    {
        mMoving = false;
        if (mTarget != null && mTarget.GetComponent<Attackable>() != null)
        {
            mTarget.GetComponent<Attackable>().Attack(mDamage, mSource);
        }
        gameObject.SetActive(false);
    }
}
