/*
 * Holds health-percent talents and their last trigger times, matched by index.
 */
using System.Collections.Generic;

/// <summary>
/// 血量触发天赋相关信息
/// </summary>
public class HealthPercentTallentInfo
{
    public List<TalentData> TalentDatas = new List<TalentData>();
    public List<float> LastTriggerTime;
}
