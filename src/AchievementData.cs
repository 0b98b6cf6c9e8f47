/*
 * Plain data record pairing an id with a data id.
 */
using UnityEngine;

public class AchievementData
{
    public int id;
    public int dataID;

    public AchievementData()
    {
    }
}
