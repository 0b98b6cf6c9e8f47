using Common.Base;
using System.Collections.Generic;

/// <summary>
/// Decides whether a building shows its "can click" hint. Types with no case in the switch return
/// false.
/// </summary>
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

    /// <summary>
    /// Shown only if some resource building is below the home hall level and no resource upgrade is
    /// queued.
    /// </summary>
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
        bool flag2 = Singleton<ResourceBuildingManager>.GetInstance().GetResourceUpLevelQueue().Count > 0;
        return (flag && !flag2);
    }

    private bool JudegeBarracksIfShow(int buildID, int dataID)
    {
        bool flag = false;
        // The last two digits of dataID pick the buildings row 50100+n, and element 0 of its
        // heroslots is the slot count.
        int num = dataID % 100;
        int num2 = buildID;
        int num3 = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(50100 + num, "heroslots")[0];
        Dictionary<long, List<int>> dictionary = Singleton<ArmyHeroManager>.GetInstance().GetDefenceHeroInfosByPos();
        int number1 = 0;
        if (dictionary.ContainsKey(num2))
        {
            number1 = dictionary[num2].Count;
        }
        int number2 = 0;
        // 0x186a0 is 100000. The hint needs free heroes under that key and fewer heroes at this
        // building than its slots.
        if (dictionary.ContainsKey(0x186a0))
        {
            number2 = dictionary[0x186a0].Count;
        }
        if ((number1 < num3) && (number2 > 0))
        {
            flag = true;
        }
        return flag;
    }

    private bool JudgePubTipIfShow()
    {
        bool flag = false;
        // A negative CD time is taken to mean the cooldown is over. A free draw needs both the
        // free cooldown done and free uses left; the diamond cooldown alone is enough.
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

    /// <summary>
    /// True only when the trap and totem queue is empty.
    /// </summary>
    private bool JudgeTieJiangPuTipIfShow()
    {
        bool flag = false;
        List<TrapAndStatueBase> queueTrapAndTotem = Singleton<PlayerData>.GetInstance().GetQueueTrapAndTotem();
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
        bool flag = false;
        return flag;
    }


}
