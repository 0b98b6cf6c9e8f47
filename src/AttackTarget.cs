/*
 * Holds what a unit attacks, either a building or an army ID, where -1 means no army;
 * ClearAttackTarget resets both.
 */
using UnityEngine;


public class AttackTarget
{
	public GameObject TargetBuilding;
	public int TargetArmyID = -1;

    public void ClearAttackTarget()
    {
		TargetArmyID = -1;
		TargetBuilding = null;
    }
}

public class AttackCountTallentInfo
{
	public System.Collections.Generic.List<TalentData> TalentDatas = new  System.Collections.Generic.List<TalentData>();
	public System.Collections.Generic.List<int> AttackCounts;
	public System.Collections.Generic.List<float> LastTriggerTime;
}
