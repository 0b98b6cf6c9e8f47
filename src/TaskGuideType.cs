/// <summary>
/// 新引导
/// </summary>
public enum TaskGuideType
{
    /// <summary>
    /// Non is -1; real ids sit in blocks of hundreds, for example Building 101 and Building_Upgrade
    /// 102 share the 100 block.
    /// </summary>
    Non = -1,
    Building = 101,
    Building_Upgrade = 102,
    Hero = 201,
    Add_Friend = 301,
    Trap_Totem = 401,
    Resource_Upgrade = 501,
    Treasure_Upgrade = 601,
    Tavern_Recruit = 701,
    Captain = 801,
    Registration = 901,
    /// <summary>
    /// The combat entries run from 1001 to 1004 within the 1000 block.
    /// </summary>
    Combat_Pve = 1001,
    Combat_Iron_Throne = 1002,
    Combat_Reward = 1003,
    Combat_Defense = 1004,
}
/// <summary>
/// 思维导图新引导
/// </summary>
public enum TaskGuideType2
{
    Open_Building_Level_Up = 0,
    Open_Building_Check = 1,
    Move_Steel_Throne = 2,
    Offer_A_Reward = 3,
    Combat_Defense = 4

}
