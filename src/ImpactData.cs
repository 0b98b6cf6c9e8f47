/*
 * Loads one impact's settings from impactsTable by id and level. The duration and the effect value
 * grow linearly with level from their base columns.
 */
using Common.Base;
using UnityEngine;

/// <summary>
/// 技能效果数据
/// </summary>
public class ImpactData
{
    public int id;
    public int level = 1;
    public ImpactType type;

    private int mDuration;
    private float mDurationFactor;
    private float mOpValue;
    private float mOpValueFactor;
    public int frequency;
    public ImpactEndType endType;
    private string mStringParam1;
    private string mStringParam2;
    public bool IsPassiveImpact;

    public ImpactData()
    {
    }

    public void InitById(int dataId,  int lv)
    {
        id = dataId;
        var table = TableDataManager.GetInstance().impactsTable;

        type = (ImpactType)table.GetInt(id, "statelogic");
        mOpValue = table.GetFloat(id, "parameter1");
        mDuration = table.GetInt(id, "time");
        frequency = table.GetInt(id, "frequency");
        endType = (ImpactEndType)table.GetInt(id, "endtype");
        mOpValueFactor = table.GetFloat(id, "valuecoffi");
        mDurationFactor = table.GetFloat(id, "timecoffi");
        mStringParam1 = table.GetString(id, "stringparam1");
        mStringParam2 = table.GetString(id, "stringparam2");
        level = lv;
    }

    //计算最终结果
    public float GetDuration()
    {
        // For example, time 5, timecoffi 0.5 and level 3 give 5 + 2 * 0.5 = 6. Level 1 returns the
        // base value.
        return mDuration + (level - 1) * mDurationFactor;
    }

    public float GetOpValue()
    {
        // Scales the same way: the base parameter1 plus (level - 1) times valuecoffi.
        return mOpValue + (level - 1) * mOpValueFactor;
    }

    /// <summary>
    /// All three name getters return the same stringparam1 value.
    /// </summary>
    public string GetAddEffectName()
    {
        return mStringParam1;
    }

    public string GetChangeAnimationName()
    {
        return mStringParam1;
    }

    public string GetChangeMaterialName()
    {
        return mStringParam1;
    }
}
