/*
 * Decides whether a building shows its clickable hint. JudgeBuildTipShowOrNot picks one check per
 * ShowCanClickType, and each check reads live state from singleton managers. Any type without a
 * case returns false. The Shop check always yields true and the XueShiTa check always yields
 * false.
 */
using Common.Base;
using System.Collections.Generic;

public class BuildingShowTipJudgeMent : Singleton<BuildingShowTipJudgeMent>
{
    public bool JudgeBuildTipShowOrNot(ShowCanClickType type, int buildID,int dataID)
    {
        bool flag = false;
        switch (type)
        {
            case ShowCanClickType.RsBuilding:
                flag = JudgeRsBuildIfShow();
                break;
            case ShowCanClickType.Barracks:
                flag = JudegeBarracksIfShow(buildID,dataID);
                break; 
            case ShowCanClickType.Pub:
                flag = JudgePubTipIfShow();
                break;
            case ShowCanClickType.TieJiangPu:
                flag = JudgeTieJiangPuTipIfShow();
                break;
            case ShowCanClickType.XueShiTa:
                flag = JudgeXueShiTaTipIfShow();
                break;
            case ShowCanClickType.Shop:
                flag = JudgeShopTipIfShow();
                break;
        }
        return flag;

    }

    private bool JudGeShopBuildIfShow()
    {
        return true;
    }

    private bool JudgeRsBuildIfShow()
    {
        bool flag = false;
        Dictionary<int, ResourceBuildingData> dictionary = Singleton<ResourceBuildingManager>.GetInstance().GetBuildings();
        int homeHallLevel = Singleton<PlayerData>.GetInstance().GetHomeHallLevel();
        foreach (ResourceBuildingData data in dictionary.Values)
        {
            if (data.level < homeHallLevel)
            {
                flag = true;
                break;
            }
        }
        // The hint needs at least one resource building below the home hall level and no queued
        // resource upgrade. With no buildings at all the first flag stays false.
        bool flag2 = Singleton<ResourceBuildingManager>.GetInstance().GetResourceUpLevelQueue().Count > 0;
        return (flag && !flag2);
    }

    private bool JudegeBarracksIfShow(int buildID, int dataID)
    {
        bool flag = false;
        // The level is the last two decimal digits of dataID. For example, dataID 1203 gives level
        // 3 and reads the first heroslots entry of row 50103.
        int level = dataID % 100;
        int heroSlots = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(50100 + level, "heroslots")[0];
        Dictionary<long, List<int>> heroesByPos = Singleton<ArmyHeroManager>.GetInstance().GetDefenceHeroInfosByPos();
        int heroesHere = 0;
        // A building missing from the map counts as holding zero heroes.
        if (heroesByPos.ContainsKey(buildID))
        {
            heroesHere = heroesByPos[buildID].Count;
        }
        int freeHeroes = 0;
        // The hint needs free heroes under key 100000 and fewer heroes at this building than its
        // slots.
        if (heroesByPos.ContainsKey(100000))
        {
            freeHeroes = heroesByPos[100000].Count;
        }
        // With 3 slots, 2 heroes here and 1 free hero the hint shows. With 3 heroes here, or with
        // no free heroes, it does not.
        if ((heroesHere < heroSlots) && (freeHeroes > 0))
        {
            flag = true;
        }
        return flag;
    }

    private bool JudgePubTipIfShow()
    {
        bool flag = false;
        // True when the free cooldown is below zero and free uses remain, or when the diamond
        // cooldown alone is below zero.
        if (((Singleton<PlayerManager>.GetInstance().TavernFreeCDTime < 0L) && Singleton<PlayerManager>.GetInstance().HasTavernFreeTimes) || (Singleton<PlayerManager>.GetInstance().TavernDiamondCDTime < 0L))
        {
            flag = true;
        }
        return flag;
    }

    private bool JudgeShopTipIfShow()
    {
        bool flag = false;
        flag = this.JudGeShopBuildIfShow();
        return flag;
    }

    private bool JudgeTieJiangPuTipIfShow()
    {
        bool flag = false;
        List<TrapAndStatueBase> queueTrapAndTotem = Singleton<PlayerData>.GetInstance().GetQueueTrapAndTotem();
        // The hint shows only while the trap and totem queue is empty.
        if (queueTrapAndTotem.Count > 0)
        {
            flag = false;
        }
        else
        {
            flag = true;
        }
        return flag;
    }

    private bool JudgeXueShiTaTipIfShow()
    {
        return false;
    }


}
