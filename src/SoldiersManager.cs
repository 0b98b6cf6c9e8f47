using System.Collections.Generic;
using Common.Base;

/// <summary>
/// 士兵数据管理：builds each soldier row once from the soldier table and keeps it. The id is a
/// full soldier id (level-one row plus level - 1), as a hero's soliderid gives it.
/// </summary>
public class SoldiersManager : Singleton<SoldiersManager>
{
    private Dictionary<int, SoldierData> mSoldiers = new Dictionary<int, SoldierData>();

    public SoldierData GetSoldier(int soldierId)
    {
        SoldierData data;
        if (!mSoldiers.TryGetValue(soldierId, out data))
        {
            data = new SoldierData();
            data.InitById(0, soldierId / 100 * 100 + 1, soldierId % 100);
            mSoldiers.Add(soldierId, data);
        }
        return data;
    }

    public override void OnUninitSingleton()
    {
        mSoldiers.Clear();
    }
}
