using System;

/// <summary>
/// 英雄属性成长系数 (the atka, defa, lifea and maga columns of the hero table).
/// </summary>
[Serializable]
public class HeroGrowthFactor
{
    public float attackfactor;
    public float defencefactor;
    public float lifefactor;
    public float MagicDamageFactor;
}
