using UnityEngine;
using Common.Base;

/// <summary>
/// 兵营：its camp id (set in the map editor, or by the map file) names its row of the campid table:
/// the army the barrack trains (hero, hero level, soldier level) and the training's time in ms. In a
/// fight the training runs from the battle's start, and when it is done the army comes out at the
/// barrack, on the barrack's side. A barrack with no camp trains nothing.
/// </summary>
public class BarrackController : MonoBehaviour
{
    private int mCampID;
    private ArmyData mNextArmy;
    private float mTrainTime;
    private float mTrainStart = -1f;

    void Update()
    {
        if (!IsHeroGenerating())
        {
            return;
        }
        if (mTrainStart < 0f)
        {
            mTrainStart = Time.time;
        }
        if (GetCurrentGeneratePercentage() >= 1f)
        {
            ScriptEnemyData army = new ScriptEnemyData();
            army.ScriptArmyData = mNextArmy;
            army.AppearPosition = GetComponent<Building>().GetBuildingData().GridPosIndexForPlace;
            mNextArmy = null;
            DefenseFightScriptManager.GenerateArmy(army);
        }
    }

    public int GetCampID()
    {
        return mCampID;
    }

    public void SetCampID(int campId)
    {
        mCampID = campId;
        TableInfo camps = Singleton<TableDataManager>.GetInstance().campidTable;
        mNextArmy = null;
        if (camps.GetIDList().Contains(campId))
        {
            mNextArmy = DefenseFightScriptManager.MakeArmyData(camps.GetInt(campId, "heroid"), camps.GetInt(campId, "herolevel"), camps.GetInt(campId, "soldierlevel"));
            mTrainTime = camps.GetInt(campId, "time") / 1000f;
        }
    }

    /// <summary>
    /// The army that comes out next, or null.
    /// </summary>
    public ArmyData GetNextGenerateArmyInfo()
    {
        return mNextArmy;
    }

    /// <summary>
    /// True while a fight's battle runs and the barrack still has its army to train.
    /// </summary>
    public bool IsHeroGenerating()
    {
        return mNextArmy != null && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight
            && MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted();
    }

    public float GetCurrentGeneratePercentage()
    {
        return mTrainStart < 0f ? 0f : Mathf.Min(1f, (Time.time - mTrainStart) / mTrainTime);
    }
}
