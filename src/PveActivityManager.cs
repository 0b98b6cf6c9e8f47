/*
 * Singleton store for PVE activity state: a buy count, an attempt count and the list of level ids.
 * Setters overwrite the values, and SetLevelIds keeps the caller's list reference, so later edits
 * to that list show through GetLevelIds.
 */
using System.Collections.Generic;
using Common.Base;

public class PveActivityManager : Singleton<PveActivityManager>
{
    public int mBuyNum;
    public int mAttNum;
    public List<uint> mLevelIds = new List<uint>();

    public void SetLevelIds(List<uint> ids)
    {
        mLevelIds = ids;
    }

    public List<uint> GetLevelIds()
    {
        return mLevelIds;
    }

    public void SetBuyNum(int num)
    {
        mBuyNum = num;
    }

    public int GetBuyNum()
    {
        return mBuyNum;
    }

    public void SetAttNum(int num)
    {
        mAttNum = num;
    }

    public int GetAttNum()
    {
        return mAttNum;
    }

}
