/*
 * Prices resource shortfalls in diamonds using tiered rates from the diamond table. The
 * constructor copies each table row into parallel arrays, one array per column, so index i of
 * every array describes the same tier. GetNeedDiamondOneSource finds the tier whose range holds
 * the shortfall and converts it. GetNeedDiamondMultipleSources adds up that price for each
 * resource the player lacks.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class DiamondManeger : Singleton<DiamondManeger>
{
	//数据
	private long[] goldmin;
	private long[] goldmax;
	private float[] goldValue;
	
	private long[] woodmin;
	private long[] woodmax;
	private float[] woodValue;
	
	private long[] crystalmin;
	private long[] crystalmax;
	private float[] crystalValue;
	
	private long[] timemin;
	private long[] timemax;
	private float[] timeValue;
	
	private long[] stonemin;
	private long[] stonemax;
	private float[] stoneValue;
	
	//多少资源可换1锭钻石
	private float[] transgold;
	private float[] transwood;
	private float[] transcrystal;
	private float[] transtime;
	private float[] transstone;
	
	public DiamondManeger()
	{
		List<int> idlist = TableDataManager.GetInstance().diamond.GetIDList();
		int count = idlist.Count;
		goldmin = new long[count];
		goldmax = new long[count];
		goldValue = new float[count];
		woodmin = new long[count];
		woodmax = new long[count];
		woodValue = new float[count];
		crystalmin = new long[count];
		crystalmax = new long[count];
		crystalValue = new float[count];
		timemin = new long[count];
		timemax = new long[count];
		timeValue = new float[count];
		stonemin = new long[count];
		stonemax = new long[count];
		stoneValue = new float[count];
		transgold = new float[count];
		transwood = new float[count];
		transcrystal = new float[count];
		transtime = new float[count];
		transstone = new float[count];
		// Tiers keep the table's id order, which matters because GetIndex takes the first range
		// that fits.
		for(int i = 0;i < count;i++)
		{
			goldmin[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"goldmin");
			goldmax[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"goldmax");
			goldValue[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"goldvalue");
			woodmin[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"woodmin");
			woodmax[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"woodmax");
			woodValue[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"woodvalue");
			crystalmin[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"crystalmin");
			crystalmax[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"crystalmax");
			crystalValue[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"crystalvalue");
			timemin[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"timemin");
			timemax[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"timemax");
			timeValue[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"timevalue");
			stonemin[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"stonemin");
			stonemax[i] = TableDataManager.GetInstance().diamond.GetInt(idlist[i],"stonemax");
			stoneValue[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"stonevalue");
			transgold[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"transgold");
			transwood[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"transwood");
			transcrystal[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"transcrystal");
			transtime[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"transtime");
			transstone[i] = TableDataManager.GetInstance().diamond.GetFloat(idlist[i],"transstone");
		}
	}
	
	/// <summary>
	/// 获取一种资源所需钻石,仅用于单一资源升级和修建建筑所需钻石
	/// </summary>
	/// <returns>The need diamond.</returns>
	/// <param name="count">Count.</param>
	/// <param name="type">Type.</param>
	public int GetNeedDiamondOneSource(int count,SourceType type)
	{
		//资源所需的钻石数
		int ret = 0;
		// Price = ceil((count - tier min) / resource per diamond + tier base value). For example,
		// min 1000, rate 100, value 5 and count 1250 give ceil(2.5 + 5) = 8.
		if(type == SourceType.Gold)
		{
			//需要的金币
			int index = GetIndex(count,goldmin,goldmax);
			//需要的基础锭数基础值  
			float needDiamndsWithoutBonus = (count - goldmin[index])/transgold[index];
			//需要的奖励钻石个数
			ret = Mathf.CeilToInt(needDiamndsWithoutBonus + goldValue[index]);
			return ret;
		}
		// Obsidian is priced from the crystal columns.
		if(type == SourceType.Obsidian)
		{
			//黑耀石
			int index = GetIndex(count,crystalmin,crystalmax);
			//需要的基础锭数基础值  
			float needDiamndsWithoutBonus = (count - crystalmin[index])/transcrystal[index];
			//需要的奖励钻石个数
			ret = Mathf.CeilToInt(needDiamndsWithoutBonus + crystalValue[index]);
			return ret;
		}
		if(type == SourceType.Time)
		{
			//时间
			int index = GetIndex(count,timemin,timemax);
			//需要的基础锭数基础值  
			float needDiamndsWithoutBonus = (count - timemin[index])/transtime[index];
			//需要的奖励钻石个数
			ret = Mathf.CeilToInt(needDiamndsWithoutBonus + timeValue[index]);
			return ret;
		}
		if(type == SourceType.Wood)
		{
			//木材
			int index = GetIndex(count,woodmin,woodmax);
			//需要的基础锭数基础值  
			float needDiamndsWithoutBonus = (count - woodmin[index])/transwood[index];
			//需要的奖励钻石个数
			ret = Mathf.CeilToInt(needDiamndsWithoutBonus + woodValue[index]);
			return ret;
		}
		if(type == SourceType.Stone)
		{
			//石头
			int index = GetIndex(count,stonemin,stonemax);
			//需要的基础锭数基础值  
			float needDiamndsWithoutBonus = (count - stonemin[index])/transstone[index];
			//需要的奖励钻石个数
			ret = Mathf.CeilToInt(needDiamndsWithoutBonus + stoneValue[index]);
			return ret;
		}
		// Any other SourceType costs 0 diamonds.
		return ret;
	}
	
	/// <summary>
	/// 用于确定资源所处的索引范围
	/// </summary>
	/// <param name="count">资源数量</param>
	/// <param name="array01">最小值数组</param>
	/// <param name="array02">最大值数组</param>
	private int GetIndex(long count,long[] array01,long[] array02)
	{
		// Falls back to tier 0 when no inclusive min..max range holds count.
		int ret = 0;
		for(int i = 0;i < array01.Length;i++)
		{
			if(count >= array01[i] && count <= array02[i])
			{
				ret = i;
				break;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// 计算多种资源的钻石个数,包含升级建筑时的
	/// </summary>
	/// <returns>The need diamond.</returns>
	/// <param name="needSourceTypes">资源类型数组</param>
	/// <param name="needSourceNumbers">所需资源数数组</param>
    /// <param name="useNum">使用钻石倍数</param>
	public int GetNeedDiamondMultipleSources(int[] needSourceTypes,int[] needSourceNumbers,int useNum = 1)
	{
		int ret = 0;
		// needSourceTypes and needSourceNumbers are parallel arrays; the loop runs over the length
		// of the types array.
		for(int i = 0;i < needSourceTypes.Length;i++)
		{
			//当前资源数,计算差值
			int currentNumber = PlayerManager.GetInstance().GetMoney((SourceType)needSourceTypes[i]) - needSourceNumbers[i];
			// Only a shortfall costs diamonds: needing 500 gold while holding 300 gives -200,
			// which is flipped to 200 and priced on its own.
			if(currentNumber < 0)
			{
				//需要的资源值为负数,说明现有资源不够
				currentNumber = 0 - currentNumber;
				// Each resource's price is already rounded up before it joins the sum.
				ret += GetInstance().GetNeedDiamondOneSource(currentNumber,(SourceType)needSourceTypes[i]);
			}
		}
        // useNum, which defaults to 1, multiplies the summed price.
        return ret * useNum;
	}

	public override void OnUninitSingleton()
	{
	}
}
