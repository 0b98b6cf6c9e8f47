using System;

/// <summary>
/// 搜敌数据：targets closer than MinSearchRange are not searched.
/// </summary>
[Serializable]
public class SearchEnemyData
{
    public int MinSearchRange;
}
