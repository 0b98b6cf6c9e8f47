/*
 * Static UI helpers that turn game data into display text, sprite names and popup entries.
 * Quality, hero-type and resource values map through fixed switches to sprite names, Lang strings
 * or Unity rich-text color tags. Building attributes get a label, a value and an icon from three
 * parallel switches over the same BuildAttributeType cases. Those switches read the shared tables
 * reached through Singleton<TableDataManager>. GetDataQueue merges several kinds of server reward
 * lists by id into one queue of GetObj entries. The only stored state is mTypeDic, which
 * GetTypeArr builds on its first call and reuses afterwards.
 */
#region using

using System;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;

#endregion

/// <summary>
/// Holds only static members; apart from mTypeDic every method works from its arguments and the
/// singleton tables alone.
/// </summary>
public class UIHellper
{
    /// <summary>
    /// Maps a building type to its blueprint types. It stays null until the first GetTypeArr call,
    /// which creates it and fills it through InitType; nothing in the class removes entries
    /// afterwards.
    /// </summary>
    private static Dictionary<MapBuildingCreateableType, int[]> mTypeDic;

    /// <summary>
    ///     获得底图名称根据品质
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetSpriteKuangOnePixNameDependOnGrade(QualityEnum grade)
    {
        // NONE and WHITE share sprite 00, and each higher quality takes the next two-digit suffix,
        // up to GOLD at 06. A QualityEnum value outside these cases falls through and returns
        // string.Empty, so the caller gets no sprite name rather than an exception.
        var str = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                str = "hero_quality00";
                break;
            case QualityEnum.GREEN_QUALITY:
                str = "hero_quality01";
                break;
            case QualityEnum.BLUE_QUALITY:
                str = "hero_quality02";

                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                str = "hero_quality03";
                break;
            case QualityEnum.PURPLE_QUALITY:
                str = "hero_quality04";
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                str = "hero_quality05";
                break;
            case QualityEnum.GOLD_QUALITY:
                str = "hero_quality06";
                break;
        }

        return str;
    }

    public static string GetSpriteKuangTwoPixNameDependOnGrade(QualityEnum grade)
    {
        // Uses the same quality order as the hero_quality sprites but draws from the hero_pinzhi
        // family. Unlisted values again give string.Empty.
        var str = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                str = "hero_pinzhi00";
                break;
            case QualityEnum.GREEN_QUALITY:
                str = "hero_pinzhi01";
                break;
            case QualityEnum.BLUE_QUALITY:
                str = "hero_pinzhi02";

                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                str = "hero_pinzhi03";
                break;
            case QualityEnum.PURPLE_QUALITY:
                str = "hero_pinzhi04";
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                str = "hero_pinzhi05";
                break;
            case QualityEnum.GOLD_QUALITY:
                str = "hero_pinzhi06";
                break;
        }

        return str;
    }
    /// <summary>
    ///     获得字符串品质名称根据品质不带颜色
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetStrQualityNameOnGradeForNoColor(QualityEnum grade)
    {
        // Gives the quality name without color markup. NONE and WHITE share one Lang id, and the
        // ids rise by one per quality step, from 211520 for WHITE to 211526 for GOLD. Unlisted
        // qualities return string.Empty.
        var str = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                str = Lang.GetUIString(211520);
                break;
            case QualityEnum.GREEN_QUALITY:
                str = Lang.GetUIString(211521);
                break;
            case QualityEnum.BLUE_QUALITY:
                str = Lang.GetUIString(211522);
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                str = Lang.GetUIString(211523);
                break;
            case QualityEnum.PURPLE_QUALITY:
                str = Lang.GetUIString(211524);
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                str = Lang.GetUIString(211525);
                break;
            case QualityEnum.GOLD_QUALITY:
                str = Lang.GetUIString(211526);
                break;
        }

        return str;
    }

    /// <summary>
    ///     获得王座防守阶段描述
    /// </summary>
    public static string GetKingDefenseDifficult(int difficultID)
    {
        // Only difficulty ids 1 to 4 have text. Zero, negatives and anything above 4 return
        // string.Empty instead of throwing.
        switch (difficultID)
        {
            case 1:
                return Lang.GetUIString(15236);
            case 2:
                return Lang.GetUIString(15237);
            case 3:
                return Lang.GetUIString(15238);
            case 4:
                return Lang.GetUIString(15239);
            default:
                return string.Empty;
        }
    }
    /// <summary>
    ///     获得字符串品质名称根据品质
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public static string GetStrQualityNameOnGrade(QualityEnum grade)
    {
        // Follows the same quality order as GetStrQualityNameOnGradeForNoColor but reads the
        // 211502–211508 block, with NONE and WHITE again sharing the first id. Unlisted qualities
        // return string.Empty.
        var str = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:
                str = Lang.GetUIString(211502);
                break;
            case QualityEnum.GREEN_QUALITY:
                str = Lang.GetUIString(211503);
                break;
            case QualityEnum.BLUE_QUALITY:
                str = Lang.GetUIString(211504);
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                str = Lang.GetUIString(211505);
                break;
            case QualityEnum.PURPLE_QUALITY:
                str = Lang.GetUIString(211506);
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                str = Lang.GetUIString(211507);
                break;
            case QualityEnum.GOLD_QUALITY:
                str = Lang.GetUIString(211508);
                break;
        }

        return str;
    }

    /// <summary>
    ///     获得图片根据英雄类型
    /// </summary>
    /// <param name="type"></param>
    public static string GetSpriteNameDependOnHeroType(int type)
    {
        // Types 1 to 5 map to the five class sprites. Any other value is logged through GLogger
        // and the empty string is returned, so a wrong type shows no icon instead of failing.
        var str = string.Empty;
        switch (type)
        {
            case 1:
                str = "hero_warrior";
                break;
            case 2:
                str = "hero_archer";
                break;
            case 3:
                str = "hero_tank";
                break;
            case 4:
                str = "hero_knight";
                break;
            case 5:
                str = "hero_warlock";
                break;
            default:
                Common.Base.GLogger.Log("You Put A wrong HeroGrade");
                break;
        }

        return str;
    }

    /// <summary>
    ///     获得字符串根据英雄类型
    /// </summary>
    /// <param name="type"></param>
    public static string GetStrNameDependOnHeroType(int type)
    {
        // Uses the same 1–5 type range as GetSpriteNameDependOnHeroType and returns Lang ids
        // 11422–11426 in order. Other values are logged and give string.Empty.
        var str = string.Empty;
        switch (type)
        {
            case 1:
                str = Lang.GetUIString(11422);
                break;
            case 2:
                str = Lang.GetUIString(11423);
                break;
            case 3:
                str = Lang.GetUIString(11424);
                break;
            case 4:
                str = Lang.GetUIString(11425);
                break;
            case 5:
                str = Lang.GetUIString(11426);
                break;
            default:
                GLogger.Log("You Put A wrong HeroGrade");
                break;
        }

        return str;
    }

    /// <summary>
    ///     获得字符串根据资源ID
    /// </summary>
    public static string GetSpriteNameDependOnSource(int sourseId)
    {
        // Reads the icon column of the resource table. HasId guards the read, so an unknown
        // resource id yields string.Empty rather than a lookup on a missing row.
        var str = string.Empty;
        var table = Singleton<TableDataManager>.GetInstance().resource;
        if (table.HasId(sourseId))
        {
            str = table.GetString(sourseId, "icon");
        }

        return str;
    }

    public static string GetSpriteNameDependOnSourceBg(int sourseId)
    {
        // Applies the same HasId guard as GetSpriteNameDependOnSource but reads icon_bg.
        // GetDataQueue also uses that column for reward icons.
        var str = string.Empty;
        var table = Singleton<TableDataManager>.GetInstance().resource;
        if (table.HasId(sourseId))
        {
            str = table.GetString(sourseId, "icon_bg");
        }

        return str;
    }

    /// <summary>
    ///     获得颜色文字静态方法，集中处理ui显示中的颜色问题
    ///     目前调用方式为字符拼接然后使用
    /// </summary>
    /// <param name="grade">品质颜色</param>
    /// <param name="from">原文本</param>
    /// <returns>带颜色代码的文本</returns>
    public static string GetColorStringByGrade(QualityEnum grade, string from)
    {
        // Wraps the text in a Unity rich-text color tag whose hex is RRGGBBAA with full alpha. For
        // example, GREEN with "Sword" gives <color=#12FF00FF>Sword</color>. A quality not in the
        // switch returns string.Empty, dropping the text rather than returning it uncolored.
        var str = string.Empty;
        switch (grade)
        {
            case QualityEnum.NONE:
            case QualityEnum.WHITE_QUALITY:

                str = string.Format("<color=#FFFFFFFF>{0}</color>", from);

                break;
            case QualityEnum.GREEN_QUALITY:
                str = string.Format("<color=#12FF00FF>{0}</color>", from);
                break;
            case QualityEnum.BLUE_QUALITY:
                str = string.Format("<color=#0084FFFF>{0}</color>", from);
                break;
            case QualityEnum.BLUE_PLUS_QUALITY:
                str = string.Format("<color=#CC00FFFF>{0}</color>", from);
                break;
            case QualityEnum.PURPLE_QUALITY:
                str = string.Format("<color=#FFE400FF>{0}</color>", from);
                break;
            case QualityEnum.PURPLE_PLUS_QUALITY:
                str = string.Format("<color=#FF7E00FF>{0}</color>", from);
                break;
            case QualityEnum.GOLD_QUALITY:
                str = string.Format("<color=#FF0000FF>{0}</color>", from);
                break;
        }

        return str;
    }

    /// <summary>
    ///     读本地表获得显示属性名称通过类型
    /// </summary>
    /// <returns>The show name by type.</returns>
    /// <param name="type">Type.</param>
    public static string GetShowNameByType(BuildAttributeType type, MapBuilding data)
    {
        // Gives the label of an attribute row; GetShowValuesByBuildData gives its value and
        // GetShowIconByType its icon. Most cases are fixed Lang ids, and data is read only for
        // FuJiaXiaoGuo. An attribute not listed returns string.Empty.
        var str = string.Empty;
        switch (type)
        {
            case BuildAttributeType.ShengMing:
                str = Lang.GetUIString(15451);
                break;
            case BuildAttributeType.FangYu:
                str = Lang.GetUIString(15452);
                break;
            case BuildAttributeType.MoKang:
                str = Lang.GetUIString(15453);
                break;
            case BuildAttributeType.GongJi:
                str = Lang.GetUIString(15454);
                break;
            case BuildAttributeType.GongSu:
                str = Lang.GetUIString(15455);
                break;
            case BuildAttributeType.SheCheng:
                str = Lang.GetUIString(15456);
                break;
            case BuildAttributeType.YiSu:
                str = Lang.GetUIString(15457);
                break;
            case BuildAttributeType.TongShuaiLi:
                str = Lang.GetUIString(15458);
                break;
            case BuildAttributeType.JianZaoHuaFei:
                str = Lang.GetUIString(15459);
                break;
            case BuildAttributeType.ChuFaFanWei:
                str = Lang.GetUIString(15460);
                break;
            case BuildAttributeType.ZuoYongFanWei:
                str = Lang.GetUIString(15462);
                break;
            case BuildAttributeType.FuJiaXiaoGuo:
                // The cast requires data to be a TrapAndStatueBase, and any other MapBuilding
                // throws InvalidCastException here. The impact id is taken from Impacts at the
                // building's Quality. Its statelogic column becomes the BuffType that
                // GetShowNameByBuffType turns into text.
                var data1 = (TrapAndStatueBase)data;
                var impact = data1.Impacts[data1.Quality];
                var buffType =
                    Singleton<TableDataManager>.GetInstance().impactsTable.GetInt(impact, "statelogic");
                str = GetShowNameByBuffType((BuffType)buffType);
                break;
            case BuildAttributeType.ZuoYongShiJian:
                str = Lang.GetUIString(15463);

                break;
            case BuildAttributeType.ZhaoHuanWuGongJi:
                str = Lang.GetUIString(15464);
                break;
            case BuildAttributeType.ZhaoHuanWuXueLiang:
                str = Lang.GetUIString(15465);
                break;
            case BuildAttributeType.ZhaoHuanWuFangYu:
                str = Lang.GetUIString(15466);
                break;
            case BuildAttributeType.YingXiongDengJi:
                str = Lang.GetUIString(15467);
                break;
            case BuildAttributeType.YingXiongSLSX:
                str = Lang.GetUIString(15468);
                break;
            case BuildAttributeType.KeShangZhenYingXiong:
                str = Lang.GetUIString(15469);
                break;
            case BuildAttributeType.ZiYuanDianDengJi:
                str = Lang.GetUIString(15470);
                break;
            case BuildAttributeType.BaoWuDengJi:
                str = Lang.GetUIString(15471);
                break;
            case BuildAttributeType.BaoWuShuLiang:
                str = Lang.GetUIString(15472);
                break;
            case BuildAttributeType.XianJingDengJi:
                str = Lang.GetUIString(15473);
                break;
            case BuildAttributeType.XianjingBaiFangShuLiang:
                str = Lang.GetUIString(15474);
                break;
            case BuildAttributeType.QuYuKaiFang:
                str = Lang.GetUIString(15475);
                break;

            case BuildAttributeType.ZhuZhaShiBingShangXian:
                str = Lang.GetUIString(15476);
                break;
            case BuildAttributeType.XianJingXieDaiShuLiang:
                str = Lang.GetUIString(15477);
                break;
            case BuildAttributeType.RESOURCE_CAPACITY:
                str = Lang.GetUIString(11343);
                break;
            case BuildAttributeType.DiaoXiangBaiFangShuLiang:
                str = Lang.GetUIString(15479);
                break;
        }

        return str;
    }

    /// <summary>
    /// 通过状态id读表获得参数显示
    /// </summary>
    /// <returns>The buff number by buff identifier.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="data">Data.</param>
    public static string GetBuffNumByBuffId(int id, MapBuilding data)
    {
        // Casts data to TrapAndStatueBase and picks the impact from Impacts at its Quality, the
        // same lookup the name and icon methods use. A non-trap building therefore throws
        // InvalidCastException, and a Quality past the end of Impacts throws
        // IndexOutOfRangeException.
        var str = string.Empty;
        var data1 = (TrapAndStatueBase)data;
        var impact = data1.Impacts[data1.Quality];
        var table = Singleton<TableDataManager>.GetInstance().impactsTable;
        // The statelogic column chooses the output format below. parameter1 is the base value and
        // valuecoffi the per-level growth used by the three formula branches.
        var buffType = (BuffType)table.GetInt(impact, "statelogic");
        var paremeter_1 = table.GetFloat(impact, "parameter1");
        var coffi = table.GetFloat(impact, "valuecoffi");
        var name = table.GetString(impact, "name");
        float value;
        switch (buffType)
        {
            case BuffType.SMSX:
            case BuffType.DQSM:
            case BuffType.HJ:
            case BuffType.GJ:
            case BuffType.YDSD:
            case BuffType.FYJM:
            case BuffType.MK:
            case BuffType.DJSJ:
                // Computes a flat value as parameter1 + valuecoffi × level. Flag and Snare
                // buildings take their level from Util.GetTrapAndTotemLevel and every other type
                // from Util.GetBuildingLevel. For example, parameter1 5, valuecoffi 2 and level 3
                // give 5 + 2 × 3 = 11, shown as "11".
                value = 0;
                if (data.type == MapBuildingType.Flag || data.type == MapBuildingType.Snare)
                {
                    value = paremeter_1 + coffi * Util.GetTrapAndTotemLevel(data.dataId);
                }
                else
                {
                    value = paremeter_1 + coffi * Util.GetBuildingLevel(data.dataId);
                }
                str = string.Format("{0}", value);
                break;
            case BuffType.GJJG:
                // Uses the same level formula, then divides by 1000 and appends a per-second
                // suffix. A computed value of 1500 shows as "1.5/s".
                value = 0;
                if (data.type == MapBuildingType.Flag || data.type == MapBuildingType.Snare) 
                {
                    value = paremeter_1 + coffi * Util.GetTrapAndTotemLevel(data.dataId);
                } else {
                    value = paremeter_1 + coffi * Util.GetBuildingLevel(data.dataId);
                }
                str = string.Format("{0}/s", value / 1000);
                break;
            case BuffType.SMSXBFB:
            case BuffType.GJBFB:
            case BuffType.FYBFB:
            case BuffType.DQSMBFB:
            case BuffType.JS:
            case BuffType.JGJSD:
            case BuffType.JSMBFB:
                // Uses the same formula, reads the result as a fraction and shows it as a percent.
                // A computed 0.25 shows as "25 %", with a space before the sign.
                value = 0;
                if (data.type == MapBuildingType.Flag || data.type == MapBuildingType.Snare)
                {
                    value = paremeter_1 + coffi * Util.GetTrapAndTotemLevel(data.dataId);
                }
                else
                {
                    value = paremeter_1 + coffi * Util.GetBuildingLevel(data.dataId);
                }
                str = string.Format("{0} %", value * 100);
                break;
            case BuffType.GJJL:
            case BuffType.YYSJ:
            case BuffType.BD:
            case BuffType.TZDZ:
            case BuffType.TZYD:
            case BuffType.TZGJ:
                // Timed effects skip the level formula and show the table's time column in
                // seconds, so 2500 becomes "2.5s". The int is widened to float so the division by
                // 1000f keeps the fraction. Any BuffType not listed in this switch returns
                // string.Empty.
                float param = table.GetInt(impact, "time");
                str = string.Format("{0}s", param / 1000f);
                break;
        }

        return str;
    }

    /// <summary>
    /// 通过类型获得显示的对应参数
    /// </summary>
    /// <returns>The show values by build data.</returns>
    /// <param name="type">Type.</param>
    /// <param name="data">Data.</param>
    public static string GetShowValuesByBuildData(BuildAttributeType type, MapBuilding data)
    {
        // Gives the value of an attribute row, switching over the same BuildAttributeType cases as
        // GetShowNameByType and GetShowIconByType. The plain combat stats read live fields of data
        // directly, while trap, summon and capacity stats go through table lookups.
        var str = string.Empty;
        switch (type)
        {
            case BuildAttributeType.ShengMing:
                str = data.attackable.hp.ToString();
                break;
            case BuildAttributeType.FangYu:
                str = data.damage.guard.ToString();
                break;
            case BuildAttributeType.MoKang:
                str = data.damage.magicalDamageDec.ToString();
                break;
            case BuildAttributeType.GongJi:
                str = data.damage.baseDamage.ToString();
                break;
            case BuildAttributeType.GongSu:
                // Divides attackInterval by 1000f, so 1500 shows as "1.5". The float division
                // keeps the fraction that integer division would drop.
                str = (data.tower.attackInterval / 1000f).ToString();
                break;
            case BuildAttributeType.SheCheng:

                break;
            case BuildAttributeType.YiSu:

                break;
            case BuildAttributeType.TongShuaiLi:

                break;
            case BuildAttributeType.JianZaoHuaFei:

                break;
            case BuildAttributeType.ChuFaFanWei:
                // Both range cases cast to TrapAndStatueBase, so they apply only to trap and
                // statue buildings. Other building types throw InvalidCastException here.
                var triggerAndStatue = (TrapAndStatueBase)data;
                str = triggerAndStatue.TriggerRange.ToString();
                break;
            case BuildAttributeType.ZuoYongFanWei:
                var triggerAndStatue2 = (TrapAndStatueBase)data;
                str = triggerAndStatue2.EffectRange.ToString();
                break;
            case BuildAttributeType.FuJiaXiaoGuo:
                var data1 = (TrapAndStatueBase)data;
                var impact = data1.Impacts[data1.Quality];
                // Passes the already-cast data to GetBuffNumByBuffId. That method repeats the
                // Impacts[Quality] lookup and formats the number by the impact's BuffType.
                str = GetBuffNumByBuffId(0, data1);
                break;
            case BuildAttributeType.ZuoYongShiJian:

                break;
            case BuildAttributeType.ZhaoHuanWuGongJi:
                var data2 = (TrapAndStatueBase)data;
                // Gets summon stats from the trigger table's callid array, indexed by the
                // building's Quality, which gives the summoned soldier id. The stat is base +
                // (Level − 1) × growth, truncated to int. For example, attack 100, atka 12.5 and
                // Level 3 give 100 + 2 × 12.5 = 125, and Level 1 shows the base unchanged. A
                // Quality past the end of callid throws IndexOutOfRangeException.
                var sol = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data2.dataId, "callid")[data2.Quality];
                var attack = Singleton<TableDataManager>.GetInstance().soldiersTable.GetInt(sol, "attack");
                var attka = Singleton<TableDataManager>.GetInstance().soldiersTable.GetFloat(sol, "atka");
                attack = (int)(attack + (data2.Level - 1) * attka);
                str = attack.ToString();
                break;
            case BuildAttributeType.ZhaoHuanWuXueLiang:
                var data3 = (TrapAndStatueBase)data;
                // Follows the same summon pattern for the soldier's life, using the lifea growth
                // column; for example, life 500, lifea 40 and Level 2 give 540.
                var sol1 = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data3.dataId, "callid")[data3.Quality];
                var life = Singleton<TableDataManager>.GetInstance().soldiersTable.GetInt(sol1, "life");
                var lifea = Singleton<TableDataManager>.GetInstance().soldiersTable.GetFloat(sol1, "lifea");
                life = (int)(life + (data3.Level - 1) * lifea);
                str = life.ToString();

                break;
            case BuildAttributeType.ZhaoHuanWuFangYu:
                var data4 = (TrapAndStatueBase)data;
                // Follows the same summon pattern for defense, using the defa growth column. The
                // fractional part of the growth is dropped by the int cast.
                var sol2 = Singleton<TableDataManager>.GetInstance().triggerTable.GetIntArray(data4.dataId, "callid")[data4.Quality];
                var defence = Singleton<TableDataManager>.GetInstance().soldiersTable.GetInt(sol2, "defense");
                var defa = Singleton<TableDataManager>.GetInstance().soldiersTable.GetFloat(sol2, "defa");
                defence = (int)(defence + (data4.Level - 1) * defa);
                str = defence.ToString();
                break;
            case BuildAttributeType.YingXiongDengJi:
                // The level-style attributes YingXiongDengJi, ZiYuanDianDengJi and XianJingDengJi
                // all show data.LevelNum. The count-style ones read Heroamounts or Heroslots, the
                // same two fields reused across building kinds.
                str = data.LevelNum.ToString();
                break;
            case BuildAttributeType.YingXiongSLSX:
                str = data.Heroamounts.ToString();
                break;
            case BuildAttributeType.KeShangZhenYingXiong:
                str = data.Heroslots.ToString();
                break;
            case BuildAttributeType.ZiYuanDianDengJi:
                str = data.LevelNum.ToString();
                break;
            case BuildAttributeType.BaoWuDengJi:
                // Reads element 1 of the building's heroamounts column from the buildings table,
                // not the live Heroamounts field. The array must therefore hold at least two
                // entries.
                var arrForHeroAmount = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(data.dataId, "heroamounts");
                str = arrForHeroAmount[1].ToString();
                break;
            case BuildAttributeType.BaoWuShuLiang:
                str = data.Heroslots.ToString();
                break;
            case BuildAttributeType.XianJingDengJi:
                str = data.LevelNum.ToString();
                break;
            case BuildAttributeType.XianjingBaiFangShuLiang:
                // Reads element 0 of heroslots; the DiaoXiangBaiFangShuLiang case below reads
                // element 1 of the same column. Both rely on the table row having enough elements.
                var arrForHeroSlot = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(data.dataId, "heroslots");
                str = arrForHeroSlot[0].ToString();
                break;
            case BuildAttributeType.DiaoXiangBaiFangShuLiang:
                var arrForSlot = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(data.dataId, "heroslots");
                str = arrForSlot[1].ToString();
                break;
            case BuildAttributeType.QuYuKaiFang:
                // Counts unlocked explore areas by position. Each explore id whose reqradar is at
                // most the building's LevelNum overwrites str with its index in GetIDList, so the
                // result is the index of the last qualifying entry, not a count. With reqradar
                // values 1, 3, 5 and LevelNum 4, indices 0 and 1 qualify and "1" is shown. If none
                // qualifies, str stays empty.
                var radar = data.LevelNum;
                var list1 = Singleton<TableDataManager>.GetInstance().exploreTable.GetIDList();
                for (int i = 0; i < list1.Count; i++)
                {
                    var requiredRadar = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(list1[i], "reqradar");
                    if (requiredRadar <= radar)
                    {
                        str = i.ToString();
                    }
                }
                break;
            case BuildAttributeType.ZhuZhaShiBingShangXian:
                str = data.Heroslots.ToString();
                break;
            case BuildAttributeType.XianJingXieDaiShuLiang:
                str = data.Heroamounts.ToString();
                break;
            case BuildAttributeType.RESOURCE_CAPACITY:
                str = data.Heroamounts.ToString();
                break;

        }

        return str;
    }

    /// <summary>
    ///     获得字符串根据资源建筑类型
    /// </summary>
    /// <param name="producetype"></param>
    public static string GetStrRsBuildingBgNameOnType(int producetype)
    {
        // Produce types 1 to 4 select the gold, wood, stone and obsidian frames. Any other value
        // returns string.Empty.
        var str = string.Empty;
        switch (producetype)
        {
            case 1:
                str = "frame_gold";
                break;
            case 2:
                str = "frame_wood";
                break;
            case 3:
                str = "frame_stone";
                break;
            case 4:
                str = "frame_obsidian";
                break;
        }

        return str;
    }

    public static string GetShowNameByBuffType(BuffType type)
    {
        // Buff names sit in a block offset by 15400 from the enum's integer value; a BuffType with
        // value 7 reads Lang id 15407. The enum order must therefore line up with that string
        // block.
        var str = string.Empty;
        str = Lang.GetUIString(15400 + (int)type);
        return str;
    }

    /// <summary>
    ///     弹出充值提示。
    /// </summary>
    public static void GoToBuyDiamond()
    {
        // Shows only a centred alert with Lang string 10841 through the scene's AlertMessage
        // instance, and returns nothing.
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(10841), MessageAlertType.CENTRE);
    }

    /// <summary>
    /// 通过建筑数据和参数类型获得属性Icon
    /// </summary>
    /// <returns>The show icon by type.</returns>
    /// <param name="type">Type.</param>
    /// <param name="data">Data.</param>
    public static string GetShowIconByType(BuildAttributeType type, MapBuilding data)
    {
        // Gives the icon of an attribute row. Several attributes share generic icons such as
        // property_fanwei and property_hudun. FuJiaXiaoGuo derives its icon from the impact's
        // BuffType through GetBuffIconByType and needs the same TrapAndStatueBase cast as the name
        // and value lookups. Unlisted attributes return string.Empty.
        var str = string.Empty;
        switch (type)
        {
            case BuildAttributeType.ShengMing:
                str = "property01";
                break;
            case BuildAttributeType.FangYu:
                str = "property03";
                break;
            case BuildAttributeType.MoKang:
                str = "property_magic-resist";
                break;
            case BuildAttributeType.GongJi:
                str = "property02";
                break;
            case BuildAttributeType.GongSu:
                str = "property06";
                break;
            case BuildAttributeType.SheCheng:
                str = "property05";
                break;
            case BuildAttributeType.YiSu:
                str = "property08";
                break;
            case BuildAttributeType.TongShuaiLi:
                str = "property04";
                break;
            case BuildAttributeType.JianZaoHuaFei:
                str = "property16";
                break;
            case BuildAttributeType.ChuFaFanWei:
                str = "property_fanwei";
                break;
            case BuildAttributeType.ZuoYongFanWei:
                str = "property_fanwei";
                break;
            case BuildAttributeType.FuJiaXiaoGuo:
                var data1 = (TrapAndStatueBase)data;
                var impact = data1.Impacts[data1.Quality];
                var buffType =
                    Singleton<TableDataManager>.GetInstance().impactsTable.GetInt(impact, "statelogic");
                str = GetBuffIconByType((BuffType)buffType);
                break;
            case BuildAttributeType.ZuoYongShiJian:
                str = "property_fanwei";
                break;
            case BuildAttributeType.ZhaoHuanWuGongJi:
                str = "property02";
                break;
            case BuildAttributeType.ZhaoHuanWuXueLiang:
                str = "property01";
                break;
            case BuildAttributeType.ZhaoHuanWuFangYu:
                str = "property03";
                break;
            case BuildAttributeType.YingXiongDengJi:
                str = "property_zengyi";
                break;
            case BuildAttributeType.YingXiongSLSX:
                str = "property_fanwei";
                break;
            case BuildAttributeType.KeShangZhenYingXiong:
                str = "property_fanwei";
                break;
            case BuildAttributeType.ZiYuanDianDengJi:
                str = "property_zengyi";
                break;
            case BuildAttributeType.BaoWuDengJi:
                str = "property_zengyi";
                break;
            case BuildAttributeType.BaoWuShuLiang:
                str = "property_hudun";
                break;
            case BuildAttributeType.XianJingDengJi:
                str = "property_zengyi";
                break;
            case BuildAttributeType.XianjingBaiFangShuLiang:
                str = "property_hudun";
                break;
            case BuildAttributeType.DiaoXiangBaiFangShuLiang:
                str = "property_hudun";
                break;
            case BuildAttributeType.QuYuKaiFang:
                str = "property15";
                break;
            case BuildAttributeType.ZhuZhaShiBingShangXian:
                str = "property_fanwei";
                break;
            case BuildAttributeType.XianJingXieDaiShuLiang:
                str = "property_hudun";
                break;
            case BuildAttributeType.RESOURCE_CAPACITY:
                str = "property_fanwei";
                break;
        }

        return str;
    }

    /// <summary>
    /// 通过BuffType获得对应Icon资源名
    /// </summary>
    /// <returns>The buff icon by type.</returns>
    /// <param name="type">Type.</param>
    public static string GetBuffIconByType(BuffType type)
    {
        // The control-type buffs share property_kongzhi, and the life buffs share
        // property_jiashengming. A BuffType not listed returns string.Empty.
        var str = string.Empty;
        switch (type)
        {
            case BuffType.SMSX:
            case BuffType.DQSM:
                str = "property_jiashengming";
                break;
            case BuffType.HJ:
                str = "property03";
                break;
            case BuffType.GJ:
                str = "property02";
                break;
            case BuffType.YDSD:
                str = "property08";
                break;
            case BuffType.GJJG:
                str = "property06";
                break;
            case BuffType.GJJL:
                str = "property05";
                break;
            case BuffType.FYJM:
                str = "property_jianyi";
                break;
            case BuffType.MK:
                str = "property_physics-resist";
            break;
            case BuffType.SMSXBFB:
                str = "property_jiashengming";
                break;
            case BuffType.GJBFB:
                str = "property02";
                break;
            case BuffType.FYBFB:
                str = "property03";
                break;
            case BuffType.DQSMBFB:
                str = "property_jiashengming";
                break;
            case BuffType.JS:
                str = "property_kongzhi";
                break;
            case BuffType.JGJSD:
                str = "property_kongzhi";
                break;
            case BuffType.JSMBFB:
                str = "property_jiashengming";
                break;
            case BuffType.DJSJ:
                str = "property_kongzhi";
                break;
            case BuffType.DSSJ:
                str = "property_kongzhi";
                break;
            case BuffType.YYSJ:
                str = "property_kongzhi";
                break;
            case BuffType.BD:
                str = "property_kongzhi";
                break;
            case BuffType.TZDZ:
                str = "property_kongzhi";
                break;
            case BuffType.TZYD:
                str = "property_kongzhi";
                break;
            case BuffType.TZGJ:
                str = "property_kongzhi";
                break;
        }

        return str;
    }

    /// <summary>
    /// 建筑和可以建造图纸对应表 key为建筑类型 value为图纸类型
    /// </summary>
    private static void InitType()
    {
        // GetTypeArr fills this right after creating mTypeDic. Dictionary.Add throws on a key
        // already present, so running the fill twice on the same dictionary fails; running it
        // before mTypeDic exists throws NullReferenceException.
        mTypeDic.Add(MapBuildingCreateableType.JianTa, new[] {1, 2, 3, 4, 5});
        mTypeDic.Add(MapBuildingCreateableType.TuShiChe, new[] {1, 2, 3, 4, 5});
        mTypeDic.Add(MapBuildingCreateableType.JuNuTa,  new[] {1, 2, 3, 4, 5});
        mTypeDic.Add(MapBuildingCreateableType.ShanDianTa,  new[] {1, 2, 3, 4, 5});
        mTypeDic.Add(MapBuildingCreateableType.FaShiTa,  new[] {1, 2, 3, 4, 5});
        mTypeDic.Add(MapBuildingCreateableType.BingTa,  new[] {1, 2, 3, 4, 5});
        mTypeDic.Add(MapBuildingCreateableType.HUOYANTA, new[] { 1, 2, 3, 4, 5 });
        mTypeDic.Add(MapBuildingCreateableType.BingYing,  new[] {1, 2, 3, 26});
        mTypeDic.Add(MapBuildingCreateableType.QiShiDaTing, new[] {1, 2, 3, 17, 18, 19});
            mTypeDic.Add(MapBuildingCreateableType.TieJiangPu,  new[] {1, 2, 3, 23, 24, 29});
            mTypeDic.Add(MapBuildingCreateableType.NeiZhengDaTing,  new[] {1, 2, 3, 20});
            mTypeDic.Add(MapBuildingCreateableType.HuiTuShi,  new[] {1, 2, 3, 25});
            mTypeDic.Add(MapBuildingCreateableType.XueShiTa,  new[] {1, 2, 3, 21, 22});
            mTypeDic.Add(MapBuildingCreateableType.TanXianXueHui,  new[] {1, 2, 3});
            mTypeDic.Add(MapBuildingCreateableType.ZhuJidi,  new[] {1, 2, 3});
            mTypeDic.Add(MapBuildingCreateableType.JiuGuan,  new[] {1, 2, 3});
            mTypeDic.Add(MapBuildingCreateableType.LongXue,  new[] {1, 2, 3});
            mTypeDic.Add(MapBuildingCreateableType.DiLeiXianJing, new[] {4, 10, 11});
            mTypeDic.Add(MapBuildingCreateableType.DingShenXianJing, new[] { 4, 10, 11, 12 });
            mTypeDic.Add(MapBuildingCreateableType.ChaoFengXianJing,  new[] {1, 2, 3, 10, 11});
            mTypeDic.Add(MapBuildingCreateableType.ZhaoHuanXianJing, new[] { 10, 14, 15, 16 });
            mTypeDic.Add(MapBuildingCreateableType.DEBUFF_XIANJING, new[] { 10, 11, 12 });

            mTypeDic.Add(MapBuildingCreateableType.GongJiDiaoXiang,  new[] {1, 2, 3, 11, 12});
            mTypeDic.Add(MapBuildingCreateableType.WULI_FANGYU_DiaoXiang,  new[] {1, 2, 3, 11, 12});
            mTypeDic.Add(MapBuildingCreateableType.MOFA_FANGYU_Diaoxiang, new[] { 1, 2, 3, 11, 12 });
            mTypeDic.Add(MapBuildingCreateableType.ShengMingDiaoxiang, new[] { 1, 2, 3, 11, 12 });
            mTypeDic.Add(MapBuildingCreateableType.HuiFuDiaoxiang,  new[] {1, 2, 3, 11, 12});
            mTypeDic.Add(MapBuildingCreateableType.EXCHEQUER, new[] { 1, 2, 3, 28 });
            mTypeDic.Add(MapBuildingCreateableType.TIMBER_LIBRARY, new[] { 1, 2, 3, 28 });
            mTypeDic.Add(MapBuildingCreateableType.STONE_STOREHOUSE, new[] { 1, 2, 3, 28 });
            mTypeDic.Add(MapBuildingCreateableType.CRYSTAL_LIBRARY, new[] { 1, 2, 3, 28 });
        }

    public static int[] GetTypeArr(MapBuildingCreateableType type)
    {
        // Creates and fills the table on the first call; later calls reuse it without rebuilding.
        if (mTypeDic == null)
        {
            mTypeDic = new Dictionary<MapBuildingCreateableType, int[]>();
            InitType();
        }

        // A building type with no entry yields a new empty array, never null, so callers can loop
        // without a null check. Found entries are the stored arrays themselves, so changing an
        // element changes the table for every later caller.
        if (mTypeDic.ContainsKey(type))
        {
            return mTypeDic[type];
        }

        return new int[0];
    }

    public static string ConvertInt(long src)
    {
        // Abbreviates a number with K, M, B and T suffixes and one truncated decimal digit. Values
        // under 1000 in magnitude come back as plain digits. Otherwise the digit in the hundreds
        // place is taken as a starting value, and the tiers below replace it.
        var str = string.Empty;
        if (Math.Abs(src) < 1000)
        {
            str = src.ToString();
        }
        else
        {
            str = src.ToString().Substring(src.ToString().Length - 3, 1);
        }

        // Each tier recurses on the quotient and appends the digit just below that tier, and a
        // higher tier overwrites the lower result. Tracing 1234: num is 1, giving "1" + "." + "2"
        // + "K" = "1.2K". For 1234567 the K tier first gives "1.2K.5K", then the M tier replaces
        // it with "1.2M". The digit is cut, not rounded, so 1999 gives "1.9K", and -1234 gives
        // "-1.2K".
        var num = src / 1000;
        if (Math.Abs(num) > 0)
        {
            str = ConvertInt(num) + "." + src.ToString().Substring(src.ToString().Length - 3, 1) + "K";
        }

        var num1 = src / 1000000;
        if (Math.Abs(num1) > 0)
        {
            str = ConvertInt(num1) + "." + src.ToString().Substring(src.ToString().Length - 6, 1) + "M";
        }

        var num2 = src / 1000000000;
        if (Math.Abs(num2) > 0)
        {
            str = ConvertInt(num2) + "." + src.ToString().Substring(src.ToString().Length - 9, 1) + "B";
        }

        var num3 = src / 1000000000000;
        if (Math.Abs(num3) > 0)
        {
            str = ConvertInt(num3) + "." + src.ToString().Substring(src.ToString().Length - 12, 1) + "T";
        }

        return str;
    }
    /// <summary>
    /// 把shortid转换成长id
    /// </summary>
    /// <returns>The long guid.</returns>
    /// <param name="shortGuide">Short guide.</param>
    public static long GetLongGuid(string shortGuide)
    {
        // Rebuilds a 64-bit id from an "a#b#c" string over a template of 16 zeros. The last 4
        // characters of the first part fill hex digits 0–3, the last 4 of the second fill 4–7, and
        // the last 8 of the third fill 8–15, all right-aligned. Shorter parts leave leading zeros,
        // and longer parts keep only their rightmost characters.
        var str2 = "0000000000000000";
        var cstr = str2.ToCharArray();
        // Needs at least two '#' separators; with fewer, strings[1] or strings[2] throws
        // IndexOutOfRangeException. Any parts after the third are ignored.
        var strings = shortGuide.Split('#');
        for (int i = 0; i < 4; i++)
        {
            if (i < strings[0].Length)
            {
                cstr[3 - i] = strings[0][strings[0].Length - 1 - i];
            }

        }

        for (int i = 0; i < 4; i++)
        {
            if (i < strings[1].Length)
            {
                cstr[7 - i] = strings[1][strings[1].Length - 1 - i];
            }

        }

        for (int i = 0; i < 8; i++)
        {
            if (i < strings[2].Length)
            {
                cstr[15 - i] = strings[2][strings[2].Length - 1 - i];
            }

        }

        // For example, "a#1b#ff" fills "000a", "001b" and "000000ff", so the joined string is
        // 000a001b000000ff.
        var str = string.Empty;
        for (var i = 0; i < cstr.Length; i++)
        {
            str += cstr[i].ToString();
        }

        // Any character that is not a hex digit makes Convert.ToInt64 throw FormatException. A
        // first digit of 8 or higher gives a negative long, since base-16 parsing reads the 16
        // digits as a two's-complement 64-bit value.
        long uid = Convert.ToInt64(str, 16);
        return uid;
    }


    /// <summary>
    /// 获得弹出框展示队列
    /// </summary>
    /// <returns>The data queue.</returns>
    /// <param name="getLists">Get lists.</param>
    public static Queue<GetObj> GetDataQueue(params object[] getLists)
    {
        // Turns server reward lists into display entries, one per distinct id within each kind.
        // Kinds are queued in a fixed order: items, heroes, treasures, traps and totems,
        // resources, then captains.
        Queue<GetObj> queue = new Queue<GetObj>();
        List<msg_item> itemList = new List<msg_item>();
        List<msg_Heros> heroList = new List<msg_Heros>();
        List<msg_treasure> treasureList = new List<msg_treasure>();
        List<msg_TrapTotem> trapTotemList = new List<msg_TrapTotem>();
        List<msg_RewardRes> rewardList = new List<msg_RewardRes>();
        List<msg_Captain> captainList = new List<msg_Captain>();
        // Each argument is matched by exact runtime type against the six list types, so a subclass
        // of List or any other collection is ignored. A later list of the same type replaces an
        // earlier one, and a null argument throws NullReferenceException at GetType. Kinds that
        // are not passed keep their empty list and are skipped below.
        for (int i = 0; i < getLists.Length; i++)
        {
            if (getLists[i].GetType() == itemList.GetType())
            {
                itemList = (List<msg_item>)getLists[i];
            }
            if (getLists[i].GetType() == heroList.GetType())
            {
                heroList = (List<msg_Heros>)getLists[i];
            }
            if (getLists[i].GetType() == treasureList.GetType())
            {
                treasureList = (List<msg_treasure>)getLists[i];
            }
            if (getLists[i].GetType() == trapTotemList.GetType())
            {
                trapTotemList = (List<msg_TrapTotem>)getLists[i];
            }
            if (getLists[i].GetType() == rewardList.GetType())
            {
                rewardList = (List<msg_RewardRes>)getLists[i];
            }
            if (getLists[i].GetType() == captainList.GetType())
            {
                captainList = (List<msg_Captain>)getLists[i];
            }


        }

        if (itemList != null && itemList.Count > 0)
        {
                // Items are merged by itemid: the first entry builds the GetObj from the items
                // table, and later ones only add their count, cast to int. Two entries of itemid 5
                // with counts 3 and 4 give one GetObj with num 7.
                Dictionary<int, GetObj> dic = new Dictionary<int, GetObj>();
            var len = itemList.Count;
            var items = Singleton<TableDataManager>.GetInstance().itemsTable;
            for (int i = 0; i < len; i++)
            {
                var match = new GetObj();

                var id = itemList[i].itemid;
                match.type = GetObjType.Item;
                if (dic.ContainsKey(id))
                {
                    dic[id].num += (int) itemList[i].count;
                }
                else
                {
                    match.num = (int) itemList[i].count;
                    match.dataID = itemList[i].itemid;
                    match.name = items.GetString(id, "name");
                    match.Icon = items.GetString(id, "icon");
                    match.grade = items.GetInt(id, "quality");
                    dic.Add(id, match);

                }
            }

            // Entries reach the queue in the dictionary's enumeration order, after all entries of
            // this kind have been merged.
            var it = dic.GetEnumerator();
            while (it.MoveNext())
            {
                queue.Enqueue(it.Current.Value);
            }
            dic.Clear();
        }

        if (heroList != null && heroList.Count > 0)
        {
                // Each hero message counts as one, so three entries with the same dataid give one
                // GetObj with num 3. Name, fighthead icon and grade come from the heroes table for
                // the first occurrence.
                Dictionary<int, GetObj> dic = new Dictionary<int, GetObj>();
                var len = heroList.Count;
            var heroes = Singleton<TableDataManager>.GetInstance().heroesTable;
            for (int i = 0; i < len; i++)
            {
                var match = new GetObj();
                match.type = GetObjType.Hero;
                var id = (int) heroList[i].dataid;
                if (dic.ContainsKey(id))
                {
                    dic[id].num += 1;
                }
                else
                {
                    match.num = 1;
                    match.dataID = id;
                    match.name = heroes.GetString(id, "name");
                    match.Icon = heroes.GetString(id, "fighthead");
                    match.grade = heroes.GetInt(id, "grade");
                    dic.Add(id, match);
                }
            }

            var it = dic.GetEnumerator();
            while (it.MoveNext())
            {
                queue.Enqueue(it.Current.Value);
            }
            dic.Clear();
            
        }

        if (treasureList != null && treasureList.Count > 0)
        {
            Dictionary<int, GetObj> dic = new Dictionary<int, GetObj>();
            var len = treasureList.Count;
            var treasure = Singleton<TableDataManager>.GetInstance().treasureTable;
            for (int i = 0; i < len; i++)
            {
                var match = new GetObj();
                match.type = GetObjType.Treasure;
                var id = treasureList[i].treasureid;
                match.name = treasure.GetString(id, "name");
                match.Icon = treasure.GetString(id, "icon");
                match.grade = treasureList[i].qt;
                match.num = 1;
                // Repeats of a treasure id only raise the count. Grade comes from the message, not
                // from the table, and is that of the first entry with that id.
                if (dic.ContainsKey(id))
                {
                    dic[id].num += 1;
                }
                else
                {
                    dic.Add(id, match);
                }

               
            }

            var it = dic.GetEnumerator();
            while (it.MoveNext())
            {
                queue.Enqueue(it.Current.Value);
            }
            dic.Clear();
        }

        if (trapTotemList != null && trapTotemList.Count > 0)
        {
            // Traps and totems are merged by data_id, one per entry. Grade is the quality of the
            // first entry with that id, and the icon comes from the trigger table's listpic
            // column.
            Dictionary<int, GetObj> dic = new Dictionary<int, GetObj>();
            var len = trapTotemList.Count;
            var trigger = Singleton<TableDataManager>.GetInstance().triggerTable;
            for (int i = 0; i < len; i++)
            {
                var match = new GetObj();
                match.type = GetObjType.Trigger;
                var id = (int) trapTotemList[i].data_id;
                if (dic.ContainsKey(id))
                {
                    dic[id].num += 1;
                }
                else
                {
                    match.name = trigger.GetString(id, "name");
                    match.Icon = trigger.GetString(id, "listpic");
                    match.grade = (int) trapTotemList[i].quality;
                    match.num = 1;
                    dic.Add(id, match);
                  
                }


            }
            var it = dic.GetEnumerator();
            while (it.MoveNext())
            {
                queue.Enqueue(it.Current.Value);
            }
            dic.Clear();
        }

        if (rewardList != null && rewardList.Count > 0)
        {
                Dictionary<int, GetObj> dic = new Dictionary<int, GetObj>();
            var len = rewardList.Count;
            var resource = Singleton<TableDataManager>.GetInstance().resource;
            var manage = Singleton<PlayerManager>.GetInstance();
            for (int i = 0; i < len; i++)
            {
                var gd = rewardList[i];
                // Resource rewards with res_num of zero or below are skipped, so they never appear
                // in the popup. Amounts of the same res_type are summed; 100 and 50 of one type
                // give a single entry of 150. Grade is set to -1, and the icon uses icon_bg, as
                // GetSpriteNameDependOnSourceBg does.
                if (gd.res_num > 0)
                {
                    var match = new GetObj();
                    match.type = GetObjType.Source;
                    match.dataID = (int) gd.res_type;
                    var resourceId = (int) gd.res_type;
                    if (dic.ContainsKey(resourceId))
                    {
                        dic[resourceId].num += (int)gd.res_num;
                    }
                    else
                    {
                        match.name = resource.GetString(resourceId, "name");
                        match.Icon = resource.GetString((int) gd.res_type, "icon_bg");
                        match.grade = -1;
                        match.num = (int) gd.res_num;
                        dic.Add(match.dataID, match);
                    }
                }
            }

            var it = dic.GetEnumerator();
            while (it.MoveNext())
            {
                queue.Enqueue(it.Current.Value);
            }
            dic.Clear();
        }
            

        if (captainList != null && captainList.Count > 0)
        {
                Dictionary<int, GetObj> dic = new Dictionary<int, GetObj>();
            var len = captainList.Count;
            var captain = Singleton<TableDataManager>.GetInstance().captainTable;
            var manage = Singleton<CommanderHeroManager>.GetInstance();
            for (int i = 0; i < len; i++)
            {
                var gd = captainList[i];
                // Null captain entries are skipped. Each captain is added under its dataid with no
                // merging, so Dictionary.Add throws ArgumentException if one dataid appears twice
                // in the same list.
                if (gd != null)
                {
                    var match = new GetObj();
                    match.type = GetObjType.Captain;
                    match.dataID = (int) gd.dataid;
                    var captainId = (int) gd.dataid;
                        match.Icon = captain.GetString((int)gd.dataid, "mailhead");
                        match.grade = -1;
                        match.num = 1;
                        dic.Add(match.dataID, match);
                }
            }

            var it = dic.GetEnumerator();
            while (it.MoveNext())
            {
                queue.Enqueue(it.Current.Value);
            }
            dic.Clear();
        }

        return queue;
    }

    public static string GetEnglishMontn(int month)
    {
        return string.Empty;
    }

    public static int[] GetArrayMaxable(int[] beforeArr, int max)
    {
        // Returns a new array with each element multiplied by max and leaves beforeArr untouched;
        // {1, 2, 3} and 10 give {10, 20, 30}. A null beforeArr throws NullReferenceException.
        var arr = new int[beforeArr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = beforeArr[i] * max;
        }
        return arr;
    }

}
