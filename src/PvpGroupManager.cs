/*
 * Holds group PVP ranking state for the client. SetRankData replaces a player dictionary keyed by
 * guid, and GetSortList copies it into a list ordered by Contrast. GetGroupDataByRank reads that
 * list by zero-based position, so it reflects the order from the most recent GetSortList call.
 * Cooldown, power and self-ranking values are plain stored fields.
 */
using UnityEngine;
using Common.Base;
using System.Collections.Generic;

public class PvpGroupManager : Singleton<PvpGroupManager> {
	private int mCD = 0;
	private int power = 0;
	public GroupUserData myRank;
	
	private Dictionary<ulong, GroupUserData> mRankDataDic = new Dictionary<ulong, GroupUserData>();
	private List<GroupUserData> mSortList = new List<GroupUserData>();
	
	
	public int BuyPower { get; set; }
	
	public int SelfMark { get; set; }
	
	public int SelfHonor { get; set; }
	
	public int YestertodayRang {get;set;}
	
	public int GroupType {get;set;}
	
	public int IsGetBox {get;set;}

	public ulong CD {get;set;}

	public bool IsOpen{ get; set; }

	public void SetPower(int pow)
	{
		power = pow;
	}

	public int GetPower()
	{
		return power;
	}

	public List<GroupUserData> GetSortList() {
		mSortList.Clear();
		mSortList.AddRange(mRankDataDic.Values);
		
		// Exchange sort: each position j swaps with any later entry that should precede it. The
		// result is score descending, then time ascending, then guid ascending.
		for (int j = 0; j < mSortList.Count - 1; j++) {
			for (int i = j+1; i < mSortList.Count; i ++) {
				if(mSortList[j].Contrast(mSortList[i])) {
					GroupUserData temp = mSortList[j];
					mSortList[j] = mSortList[i];
					mSortList[i] = temp;
				}
			}
		}
		
		return mSortList;
	}
	
	public GroupUserData GetGroupDataByRank(int rank) {
		// Indexes the list built by the last GetSortList; a rank at or past its count returns
		// null.
		if(rank >= mSortList.Count) {
			return null;
		} else {
			return(mSortList[rank]);
		}
	}
	
	public void SetRankData(List<NetProto.msg_throne_user> userlist) {
		mRankDataDic.Clear();
		for (int i = 0; i < userlist.Count; i++) {
			GroupUserData info = new GroupUserData();
			info.guid = userlist[i].guid;
			info.level = (int)userlist[i].lv;
			info.name = userlist[i].name;
			info.IconNum = (int)userlist[i].photo;
			info.integralnum = (int)userlist[i].score;
			info.time = userlist[i].scoretm;
			info.trophyNum = (int)userlist[i].cup;
			// A repeated guid overwrites the earlier entry, so each player appears once.
			mRankDataDic[info.guid] = info;
		}
	}
	
	public void SetPvpCDTime(int cd) {
		mCD = cd;
	}
	
	public int GetPvpCDTime() {
		return mCD;
	}
	
	
}

public class GroupUserData {
	public ulong guid;
	public int integralnum;
	public int trophyNum;
	public int level;
	public int IconNum;
	public uint time;
	public string name;
	public string guildName;
	public int rank = -1;

	/// <summary>
	/// Returns true when this entry belongs after other. Example: with equal scores of 100 and
	/// times 50 and 40, the player with time 40 comes first.
	/// </summary>
	public bool Contrast(GroupUserData other) {
		if(this.integralnum == other.integralnum) {
			if(this.time == other.time)
			{
				if(this.guid == other.guid)
					return true;
				else
					return this.guid > other.guid;
			}
			else{
				return this.time > other.time;
			}
		} else {
			return this.integralnum < other.integralnum;
		}
		
	}
}
