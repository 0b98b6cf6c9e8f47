/// <summary>
/// Values start at 1, so 0 names no attribute. After BaoWuShuLiang = 22 the values count on
/// implicitly: XianJingDengJi is 23, RESOURCE_CAPACITY 28 and DiaoXiangBaiFangShuLiang 29. The
/// explicit 17 on YingXiongDengJi matches the implicit count, so a member inserted before it would
/// give two names the value 17.
/// </summary>
public enum BuildAttributeType
{

    /// <summary>
    /// 生命
    /// </summary>
    ShengMing = 1,
    /// <summary>
    /// 防御
    /// </summary>
    FangYu,
    /// <summary>
    /// 魔抗
    /// </summary>
    MoKang,
    /// <summary>
    /// 攻击
    /// </summary>
    GongJi,
    /// <summary>
    /// 攻速
    /// </summary>
    GongSu,
    /// <summary>
    /// 射程
    /// </summary>
    SheCheng,
    /// <summary>
    /// 移速
    /// </summary>
    YiSu,
    /// <summary>
    /// 通帅力
    /// </summary>
    TongShuaiLi,
    /// <summary>
    /// 建造花费
    /// </summary>
    JianZaoHuaFei,
    /// <summary>
    /// 触发范围
    /// </summary>
    ChuFaFanWei,
    /// <summary>
    /// 作用范围
    /// </summary>
    ZuoYongFanWei,
    /// <summary>
    /// 附加效果
    /// </summary>
    FuJiaXiaoGuo,
    /// <summary>
    /// 作用时间
    /// </summary>
    ZuoYongShiJian,
    /// <summary>
    /// 召唤物攻击
    /// </summary>
    ZhaoHuanWuGongJi,
    /// <summary>
    /// 召唤物血量
    /// </summary>
    ZhaoHuanWuXueLiang,
    /// <summary>
    /// 召唤物防御
    /// </summary>
    ZhaoHuanWuFangYu,
    /// <summary>
    /// 英雄等级
    /// </summary>
    YingXiongDengJi = 17,
    /// <summary>
    /// 英雄升级属性
    /// </summary>
    YingXiongSLSX = 18,
    /// <summary>
    /// 可上阵英雄数量
    /// </summary>
    KeShangZhenYingXiong = 19,
    /// <summary>
    /// 资源点等级
    /// </summary>
    ZiYuanDianDengJi = 20,
    /// <summary>
    /// 宝物等级
    /// </summary>
    BaoWuDengJi = 21,
    /// <summary>
    /// 装备数量
    /// </summary>
    BaoWuShuLiang = 22,
    /// <summary>
    /// 陷阱等级
    /// </summary>
    XianJingDengJi,
    /// <summary>
    /// 可摆放陷阱数量
    /// </summary>
    XianjingBaiFangShuLiang,
    /// <summary>
    /// 区域开放
    /// </summary>
    QuYuKaiFang,
    /// <summary>
    /// 驻扎士兵上限
    /// </summary>
    ZhuZhaShiBingShangXian,
    /// <summary>
    /// 同时可携带陷阱数量
    /// </summary>
    XianJingXieDaiShuLiang,
    /// <summary>
    /// 资源上限
    /// </summary>
    RESOURCE_CAPACITY,
    /// <summary>
    /// 驻扎图腾上限
    /// </summary>
    DiaoXiangBaiFangShuLiang,
    /// <summary>
    /// The attribute rows of the building upgrade panel (MainBaseBuildingUpgrade). They follow
    /// DiaoXiangBaiFangShuLiang, from 30 on.
    /// </summary>
    Damage,
    DamagePerSec,
    IncreaseFrequency,
    ArmorReduce,
    DeathTrgRange,
    SwitchTargetProbabilty,
    SummonDamage,
    SummonHP,
    SummonNum,
    XianJingRange,
    Range,
}
