using System.Collections.Generic;
using Common.Base;
using UnityEngine;

/// <summary>
/// 兵营：in a fight it sends out the armies waiting in its queue one after another, each after
/// the barrack's generate time (the building's attack interval, ms); its camp id (set in the map
/// editor) names the camp the barrack belongs to.
/// </summary>
public class BarrackController : MonoBehaviour
{
    private int mCampID;
    private Queue<ArmyData> mGenerateQueue = new Queue<ArmyData>();
    private float mGenerateStartTime = -1f;

    public int GetCampID()
    {
        return mCampID;
    }

    public void SetCampID(int campId)
    {
        mCampID = campId;
    }

    public void AddGenerateArmy(ArmyData data)
    {
        mGenerateQueue.Enqueue(data);
    }

    /// <summary>
    /// The army that comes out next, or null.
    /// </summary>
    public ArmyData GetNextGenerateArmyInfo()
    {
        return mGenerateQueue.Count > 0 ? mGenerateQueue.Peek() : null;
    }

    public bool IsHeroGenerating()
    {
        return mGenerateQueue.Count > 0 && mGenerateStartTime >= 0;
    }

    public float GetCurrentGeneratePercentage()
    {
        float time = GetGenerateTime();
        if (!IsHeroGenerating() || time <= 0)
        {
            return 0f;
        }
        return Mathf.Clamp01((Time.time - mGenerateStartTime) / time);
    }

    void Update()
    {
        if (mGenerateQueue.Count == 0 || !MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted()
            || FightManager.GetInstance().IsGameOver())
        {
            return;
        }
        if (mGenerateStartTime < 0)
        {
            mGenerateStartTime = Time.time;
        }
        if (Time.time - mGenerateStartTime < GetGenerateTime())
        {
            return;
        }
        ArmyData data = mGenerateQueue.Dequeue();
        data.startPos = transform.position;
        data.id = FightManager.GetInstance().GenerateArmyID(data.mSide);
        Army army = ArmyFactory.GetInstance().CreateArmy(data, null);
        ArmyFactory.ArmyPositionSet(army, data.startPos);
        FightManager.GetInstance().AddNewArmyBySkill(army);
        mGenerateStartTime = mGenerateQueue.Count > 0 ? Time.time : -1f;
    }

    private float GetGenerateTime()
    {
        Building building = GetComponent<Building>();
        return building == null || building.GetBuildingData() == null ? 0f : building.GetBuildingData().tower.attackInterval / 1000f;
    }
}
