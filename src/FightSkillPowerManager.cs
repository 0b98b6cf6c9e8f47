/*
 * Tracks the fight's skill power points and per-skill use counts. InitSkillPower stores the fight
 * UI and adds a starting value from the building table. Add, Sub and Set then update the UI text
 * and broadcast SKILL_POWER_VALUE_CHANGE. Add and Sub broadcast the old value, while Set
 * broadcasts the new one. A skill's uses are counted only after AddUseSkillCountInfo has
 * registered it.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

public class FightSkillPowerManager : MonoSceneSingleton<FightSkillPowerManager>
{
    private int mCurrentSkillPower = 0;

    private UIFight mUIFight = null;

    private Dictionary<int, int> mSkillUseCount = new Dictionary<int, int>();


    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// 初始化技能
    /// </summary>
    /// <param name="uiFight"></param>
    public void InitSkillPower(UIFight uiFight)
    {
        mUIFight = uiFight;

        var bachelorTowerID = PlayerData.GetInstance().GetBachelorTowerID();
        if (bachelorTowerID == 0)//没有开启
        {
            int tmpdefaultID = 60501;//默认的部队上阵技能
            bachelorTowerID = tmpdefaultID;
        }

        // Uses the row's heroslots array and takes its second entry as the starting power.
        int[] towerTypeValue = TableDataManager.GetInstance().buildingsTable.GetIntArray(bachelorTowerID, "heroslots");

        // With fewer than two entries, the power is left unchanged.
        if (towerTypeValue.Length >= 2)
        {
            // Adds rather than assigns, so the result builds on whatever mCurrentSkillPower
            // already holds.
            mCurrentSkillPower += towerTypeValue[1];
        }
    }

    public int GetCurSkillPower()
    {
        return mCurrentSkillPower;
    }

    /// <summary>
    /// 增加当前技能点
    /// </summary>
    /// <param name="addValue"></param>
    public void AddCurSkillPower(int addValue, ESkillPowerAddType addType = ESkillPowerAddType.NONE)
    {
        int oldSkillPower = mCurrentSkillPower;
        mCurrentSkillPower += addValue;

        if (mUIFight != null)
        {
            mUIFight.SkillPowerPoint.text = mCurrentSkillPower.ToString();
        }

        // Listeners receive the value before the change; the new value is available from
        // GetCurSkillPower.
        Messenger.Broadcast("SKILL_POWER_VALUE_CHANGE", oldSkillPower);

        if (addType == ESkillPowerAddType.BUILDING_DESTROY && mUIFight != null)//如果是摧毁建筑需要技能点跳跃
        {
            mUIFight.SkillPowerPointTextDoMove();
        }
    }

    public void SetCurSkillPower(int addValue)
    {
        mCurrentSkillPower = addValue;

        if (mUIFight != null)
        {
            mUIFight.SkillPowerPoint.text = mCurrentSkillPower.ToString();
        }

        // Unlike Add and Sub, this broadcasts the new value.
        Messenger.Broadcast("SKILL_POWER_VALUE_CHANGE", mCurrentSkillPower);
    }

    /// <summary>
    /// 减少当前技能点
    /// </summary>
    /// <param name="subValue"></param>
    public void SubCurSkillPower(int subValue)
    {
        int oldSkillPower = mCurrentSkillPower;
        mCurrentSkillPower -= subValue;
        // Clamped at 0. For example, power 3 minus 5 gives 0, and 3 is broadcast as the old value.
        mCurrentSkillPower = Mathf.Max(0, mCurrentSkillPower);
        if (mUIFight != null)
        {
            mUIFight.SkillPowerPoint.text = mCurrentSkillPower.ToString();
        }
        Messenger.Broadcast("SKILL_POWER_VALUE_CHANGE", oldSkillPower);
    }

    /// <summary>
    /// 界面显示技能点
    /// </summary>
    /// <param name="skillID"></param>
    /// <param name="powerPoint"></param>
    public void SetUISkillPower(int skillID,int powerPoint)
    {
        if(mUIFight == null)
        {
            return;
        }
    
        // skillID is used as an index into SkillButtons. IDs at or past its length are ignored.
        if(skillID >= mUIFight.SkillButtons.Length)
        {
            return;
        }

        //界面显示技能点
        mUIFight.SkillButtons[skillID].GetComponent<FightSkillPanel>().SetNeedPowerPointTextValue(powerPoint);
    }

    //增加技能使用次数
    public void AddSkillUseCount(int skillID)
    {
        // Unregistered skills are not counted, so AddUseSkillCountInfo must come first.
        if (!mSkillUseCount.ContainsKey(skillID))
        {
            return;
        }
        mSkillUseCount[skillID]++;
    }

    //获得指定技能使用次数
    public int GetSkillUseCount(int skillID)
    {
        if (!mSkillUseCount.ContainsKey(skillID))
            return 0;

        return mSkillUseCount[skillID];
    }
    //增加使用技能记录
    public void AddUseSkillCountInfo(int skillID)
    {
        // Registering again keeps the existing count. A new entry starts at 0.
        if (mSkillUseCount.ContainsKey(skillID))
            return;

        mSkillUseCount.Add(skillID, 0);
    }
    //清理技能使用次数队列
    public void ClearAllUseSkillCount()
    {
        mSkillUseCount.Clear();
    }
}
