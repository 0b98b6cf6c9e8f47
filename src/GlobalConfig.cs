/*
 * Holds game-wide tuning values in one singleton instance, filled by InitGlobalConfigs from two
 * sources in a fixed order. The first is numbered rows of the shared config table, read by
 * InitShareGlobalConfigs. The second is the key=value lines of the Config/GameConfig text
 * resource. The two sources set separate fields, so neither overwrites the other, and fields named
 * by neither keep their initializer or the type's default. The bAlreadyInit flag makes the load
 * run at most once per instance, and any value text that does not parse makes the load throw
 * partway through.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalConfig : Common.Base.Singleton<GlobalConfig>
{
    /// <summary>
    /// Fields without an initializer read as 0, 0.0 or null until InitGlobalConfigs has run, so
    /// readers depend on the load having happened first.
    /// </summary>
    public float RefreshPathInterval;   
    public float SearchEnemyInterval;   
    public int GridSizeForBuilding;
    public int GridSizeForPath;
    public int RoleGridCountForPath;
    public int TotalProduceAbility;
    public float SceneGridPlaneYOffset;
    public float BuildingGridPlaneYOffset;
    public int EnemyFlagScale;
    public int RoleGridCostMultiple;
    public float RoleGridCostMultipleAdd;    
    public int RoleAreaCostMultiple;
    public float RoleAreaCostMultipleAdd;    
    public int WidthForPlaceArmySide;
    public int HightForPlaceArmySide;
    public int WidthForPlaceArmyMiddle;
    public int HightForPlaceArmyMiddle;
    public float CaptainRotateSpeed;
    public float NormalPawnRotateSpeed;
    /// <summary>
    /// These three come from table rows 100119 to 100121, not from the text file.
    /// </summary>
    public int FightCDParameter_x;
    public int FightCDParameter_y;
    public int FightCDParameter_z;
    public float RestoreRate;
    public int Injured_power;
    public float S_repart_ratio;
    public float A_repart_ratio;
    public float B_repart_ratio;
    public float C_repart_ratio;
    public float MinPowerForBattle;
    public float PowerSubFactorForBattleSuccess;
    public float PowerSubFactorForBattleFail;
    /// <summary>
    /// The initializer 4 only holds until InitShareGlobalConfigs overwrites it with table row
    /// 100001.
    /// </summary>
    public int Random_heroes_count = 4;
    public int RecruitmentcostSourceType;
    public int RecruitCHeroCostSourceNumber;
    public int RecruitBHeroCostSourceNumber;
    public int RecruitAHeroCostSourceNumber;
    public int RecruitSHeroCostSourceNumber;
    public int UpGradeHeroNeedItemType;
    public int UpGradeHeroNeedItemNumber;
    public int UpGradeHeroNeedSourceType;
    public int UPGradeHeroNeedSourceNumber;
    /// <summary>
    /// The initializer 6 holds only until table row 100015 replaces it.
    /// </summary>
    public int Treasure_equiped_count = 6;
    public int FightTimePerRound;
    /// <summary>
    /// Stays 1.0 unless the text file has a FightSpeedUpmultiple line.
    /// </summary>
    public float FightSpeedUpmultiple = 1.0f;
    public int MainBasePositionInMap;
    public float CameraFocusXPositionForFight;
    public float CameraFocusZPositionForFight;
    public string MainSceneName;
    public string MainBaseDefenseFigntSceneName;
    public int WorkerCount;
    public int BaseBuildingMaxLevel;
    public int PreStartGameTime;    
    public int PVPPointCanChangeTime;
    public float DamageCalculateFactor;    
    /// <summary>
    /// The loader only appends to the three building lists, so each ends up holding the ids from
    /// its line in the file, in file order.
    /// </summary>
    public List<int> DefenseBuildingList = new List<int>();
    public List<int> FunctionBuildingList = new List<int>();
    public List<int> PitfallBuildingList = new List<int>();
    /// <summary>
    /// Keeps 1.0 when the file lacks this key.
    /// </summary>
    public float BarrackCheckBattleInterval = 1.0f;
    /// <summary>
    /// Set before any parsing starts, so a call that throws partway still counts as done: later
    /// calls return early with only the fields filled so far.
    /// </summary>
    private bool bAlreadyInit = false;
    public int Captain_Skill_Tips_Level;
    public int MaxPathFindCountPerFrame;
    public int MaxSearchEnemyCountPerFrame;
    public string LoginServerHost;
    public int LoginServerPort;
    /// <summary>
    /// Reads each value from the shareconfigTable row with the given id, column "value", and parses
    /// it. int.Parse throws on blank, non-numeric or out-of-range text, which aborts the rest of
    /// the load.
    /// </summary>
    private void InitShareGlobalConfigs()
    {
        // int.Parse uses the current culture; the ratios are parsed with the invariant culture so
        // dotted decimals such as "0.5" read the same under any locale.
        this.Random_heroes_count = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100001, "value"));
        this.S_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100002, "value"), System.Globalization.CultureInfo.InvariantCulture);
        this.A_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100003, "value"), System.Globalization.CultureInfo.InvariantCulture);
        this.B_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100004, "value"), System.Globalization.CultureInfo.InvariantCulture);
        this.C_repart_ratio = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100005, "value"), System.Globalization.CultureInfo.InvariantCulture);
        this.RecruitmentcostSourceType = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100006, "value"));
        this.RecruitCHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100007, "value"));
        this.RecruitBHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100008, "value"));
        this.RecruitAHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100009, "value"));
        this.RecruitSHeroCostSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100010, "value"));
        this.UpGradeHeroNeedItemType = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100011, "value"));
        this.UpGradeHeroNeedItemNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100012, "value"));
        this.UpGradeHeroNeedSourceType = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100013, "value"));
        this.UPGradeHeroNeedSourceNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100014, "value"));
        this.Treasure_equiped_count = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100015, "value"));
        this.PVPPointCanChangeTime = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100016, "value"));
        this.Captain_Skill_Tips_Level = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100076, "value"));
        this.FightCDParameter_x = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100119, "value"));
        this.FightCDParameter_y = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100120, "value"));
        this.FightCDParameter_z = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100121, "value"));
    }
    /// <summary>
    /// Entry point for loading; it can be called repeatedly, and only the first call does any work.
    /// </summary>
    public void InitGlobalConfigs()
    {
        if(bAlreadyInit)
        {
            return;
        }
        
        bAlreadyInit = true;
        // Table values load before the text file; since the two set separate fields, the order
        // only matters if a key ever comes to be set by both.
        InitShareGlobalConfigs();
        
        string tConfigFilePath = "Config/GameConfig";        
        string tConfigFileContent = Util.LoadResource<TextAsset>(tConfigFilePath).text;
        char[] CharDelimiters = { '\r', '\n' };
        // Splitting on both '\r' and '\n' with empty entries removed handles CRLF and LF files
        // alike and drops blank lines: "A=1\r\n\r\nB=2" gives ["A=1", "B=2"].
        string[] tConfigItems = tConfigFileContent.Split(CharDelimiters, System.StringSplitOptions.RemoveEmptyEntries);
        for (int index = 0; index < tConfigItems.Length; index++)
        {
            // Lines whose first character is '/' are treated as comments; only that one character
            // is checked, so "/X=1" is skipped too.
            if (tConfigItems[index][0] == '/')
            {
                continue;
            }

            char[] CharDelimiter = { '=' };
            // Only the first two pieces are used: "Key=Value" gives ["Key", "Value"], "A=b=c"
            // keeps just "b" as the value, and "Key=" yields one piece, so reading tStrings[1] for
            // a known key throws.
            string[] tStrings = tConfigItems[index].Split(CharDelimiter, System.StringSplitOptions.RemoveEmptyEntries);
            // Keys match exactly, case and spaces included: "LoginServerPort = 80" splits into
            // "LoginServerPort " and " 80", whose key matches no case and is ignored.
            string tKeyName = tStrings[0];
            switch (tKeyName)
            {
                case "LoginServerHost":
                    // String values are stored exactly as written after the '=', with no trimming.
                    LoginServerHost = tStrings[1];
                    break;
                case "LoginServerPort":
                    // Integer values use int.Parse with the current culture, unlike the float
                    // values, which use the invariant culture.
                    LoginServerPort = int.Parse(tStrings[1]);
                    break;                
                case "BarrackCheckBattleInterval":
                    BarrackCheckBattleInterval = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "MaxPathFindCountPerFrame":
                    MaxPathFindCountPerFrame = int.Parse(tStrings[1]);
                    break;
                case "MaxSearchEnemyCountPerFrame":
                    MaxSearchEnemyCountPerFrame = int.Parse(tStrings[1]);
                    break;
                case "FightSpeedUpmultiple":
                    FightSpeedUpmultiple = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "CaptainRotateSpeed":
                    this.CaptainRotateSpeed = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "NormalPawnRotateSpeed":
                    this.NormalPawnRotateSpeed = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "RefreshPathInterval":
                    this.RefreshPathInterval = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "SearchEnemyInterval":
                    this.SearchEnemyInterval = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "GridSizeForBuilding":
                    this.GridSizeForBuilding = int.Parse(tStrings[1]);
                    break;
                case "GridSizeForPath":
                    this.GridSizeForPath = int.Parse(tStrings[1]);
                    break;
                case "RoleGridCountForPath":
                    this.RoleGridCountForPath = int.Parse(tStrings[1]);
                    break;
                case "TotalProduceAbility":
                    this.TotalProduceAbility = int.Parse(tStrings[1]);
                    break;
                case "SceneGridPlaneYOffset":
                    this.SceneGridPlaneYOffset = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "BuildingGridPlaneYOffset":
                    this.BuildingGridPlaneYOffset = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "EnemyFlagScale":
                    this.EnemyFlagScale = int.Parse(tStrings[1]);
                    break;
                case "RoleGridCostMultiple":
                    this.RoleGridCostMultiple = int.Parse(tStrings[1]);
                    break;
                case "RoleGridCostMultipleAdd":
                    this.RoleGridCostMultipleAdd = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "RoleAreaCostMultiple":
                    this.RoleAreaCostMultiple = int.Parse(tStrings[1]);
                    break;
                case "RoleAreaCostMultipleAdd":
                    this.RoleAreaCostMultipleAdd = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "WidthForPlaceArmySide":
                    this.WidthForPlaceArmySide = int.Parse(tStrings[1]);
                    break;
                case "HightForPlaceArmySide":
                    this.HightForPlaceArmySide = int.Parse(tStrings[1]);
                    break;
                case "WidthForPlaceArmyMiddle":
                    this.WidthForPlaceArmyMiddle = int.Parse(tStrings[1]);
                    break;
                case "HightForPlaceArmyMiddle":
                    this.HightForPlaceArmyMiddle = int.Parse(tStrings[1]);
                    break;
                case "RestoreRate":
                    this.RestoreRate = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                // The file key is INJURED_POWER in upper case, not the field's spelling.
                case "INJURED_POWER":
                    this.Injured_power = int.Parse(tStrings[1]);
                    break;
                case "MinPowerForBattle":
                    this.MinPowerForBattle = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "PowerSubFactorForBattleSuccess":
                    this.PowerSubFactorForBattleSuccess = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "PowerSubFactorForBattleFail":
                    this.PowerSubFactorForBattleFail = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FightTimePerRound":
                    this.FightTimePerRound = int.Parse(tStrings[1]);
                    break;
                case "MainBasePositionInMap":
                    this.MainBasePositionInMap = int.Parse(tStrings[1]);
                    break;
                case "CameraFocusXPositionForFight":
                    this.CameraFocusXPositionForFight = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "CameraFocusZPositionForFight":
                    this.CameraFocusZPositionForFight = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "MainSceneName":
                    this.MainSceneName = tStrings[1];
                    break;
                case "MainBaseDefenseFigntSceneName":
                    this.MainBaseDefenseFigntSceneName = tStrings[1];
                    break;
                case "WorkerCount":
                    this.WorkerCount = int.Parse(tStrings[1]);
                    break;
                case "BaseBuildingMaxLevel":
                    this.BaseBuildingMaxLevel = int.Parse(tStrings[1]);
                    break;
                // Pipe-separated ids: "101|102||103" gives 101, 102 and 103, since empty entries
                // are dropped; a second DefenseBuildingList line would append its ids after the
                // first.
                case "DefenseBuildingList":
                    char[] CharDelimiters1 = { '|' };

                    string[] tDefenseBuildingList = tStrings[1].Split(CharDelimiters1, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach(var itemDefenseBuilding in tDefenseBuildingList)
                    {
                        this.DefenseBuildingList.Add(int.Parse(itemDefenseBuilding));
                    }
                    break;
                // Same pipe-separated format and append behaviour as DefenseBuildingList.
                case "FunctionBuildingList":
                    char[] CharDelimiters2 = { '|' };

                    string[] tFunctionBuildingList = tStrings[1].Split(CharDelimiters2, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (var itemFunctionBuilding in tFunctionBuildingList)
                    {
                        this.FunctionBuildingList.Add(int.Parse(itemFunctionBuilding));
                    }
                    break;
                // Same format again, read with an index loop instead of foreach; the resulting
                // list is the same.
                case "PitfallBuildingList":
                    char[] CharDelimiters3 = { '|' };

                    string[] tPitfallBuildingList = tStrings[1].Split(CharDelimiters3, System.StringSplitOptions.RemoveEmptyEntries);
                    for(int i=0;i<tPitfallBuildingList.Length;++i)
                    {
                        this.PitfallBuildingList.Add(int.Parse(tPitfallBuildingList[i]));
                    }
                    break;
                case "PreStartGameTime":
                    this.PreStartGameTime = int.Parse(tStrings[1]);
                    break;
                case "DamageCalculateFactor":
                    this.DamageCalculateFactor = float.Parse(tStrings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;
                // Unknown keys, including ones that differ only by case or surrounding spaces, are
                // skipped without error.
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// The override does nothing, so neither the loaded values nor bAlreadyInit are reset on
    /// uninit.
    /// </summary>
    public override void OnUninitSingleton()
    {
        
    }
}
