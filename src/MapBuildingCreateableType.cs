using UnityEngine;

/// <summary>
/// 地图编辑器建筑可创建类型
/// </summary>
public enum MapBuildingCreateableType
{
    /// <summary>
    /// 箭塔
    /// </summary>
    JianTa = 1,
    /// <summary>
    /// 图书车
    /// </summary>
    TuShiChe = 2,
    /// <summary>
    /// 巨弩塔
    /// </summary>
    JuNuTa = 3,
    /// <summary>
    /// 闪电塔
    /// </summary>
    ShanDianTa = 4,
    /// <summary>
    /// 法师塔
    /// </summary>
    FaShiTa = 5,
    /// <summary>
    /// 兵塔
    /// </summary>
    BingTa = 6,
    /// <summary>
    /// 兵营
    /// </summary>
    BingYing = 7,
    /// <summary>
    /// 其实大厅
    /// </summary>
    QiShiDaTing = 8,
    /// <summary>
    /// 铁匠铺
    /// </summary>
    TieJiangPu = 9,
    /// <summary>
    /// 内政大厅
    /// </summary>
    NeiZhengDaTing = 10,
    /// <summary>
    /// 慧图石
    /// </summary>
    HuiTuShi = 11,
    /// <summary>
    /// 学士塔
    /// </summary>
    XueShiTa = 12,
    /// <summary>
    /// 探险学会
    /// </summary>
    TanXianXueHui = 13,
    /// <summary>
    /// 火焰塔
    /// </summary>
    HUOYANTA = 14,
    /// <summary>
    /// 地雷类陷阱
    /// </summary>
    DiLeiXianJing = 15,
    /// <summary>
    /// 定身陷阱
    /// </summary>
    DingShenXianJing = 16,
    /// <summary>
    /// 嘲讽陷阱
    /// </summary>
    ChaoFengXianJing = 17,
    /// <summary>
    /// 召唤陷阱
    /// </summary>
    ZhaoHuanXianJing = 18,
    /// <summary>
    /// 减益陷阱
    /// </summary>
    DEBUFF_XIANJING = 19,
    /// <summary>
    /// 攻击雕像
    /// </summary>
    GongJiDiaoXiang = 20,
    /// <summary>
    /// 物理防御雕像
    /// </summary>
    WULI_FANGYU_DiaoXiang = 21,
    /// <summary>
    /// 魔法防御雕像
    /// </summary>
    MOFA_FANGYU_Diaoxiang = 22,
    /// <summary>
    /// 生命雕像
    /// </summary>
    ShengMingDiaoxiang = 23,
    /// <summary>
    /// 恢复雕像
    /// </summary>
    HuiFuDiaoxiang = 24,
    /// <summary>
    /// 主基地
    /// </summary>
    ZhuJidi = 25,
    /// <summary>
    ///酒馆 
    /// </summary>
    JiuGuan = 26,
    /// <summary>
    /// 龙血
    /// </summary>
    LongXue = 27,
    /// <summary>
    /// 国库
    /// </summary>
    EXCHEQUER = 28,
    /// <summary>
    /// 建造木材库
    /// </summary>
    TIMBER_LIBRARY = 29,
    /// <summary>
    /// 建造石矿库
    /// </summary>
    STONE_STOREHOUSE = 30,
    /// <summary>
    /// 建造晶矿库
    /// </summary>
    CRYSTAL_LIBRARY = 31,

    /// <summary>
    /// 陷阱与雕像的范围：Trap1..Trap10 are the ten trap and statue kinds (15–24); the statues
    /// (totems) run from Totem to ResourceCollectionPre (20–24).
    /// </summary>
    Trap1 = DiLeiXianJing,
    Trap10 = HuiFuDiaoxiang,
    Totem = GongJiDiaoXiang,
    ResourceCollectionPre = HuiFuDiaoxiang,

    /// <summary>
    /// No member is 0, so the default names no building. All values are explicit, so reordering
    /// members does not renumber them. BUILDINGEDITOR at 101 sits apart from the building kinds
    /// 1–31.
    /// </summary>
    BUILDINGEDITOR = 101,
}
