/*
 * Keeps achievement records in a dictionary keyed by int id and serves them to callers as the
 * whole map or one entry by id.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Common.Base;

public class AchievementManager : Singleton<AchievementManager> {
    //成就集合
    private Dictionary<int, AchievementData> mAchievementList;
    //成就id集合
    public List<int> IDlist;

    public AchievementManager() {
        mAchievementList = new Dictionary<int, AchievementData>();
    }

    /// <summary>
    /// Returns the internal dictionary itself, so callers' edits change the manager's state.
    /// </summary>
    public Dictionary<int, AchievementData> GetAchievements() {
        return mAchievementList;
    }

    /// <summary>
    /// Gives null for an unknown id instead of throwing.
    /// </summary>
    public AchievementData GetAchievement(int id) {
        if (mAchievementList.ContainsKey(id)) {
            return mAchievementList[id];
        }
        return null;
    }
}
