using Common.Base;
using UnityEngine;

/// <summary>
/// 道路型指挥官技能的地面效果：moves from the commander toward the target at the rush speed,
/// letting CommanderSkillManager trace the road it covers, and hides itself on arrival.
/// </summary>
public class CommanderSkillFloorEffectController : MonoBehaviour
{
    private Vector3 mTarget;
    private float mSpeed;

    /// <summary>
    /// The ground effect prefab name of the skill's level; the effect's art is missing and nothing
    /// reads the name back.
    /// </summary>
    public void InitEffects(string effectName)
    {
    }

    public void Init(Vector3 target, float speed)
    {
        mTarget = target;
        mSpeed = speed;
    }

    void Update()
    {
        Vector3 offset = mTarget - transform.position;
        offset.y = 0;
        float step = mSpeed * Time.deltaTime;
        if (mSpeed <= 0 || offset.magnitude <= step)
        {
            transform.position = new Vector3(mTarget.x, transform.position.y, mTarget.z);
            MonoSceneSingleton<CommanderSkillManager>.GetInstance().TraceRoad(transform.position);
            gameObject.SetActive(false);
            return;
        }
        transform.position += offset.normalized * step;
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().TraceRoad(transform.position);
    }
}
