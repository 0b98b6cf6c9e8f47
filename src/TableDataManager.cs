/*
 * A singleton that keeps one TableInfo for each named data table. All of them are built by field
 * initializers when the singleton is first created. Other code reads through these fields, for
 * example armymatrixTable.GetIntArray(row, column) in PlaceArmyArea. GetTableByName does not look
 * up these fields.
 */
using LitJson;

using Common;
using Common.Tools;
using UnityEngine;

public class TableDataManager : Common.Base.Singleton<TableDataManager>
{
    public TableInfo heroesTable = new TableInfo("heroes");
    public TableInfo buildingsTable = new TableInfo("buildings");
    public TableInfo impactsTable = new TableInfo("impacts");
    public TableInfo skillsTable = new TableInfo("skills");
    /// <summary>
    /// Field names do not always match table names; search for the quoted string when tracing a
    /// table.
    /// </summary>
    public TableInfo soldiersTable = new TableInfo("soldiers");
    public TableInfo itemsTable = new TableInfo("items");
    public TableInfo treasureTable = new TableInfo("treasure");
    public TableInfo vipTable = new TableInfo("vip");
    public TableInfo taskTable = new TableInfo("task");
    public TableInfo achievementTable = new TableInfo("achievement");
    public TableInfo signTable = new TableInfo("sign");
    /// <summary>
    /// PlaceArmyArea reads this table with row ids made from a side base plus a soldier count, such
    /// as 105 or 803. Its columns are named soldier1, soldier2 and so on, and each holds a grid
    /// offset pair.
    /// </summary>
    public TableInfo armymatrixTable = new TableInfo("armymatrix");
    /// <summary>
    /// Field summonSkillTable maps to table "summon".
    /// </summary>
    public TableInfo summonSkillTable = new TableInfo("summon");
    public TableInfo talentTable = new TableInfo("talent");
    public TableInfo diamond = new TableInfo("diamond");
    public TableInfo resource = new TableInfo("resource");
    public TableInfo commonTable = new TableInfo("common");
    public TableInfo bosspointTable = new TableInfo("bosspoint");
    public TableInfo boxTable = new TableInfo("box");
    public TableInfo digTable = new TableInfo("dig");
    public TableInfo exploreTable = new TableInfo("explore");
    public TableInfo fightpointTable = new TableInfo("fightpoint");
    public TableInfo resourcepointTable = new TableInfo("resourcepoint");
    public TableInfo robpointTable = new TableInfo("robpoint");
    public TableInfo mapidTable = new TableInfo("mapid");
    public TableInfo characterTable = new TableInfo("character");
    /// <summary>
    /// The field is spelled resourse, but the table name is "resourcebuilding".
    /// </summary>
    public TableInfo resourseBuildingTable = new TableInfo("resourcebuilding");
    /// <summary>
    /// Field modelTable maps to "modelid"; the next field, commandTable, maps to "commandid".
    /// </summary>
    public TableInfo modelTable = new TableInfo("modelid");
    public TableInfo commandTable = new TableInfo("commandid");
    public TableInfo uplevelid = new TableInfo("uplevelid");
    public TableInfo campidTable = new TableInfo("campid");
    public TableInfo recruitmentTable = new TableInfo("recruitment");
    public TableInfo defenseTable = new TableInfo("defense");
    public TableInfo shareconfigTable = new TableInfo("shareconfig");
    public TableInfo captainTable = new TableInfo("captain");
    public TableInfo triggerTable = new TableInfo("trigger");
    public TableInfo tishiTable = new TableInfo("tishi");
    public TableInfo captainSkills = new TableInfo("captainskills");
    public TableInfo userguidefaledata = new TableInfo("userguidefaledata");
    public TableInfo mailTable = new TableInfo("mail");
    public TableInfo nameTable = new TableInfo("name");
    public TableInfo jiemianwenziTable = new TableInfo("jiemianwenzi");
    public TableInfo tripTable = new TableInfo("trip");
    public TableInfo guardTable = new TableInfo("guard");
    public TableInfo guarditemTable = new TableInfo("guarditem");
    public TableInfo adventureTable = new TableInfo("adventure");
    public TableInfo activityboxTable = new TableInfo("activitybox");
    /// <summary>
    /// Field guideword maps to table "guidword", without the e.
    /// </summary>
    public TableInfo guideword = new TableInfo("guidword");
    public TableInfo shopTable = new TableInfo("shop");
    public TableInfo configTable = new TableInfo("config");
    public TableInfo pveTable = new TableInfo("pve");
    public TableInfo pvpdropTable = new TableInfo("pvpdrop");
    public TableInfo activitypointTable = new TableInfo("activitypoint");
    public TableInfo userHeadTable = new TableInfo("userhead");
    public TableInfo grouprewardTable = new TableInfo("groupreward");
    public TableInfo currencycodeTable = new TableInfo("currencycode");
    /// <summary>
    /// The only table name here written with capitals, "RawText"; keep the case when referring to
    /// it.
    /// </summary>
    public TableInfo rawTextTable = new TableInfo("RawText");
    public TableInfo helplist = new TableInfo("helplist");
    public TableInfo shareTable = new TableInfo("share");
    public TableInfo newtargetTable = new TableInfo("newtarget");
    public TableInfo newprogressTable = new TableInfo("newprogress");
    public TableInfo intrusionTable = new TableInfo("intrusion");
    public TableInfo defenserewardTable = new TableInfo("defensereward");

    /// <summary>
    /// Builds a new TableInfo on every call instead of returning one of the fields above. Repeated
    /// calls with the same name therefore give separate instances that do not share state with the
    /// fields.
    /// </summary>
    public TableInfo GetTableByName(string TableName)
    {
        return new TableInfo(TableName);
    }

    public override void OnUninitSingleton()
    {
    }
}
