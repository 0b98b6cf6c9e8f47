/*
 * Each frame, moves the bullet straight at its TowerBullet's current target position at MoveSpeed
 * units per second, facing along the way, and calls AttackTarget once it is close or has flown
 * past.
 */
using UnityEngine;

public class ArrowBulletController : MonoBehaviour
{
    public int MoveSpeed;
    private TowerBullet mBullet;

    /// <summary>
    /// Offset from the previous frame; zero means none is recorded, so the overshoot test is
    /// skipped.
    /// </summary>
    private Vector3 mLastOffset = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        mBullet = gameObject.GetComponent<TowerBullet>();
    }



    // Update is called once per frame
    void Update()
    {
        if (!mBullet.IsMoving())
        {
            return;
        }

        Vector3 currentTargetPos = mBullet.GetCurrentTargetPosition();
        // A zero target position is treated as having no target, and the bullet holds still.
        if (currentTargetPos != Vector3.zero)
        {
            Vector3 offset = currentTargetPos - transform.position;
            transform.forward = offset;
            transform.position = transform.position + offset.normalized * MoveSpeed * Time.deltaTime;
            // A hit happens within 10 units (100 squared), or when the offset flips direction
            // (negative dot product), meaning the bullet overshot between frames.
            if (offset.sqrMagnitude < 100f || (Vector3.Dot(mLastOffset, offset) < 0 && mLastOffset != Vector3.zero))
            {
                mBullet.AttackTarget();
                mLastOffset = Vector3.zero;
            }
            else
            {
                mLastOffset = offset;
            }
        }
    }
}
