using Common.Base;
using UnityEngine;

/// <summary>
/// 防御塔：in a fight, a tower shoots the nearest live attacker between its dead zone (minrange) and
/// its range, once every attack interval (ms). Its arrow flies to the target and deals the tower's
/// damage when it arrives.
/// </summary>
public class TowerController : MonoBehaviour
{
    /// <summary>
    /// The arrow's speed in world units a second.
    /// </summary>
    public int ArrowSpeed = 1500;

    private Building mBuilding;
    private Attackable mAttackable;
    private float mLastShotTime = -1000f;
    private AttackTargets mTargets = new AttackTargets();

    void Start()
    {
        mBuilding = GetComponent<Building>();
        mAttackable = GetComponent<Attackable>();
    }

    void Update()
    {
        if (!MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted() || FightManager.GetInstance().IsGameOver()
            || mAttackable == null || mAttackable.GetHp() <= 0)
        {
            return;
        }
        MapBuilding data = mBuilding.GetBuildingData();
        TowerData tower = data.tower;
        if (Time.time - mLastShotTime < tower.attackInterval / 1000f)
        {
            return;
        }
        mTargets.ClearTargets();
        FightManager.GetInstance().CalculateBuildingAttackTarget(gameObject, tower.range, tower.minRange, ArmySide.Defend, true, mTargets);
        if (mTargets.NearestObject == null)
        {
            return;
        }
        mLastShotTime = Time.time;
        GameObject arrow = new GameObject("TowerArrow");
        arrow.transform.position = transform.position + Vector3.up * mAttackable.GetAttackableData().heightOffset;
        arrow.AddComponent<TowerBullet>().Init(mTargets.NearestObject, data.damage, gameObject);
        arrow.AddComponent<ArrowBulletController>().MoveSpeed = ArrowSpeed;
    }
}
