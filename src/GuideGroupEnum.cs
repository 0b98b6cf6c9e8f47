/// <summary>
/// 新手引导的组枚举
/// </summary>
public enum GuideGroupEnum
{
    /// <summary>
    /// -1 means no guide group; every real group has a positive id.
    /// </summary>
    None = -1,
    BuildJianTa = 1010,
    ShowDefenceFight = 1011,
    BuildQiShiDaTing = 1020,
    ExplorePub = 1030,
    SetAllBattle = 1040,
    UpLevelBaseTo2 = 1050,
    BuildRsBuild = 1060,
    UpLevelJinKuang = 1070,
    BuildHuiTuShi = 1080,
    UpHeroLevel = 1090,
    GetAchievement = 1100,
    ChoosePlayerPhoto = 1110,
    UpHeroSkill = 1115,
    UpHeroGrade = 1116,
    UpLevelBaseTo3 = 1120,
    DragonsUnlock = 1130,
    BuildJinKu = 1162,
    BuildMuCaiKu = 1164,
    ShowFight = 2010,
    Mission1_1 = 2020,
    UnlockJinKuang = 2040,
    UnlockCloud = 2050,
    EnterMap = 9001,
    EnterBase = 9002,
    /// <summary>
    /// 101 lies outside the 1010–1181 and 2010–2050 ranges the other groups use, as do 9001 and
    /// 9002.
    /// </summary>
    FaceBookShow = 101,
    FaceBookMache = 1180,
    GuideEnd = 1181,
}
