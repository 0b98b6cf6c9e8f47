using UnityEngine;

/// <summary>
/// 搜敌：FightManager runs SearchEnemy a few pawns per frame; it picks the nearest target the
/// army's orders allow (a locked building or army first), else the nearest enemy pawn or
/// building, and hands it to the AttackController.
/// </summary>
public class SearchEnemyController : MonoBehaviour
{
    private AttackTargets mTargets = new AttackTargets();

    public void SearchEnemy()
    {
        FightObject fightObject = GetComponent<FightObject>();
        AttackController attack = GetComponent<AttackController>();
        Attackable attackable = GetComponent<Attackable>();
        if (fightObject == null || attack == null || attack.GetAttackData() == null || attackable == null || attackable.GetHp() <= 0)
        {
            return;
        }
        if (fightObject.GetArmy() != null && fightObject.GetArmy().GetTargetPositionLock() != Vector3.zero)
        {
            return;
        }
        float minRange = GetMinSearchRange();
        mTargets.ClearTargets();
        FightManager.GetInstance().CalculateAttackTargets(gameObject, minRange, fightObject.GetSide(), mTargets);
        if (mTargets.NearestObject == null)
        {
            FightManager.GetInstance().CalculateBuildingAttackTarget(gameObject, float.MaxValue, minRange, fightObject.GetSide(),
                attack.GetAttackData().bCanAttackAir, mTargets);
        }
        attack.SetTarget(mTargets.NearestObject);
    }

    private float GetMinSearchRange()
    {
        HeroController hero = GetComponent<HeroController>();
        if (hero != null && hero.GetHeroData() != null)
        {
            return hero.GetHeroData().searchEnemy.MinSearchRange;
        }
        SoldierController soldier = GetComponent<SoldierController>();
        if (soldier != null && soldier.GetArmySoldierData() != null)
        {
            return soldier.GetArmySoldierData().searchEnemy.MinSearchRange;
        }
        return 0;
    }
}
