/*
 * Plays a scripted list of enemy waves in a defense fight. DefenseFightScriptParse finds the
 * script file through the current defense fight id. ParseDefenseFile turns each row into army
 * data, picks its side and id, and pre-caches the army. Update spawns waves from the front of the
 * queue once elapsed battle time reaches their appear time, and GenerateArmy places the hero and
 * its soldiers on path grids laid out by GetArmyGrids and GetPathGrid. The queue keeps file order,
 * so rows need to be listed by ascending time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using Common.Base;

/// <remarks>
/// 考虑到生成的兵有可能在战斗开始前没缓存好，生成单位时需要先调用ArmyFactory.GenerateArmyForCache()，进行这项工作。
/// </remarks>
public class DefenseFightScriptManager : MonoSceneSingleton<DefenseFightScriptManager>
{
    /// <summary>
    /// Replaced as a whole by DefenseFightScriptParse and drained by Update; IsGenerateArmyEnd
    /// reports when it is empty.
    /// </summary>
    private Queue<ScriptEnemyData> ScriptEnemyDatas = new Queue<ScriptEnemyData>();

    private void Start()
    {

    }

    private void Update()
    {
        // No wave spawns before the battle starts, however much time has passed.
        if (!FightSceneController.GetInstance().BattleIsStarted())
        {
            return;
        }

		// AppearTime是秒数，如果类似[1.7,1.8]这样在对应秒中出兵，应配为1.8
		while (ScriptEnemyDatas.Count > 0) {
            ScriptEnemyData item = ScriptEnemyDatas.Peek ();
			// Elapsed time is the round length minus the time left: with 180 s per round and 178.5
			// s left, waves up to 1.5 s spawn. Only the head is checked, so a row with a later
			// time holds back every row queued behind it.
			if (GlobalConfig.GetInstance ().FightTimePerRound - FightSceneController.GetInstance ().GetFightRemainTime () >= item.AppearTime) {
				ScriptEnemyData data = ScriptEnemyDatas.Dequeue ();
				GenerateArmy ( data );
			} else {
				break;
			}
		}
    }

    /// <summary>
    /// Sizes a scripted army from tables. The hero's command id and level give a command total, the
    /// soldier's needcommander column gives the cost per soldier, and integer division gives the
    /// count: 30 and 4 give 7 soldiers. A needcommander of 0 throws DivideByZeroException.
    /// </summary>
    public static ArmyData MakeArmyData(int heroFirstID, int heroLevel, int soldierLevel, int heroTalentLevel = 0)
    {
        //根据英雄ID获取统帅
        int commanderId = TableDataManager.GetInstance().heroesTable.GetInt(heroFirstID, "commandid");
        //根据统帅ID和等级获取带兵数
        int commandNumber = TableDataManager.GetInstance().commandTable.GetInt(commanderId, "lvl" + heroLevel.ToString());

        //根据英雄ID获取兵ID
    	int soldierId = TableDataManager.GetInstance().heroesTable.GetInt(heroFirstID, "soliderid");

		// Levelled ids are the base id plus level minus one, so soldier level 3 maps to soldierId
		// + 2; the hero id below is built the same way.
		int soldierData = soldierId + soldierLevel - 1;
        //根据兵ID获取单个兵需要的带兵数
        int unitSoldierNeedCommand = TableDataManager.GetInstance().soldiersTable.GetInt(soldierId, "needcommander");
		//计算兵数=带兵数/单个兵需要的带兵数
		int soldierNumber = Mathf.FloorToInt( commandNumber / unitSoldierNeedCommand );

        ArmySide armySide = ArmySide.None;
        // In the three defense modes scripted enemies attack; elsewhere they defend.
        // ParseDefenseFile overwrites this side afterwards.
        if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE
            || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            armySide = ArmySide.Attack;
        }
        else
        {
            armySide = ArmySide.Defend;
        }

        ArmyData scriptArmyData = ArmyDataParser.InitArmyData(heroFirstID + heroLevel - 1, soldierData, soldierNumber, armySide, heroTalentLevel);

        if ( scriptArmyData.hero != null )
        {
            // Models are loaded into the fight_object group ahead of the spawn; only the first
            // soldier's model is loaded for the whole army.
            ResourceLoader.LoadResource<GameObject>(string.Format("Prefab/Pawn/{0}"
                , scriptArmyData.hero.model), "fight_object");
        }

        if (scriptArmyData.soldiers.Length > 0 && scriptArmyData.soldiers[0] != null)
        {
            ResourceLoader.LoadResource<GameObject>(string.Format("Prefab/Pawn/{0}"
                , scriptArmyData.soldiers[0].model), "fight_object");
        }

        return scriptArmyData;
    }

    public static Army GenerateArmy(ScriptEnemyData enemyData)
    {
		// One grid for the hero plus one for each soldier.
		List<GridIndex> armyGrids = GetArmyGrids( enemyData.AppearPosition, enemyData.ScriptArmyData.soldiers.Length + 1 );
        return FightManager.GetInstance().CreateArmySpecifyGrid( enemyData.ScriptArmyData, armyGrids );
    }

    /// <summary>
    /// Returns the hero's path grid first, then soldier slots in the order row 0 columns 0 to 2,
    /// then row 1, and so on. There are at most 8 rows of 3, so at most 25 grids come back even if
    /// more are asked for.
    /// </summary>
    public static List<GridIndex> GetArmyGrids(GridIndex heroGrid, int gridCount) {
        List<GridIndex> listIndex = new List<GridIndex>();
        GridIndex pathHeroIndex = GridPlane.ConvertToPathGridIndex(heroGrid);
        listIndex.Add(pathHeroIndex);
        if (gridCount == 1)
        {
            return listIndex;
        }

        for (int k = 0; k < 8; k++)
        {
            for(int j = 0; j < 3; j++)
            {
                listIndex.Add(GetPathGrid(pathHeroIndex, k, j));

                if (listIndex.Count >= gridCount)
                {
                    return listIndex;
                }
            }
        }
        return listIndex;
    }

	/// <summary>
	/// Soldiers sit three path cells apart. The two tests split the grid along its diagonals into
	/// four quarters, and rows step by 3 in -Z, +X, -X or +Z depending on which quarter holds the
	/// hero, with columns at -3, 0 and +3 across that direction. Example: on a 60 by 60 path grid
	/// with the hero at (10, 5), X &gt;= Z and 15 - 60 &lt; 0, so row 0 column 0 is (7, 2) and row
	/// 1 column 2 is (13, -1).
	/// </summary>
	public static GridIndex GetPathGrid(GridIndex heroGrid, int row, int column)
	{
        int XCount = GridPlane.GetXGridCountForPath();
        int ZCount = GridPlane.GetZGridCountForPath();
        GridIndex myGrid = new GridIndex(-1, -1);
        int intevalOfSoldier = 3;

        if (heroGrid.XIndex >= heroGrid.ZIndex)
        {
            if (heroGrid.XIndex + heroGrid.ZIndex - XCount < 0)
            {
                myGrid.XIndex = heroGrid.XIndex - intevalOfSoldier;
                myGrid.ZIndex = heroGrid.ZIndex;
                myGrid.XIndex += column * intevalOfSoldier;
                myGrid.ZIndex -= (row + 1) * intevalOfSoldier;
            }
            else
            {
                myGrid.XIndex = heroGrid.XIndex;
                myGrid.ZIndex = heroGrid.ZIndex - intevalOfSoldier;
                myGrid.XIndex += (row + 1) * intevalOfSoldier;
                myGrid.ZIndex += column * intevalOfSoldier;
            }
        }
        else
        {
            if (heroGrid.XIndex + heroGrid.ZIndex - ZCount < 0)
            {
                myGrid.XIndex = heroGrid.XIndex;
                myGrid.ZIndex = heroGrid.ZIndex - intevalOfSoldier;
                myGrid.XIndex -= (row + 1) * intevalOfSoldier;
                myGrid.ZIndex += column * intevalOfSoldier;
            }
            else
            {
                myGrid.XIndex = heroGrid.XIndex - intevalOfSoldier;
                myGrid.ZIndex = heroGrid.ZIndex;
                myGrid.XIndex += column * intevalOfSoldier;
                myGrid.ZIndex += (row + 1) * intevalOfSoldier;
            }
        }

        return myGrid;
	}

	public void DefenseFightScriptParse()
	{
		// Needs to run before the battle starts so that Update has waves to spawn. The file path
		// is DefenseFightScript/ followed by the script id from the defense table.
		int defenseFightId = MapDataManager.GetInstance ().GetDefenseFightID();
		int scriptId = TableDataManager.GetInstance ().defenseTable.GetInt (defenseFightId, "scriptid");
		string fileName = "DefenseFightScript/" + scriptId.ToString();
		ScriptEnemyDatas = ParseDefenseFile( fileName );
	}

	/// <summary>
	/// Each row is time+x+z+heroFirstId+heroLevel+soldierLevel, separated by '+'. Rows with fewer
	/// than six columns are skipped and extra columns are ignored, and a missing resource gives an
	/// empty queue. Time is parsed with the invariant culture, so it uses a dot; a malformed number
	/// throws FormatException and ends the parse.
	/// </summary>
	public static Queue<ScriptEnemyData> ParseDefenseFile(string filePath) 
	{
		Queue<ScriptEnemyData> defenseQueue = new Queue<ScriptEnemyData> (); 

        TextAsset tt = Util.LoadResource<TextAsset>(filePath);
        if (tt == null)
        {
            return defenseQueue;
        }

        string str = tt.text;
        char[] rowSeparator = new char[2] { '\r', '\n' };
        string[] rows = str.Split(rowSeparator, StringSplitOptions.RemoveEmptyEntries);

        for (int j = 0; j < rows.Length; j++)
        {
            if (rows[j] == string.Empty)
            {
                continue;
            }

            char[] colSeparator = new char[] { '+' };
            string[] cols = rows[j].Split(colSeparator, StringSplitOptions.RemoveEmptyEntries);

            // 保证每一行都不少于6列
            if (cols.Length < 6)
            {
                continue;
            }

			ScriptEnemyData enemyData = new ScriptEnemyData ();
			enemyData.AppearTime = float.Parse (cols [0], System.Globalization.CultureInfo.InvariantCulture);
			enemyData.AppearPosition = new GridIndex (int.Parse (cols [1]), int.Parse (cols [2]));
			enemyData.ScriptArmyData = MakeArmyData (int.Parse (cols [3]), int.Parse (cols [4]), int.Parse (cols [5]), 1);

            // 教学中固定从右边出兵，后续再考虑如果需要左边出兵，在脚本里处理
            if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.ShowFight) {
                enemyData.ScriptArmyData.mSide = ArmySide.Defend;
            } else {
                // During the defense-fight guide only time-zero waves defend and the rest attack;
                // once that guide is completed, every wave attacks.
                enemyData.ScriptArmyData.mSide = UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight) ?
                ArmySide.Attack : (enemyData.AppearTime == 0) ? ArmySide.Defend : ArmySide.Attack;
            }

            // The id depends on the side, so it is generated only after the side is final.
            enemyData.ScriptArmyData.id = FightManager.GetInstance().GenerateArmyID(enemyData.ScriptArmyData.mSide);
			defenseQueue.Enqueue (enemyData);

			if (enemyData.ScriptArmyData != null && enemyData.ScriptArmyData.hero != null) {
				// Talent data is only made for armies that have a hero.
				FightManager.GetInstance ().MakeArmyTalentData (enemyData.ScriptArmyData);
			}

			if (enemyData.ScriptArmyData != null) {
				ArmyFactory.GetInstance ().GenerateArmyForCache (enemyData.ScriptArmyData);
			}
		}
		return defenseQueue;
    }

	public bool IsGenerateArmyEnd()
	{
		// Also true when no script was loaded, since the queue starts empty.
		return ScriptEnemyDatas.Count == 0;
	}
}
