/// <summary>
/// 部队数据解析：builds the ArmyData of a scripted enemy army.
/// </summary>
public static class ArmyDataParser
{
    /// <summary>
    /// heroDataId is the hero's row at its level; soldierDataId a soldier's level-one row plus
    /// level - 1 (30512 is row 30501 at level 12). Each soldier gets its own data.
    /// </summary>
    public static ArmyData InitArmyData(int heroDataId, int soldierDataId, int soldierNumber, ArmySide side, int heroTalentLevel)
    {
        ArmyData data = new ArmyData();
        data.mSide = side;
        ArmyHeroData hero = new ArmyHeroData();
        hero.InitById(0, heroDataId);
        hero.talentCurrentLv = heroTalentLevel;
        hero.currentsoliderNumber = soldierNumber;
        data.hero = hero;
        data.soldiers = new SoldierData[soldierNumber < 0 ? 0 : soldierNumber];
        for (int i = 0; i < data.soldiers.Length; i++)
        {
            SoldierData soldier = new SoldierData();
            soldier.InitById(i, soldierDataId / 100 * 100 + 1, soldierDataId % 100);
            data.soldiers[i] = soldier;
        }
        return data;
    }
}
