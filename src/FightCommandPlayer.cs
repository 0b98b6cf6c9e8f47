/*
 * Replays a recorded fight from a server message. The handler for message 20617 turns each typed
 * command array of the fight video into FightCommand objects, sorts them into a stored list,
 * builds MapBuilding objects from the building data and then loads the replay scene. StartReplay
 * copies the stored commands into a working list and records the start time. Update then runs and
 * removes each command once the elapsed time passes its timestamp. EndReplay clears the per-replay
 * state but keeps the stored commands, so the same video can be started again.
 */
using System;
using System.Collections.Generic;
using Common.Utils;
using UnityEngine;
using NetProto;
using Common.Base;

public class FightCommandPlayer : MonoSingleton<FightCommandPlayer>
{    
    /// <summary>
    /// Gates Update: no command runs until StartReplay sets this, and EndReplay turns it off again.
    /// </summary>
    private bool mStartReplay=false;
    /// <summary>
    /// Time.time at StartReplay; each command's time is treated as seconds after this moment.
    /// </summary>
    private float mStartReplayTime;
    /// <summary>
    /// Sorted master copy of the last received video. Only SetFightVideoCmd replaces it, and
    /// EndReplay leaves it intact.
    /// </summary>
    List<FightCommand> mFightCommandsStorage = new List<FightCommand>();
    /// <summary>
    /// Working copy that Update consumes; a command is removed from it once it has run.
    /// </summary>
    private List<FightCommand> mFightCommands = new List<FightCommand>();

    /// <summary>
    /// -1 means no commander index has been set; EndReplay restores it.
    /// </summary>
    private int mCommanderArmyIndex = -1;
    /// <summary>
    /// Placement areas keyed by id, registered during the replay through AddPlaceArmyArea.
    /// </summary>
    private Dictionary<int, PlaceArmyArea> mPlaceArmyAreaDictionary = new Dictionary<int, PlaceArmyArea>();
    /// <summary>
    /// Hero lists for barrack buildings, keyed by buildingId and filled by SetFightVideoBuilding.
    /// </summary>
    Dictionary<int, List<msg_CampHero>> mBarrackInfo = new Dictionary<int, List<msg_CampHero>>();
    private List<MapBuilding> mBuildingInfo = new List<MapBuilding>();
    private List<int> mTalentList = new List<int>();

    void Start()
    {
        NetMsgQueue.AddHandler(20617, OnGetFightVideo);
    }
    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20617, OnGetFightVideo);
    }

    public void AddPlaceArmyArea(int id, PlaceArmyArea placeArmyArea)
    {
        // A duplicate id or a null area is silently ignored, so the first registration for an id
        // wins.
        if (mPlaceArmyAreaDictionary.ContainsKey(id) || placeArmyArea == null)
        { return; }
        mPlaceArmyAreaDictionary.Add(id, placeArmyArea);
    }

    public Dictionary<int, List<msg_CampHero>> GetBarrackInfo()
    {
        // Returns the live dictionary, not a copy, so changes made by callers change this state.
        return mBarrackInfo;
    }

    public List<int> GetTalentList()
    {
        return mTalentList;
    }

    public List<MapBuilding> GetBuildingInfo()
    {
        return mBuildingInfo;
    }

    public void SetBuildingInfo(List<MapBuilding> info)
    {
        // Stores the caller's list reference, so EndReplay's Clear will empty that same list
        // object.
        mBuildingInfo = info;
    }

    public Dictionary<int, PlaceArmyArea> GetPlaceArmyAreaDictionary()
    {
        return mPlaceArmyAreaDictionary;
    }

    public void StartReplay()
    {
        // Calling this again restarts the replay from the first command, because the working list
        // is refilled from storage.
        mStartReplay = true;
        mStartReplayTime = Time.time;
        mFightCommands.Clear();
        // Update removes entries from the working copy only, so the stored recording survives for
        // a later replay.
        mFightCommands.AddRange(mFightCommandsStorage);
    }

    public void EndReplay()
    {
        mStartReplay = false;
        mFightCommands.Clear();
        // Placement areas, barracks, buildings and talents are all dropped, so a new video must
        // rebuild them.
        mPlaceArmyAreaDictionary.Clear();
        mCommanderArmyIndex = -1;
        mBarrackInfo.Clear();
        mBuildingInfo.Clear();
        mTalentList.Clear();
    }

    public void SetCommanderArmyIndex(int index)
    {
        mCommanderArmyIndex = index;
    }

    public int GetCommanderArmyIndex()
    {
        return mCommanderArmyIndex;
    }

    void Update()
    {
        if (!mStartReplay)
        {
            return;
        }

        if (mFightCommands.Count == 0)
        {
            return;
        }
        
        // Every remaining command is checked each frame. Example: with a start time of 10.0, a
        // command at time 2.5 runs on the first frame where Time.time is above 12.5. Because the
        // test is strict, a command at time 0 does not run in the same frame as StartReplay.
        for (int index = 0; index < mFightCommands.Count; index++)
        {
            if (Time.time - mStartReplayTime > mFightCommands[index].time)
            {
                mFightCommands[index].Excute();
                mFightCommands.RemoveAt(index);
                // Stepping back after RemoveAt keeps the element that shifted into this slot from
                // being skipped.
                index--;
            }
        }
    }
    
    private void ReceiveFightVideo(msg_g2c_map_fight_video videoInfo )
    {
        // Commands are converted before buildings are built, and both come from the same message.
        SetFightVideoCmd(videoInfo.video);
        SetFightVideoBuilding(videoInfo.buildingInfo);
    }

    public void SetFightVideoCmd(msg_FightVideoInfo video)
    {
        // Only the commands are reset here; building and barrack data are appended elsewhere and
        // cleared by EndReplay.
        mFightCommandsStorage.Clear();

        //PlaceArmy
        foreach (msg_FightCommondPlaceArmy placeArmyCommond in video.FightArmyArr)
        {
            // Each message is wrapped in its command type, and its time is copied to the command's
            // time field, which Update compares against the elapsed time.
            FightCommandPlaceArmy placeTempCommond = new FightCommandPlaceArmy();
            placeTempCommond.PlaceArmyCommond = placeArmyCommond;
            placeTempCommond.time = placeArmyCommond.time;
            mFightCommandsStorage.Add(placeTempCommond);
        }

        //MoveArmy
        foreach (msg_FightCommandArmyMove moveArmyCommand in video.FightArmyMoveArr)
        {
            FightCommandArmyMove moveTempCommand = new FightCommandArmyMove();
            moveTempCommand.MoveArmyCommand = moveArmyCommand;
            moveTempCommand.time = moveArmyCommand.time;
            mFightCommandsStorage.Add(moveTempCommand);
        }

        //UseSkill
        foreach (msg_FightCommandUseSkill useSkillCommand in video.FightUseSkillsArr)
        {
            FightCommandUseSkill tempCommond = new FightCommandUseSkill();
            tempCommond.UseSkillCommand = useSkillCommand;
            tempCommond.time = useSkillCommand.time;
            mFightCommandsStorage.Add(tempCommond);
        }

        foreach (msg_FightCommandBuildingDeath buildingDeathCommand in video.FightBuildingDeathArr)
        {
            FightCommandBuildingDeath buildingDeathTemp = new FightCommandBuildingDeath();
            buildingDeathTemp.BuildingDeathCommand = buildingDeathCommand;
            buildingDeathTemp.time = buildingDeathCommand.time;
            mFightCommandsStorage.Add(buildingDeathTemp);
        }

        foreach (msg_FightCommandPawnDeath pawnDeathCommand in video.FightPawnDeathArr)
        {
            FightCommandPawnDeath pawnDeathCommandTemp = new FightCommandPawnDeath();
            pawnDeathCommandTemp.PawnDeathCommand = pawnDeathCommand;
            pawnDeathCommandTemp.time = pawnDeathCommand.time;
            mFightCommandsStorage.Add(pawnDeathCommandTemp);
        }

        foreach (msg_FightCommandLockBuildingTarget lockBuildingCommand in video.FightLockBuildingArr)
        {
            FightCommandLockBuildingTarget LockBuildingCommandTemp = new FightCommandLockBuildingTarget();
            LockBuildingCommandTemp.LockBuildingTargetCommand = lockBuildingCommand;
            LockBuildingCommandTemp.time = lockBuildingCommand.time;
            mFightCommandsStorage.Add(LockBuildingCommandTemp);
        }

        foreach (msg_FightCommandLockHeroTarget lockHeroCommand in video.FightLockHeroArr)
        {
            FightCommandLockHeroTarget LockHeroCommand = new FightCommandLockHeroTarget();
            LockHeroCommand.LockHeroTargetCommand = lockHeroCommand;
            LockHeroCommand.time = lockHeroCommand.time;
            mFightCommandsStorage.Add(LockHeroCommand);

        }

        foreach (msg_FightCommandLockSoldierTarget lockSoldierCommand in video.FightLockSoldier)
        {
            FightCommandLockSoldierTarget tempLockSoldierCommand = new FightCommandLockSoldierTarget();
            tempLockSoldierCommand.LockSoldierTargetCommand = lockSoldierCommand;
            tempLockSoldierCommand.time = lockSoldierCommand.time;
            mFightCommandsStorage.Add(tempLockSoldierCommand);
        }

        // Merges the per-type arrays into one sequence using FightCommand's default comparison.
        mFightCommandsStorage.Sort();

        // Takes the video's list by reference, so EndReplay's Clear also empties the list inside
        // the message.
        mTalentList = video.talentList;
    }

    public void SetFightVideoBuilding(List<msg_PlayerBuildingInfo> buildingInfo)
    {
        uint typeID = 0;
        // The raw building list goes to MapDataManager before any MapBuilding objects are built
        // here.
        MapDataManager.GetInstance().SetTargetPlayerNormalBuildingInfoForPVP(buildingInfo);
        foreach (msg_PlayerBuildingInfo info in buildingInfo)
        {            
            // The type is the dataId divided by 10000. For example, 30105 gives 3, which becomes a
            // PitfallBuilding, and 40002 gives 4, which becomes a TotemBuilding. Any other
            // quotient below 100 becomes a plain MapBuilding.
            typeID = info.dataId / 10000;
            MapBuilding building = null;
            if (typeID < 100)
            {
                if (typeID == 3)
                {
                    building = new PitfallBuilding();
                    building.InitById(info.buildingId,(int) info.dataId);
                }
                else if (typeID == 4)
                {
                    building = new TotemBuilding();
                    building.InitById(info.buildingId, (int)info.dataId);
                }
                else
                {
                    building = new MapBuilding();
                    building.InitById(info.buildingId, (int)info.dataId);
                }
            }
            else
            {
                // For a dataId of 1,000,000 or more, only a Util result of 1 (pitfall) or 2
                // (totem) creates a building.
                if (Util.GetHighestBitOfPitfallOrTotemID((int)info.dataId) == 1)
                {
                    building = new PitfallBuilding();
                    building.InitById(info.buildingId, (int)info.dataId);
                }
                else if (Util.GetHighestBitOfPitfallOrTotemID((int)info.dataId) == 2)
                {
                    building = new TotemBuilding();
                    building.InitById(info.buildingId, (int)info.dataId);
                }
            }
            
            // The message's posY is stored as the grid's Z index.
            building.GridPosIndexForPlace.XIndex = info.posX;
            building.GridPosIndexForPlace.ZIndex = info.posY;

            mBuildingInfo.Add(building);

            if (building.type == MapBuildingType.Barrack)
            {
                // Dictionary.Add throws if the same buildingId occurs twice before EndReplay
                // clears the dictionary.
                mBarrackInfo.Add(info.buildingId, info.hero);
            }
        }
    }

    private void OnGetFightVideo(object Sender, EventArgs Pack)
    {
        msg_g2c_map_fight_video getData = new msg_g2c_map_fight_video();
        msg_g2c_map_fight_video getVideo = ((EventArgsNetPackage)(Pack)).package.GetProtoData<msg_g2c_map_fight_video>();
        getData = getVideo;
        // The server time is synced and the screen unlocked whatever the result; only a result of
        // 0 goes on to the replay.
        ServerTimer.GetInstance().UpdateTime(getData.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();
        if ((int)getData.result == 0)
        {
            ReceiveFightVideo(getData);
            // The mode must be set before asking for the scene name. FIGHT_VIDEO_REPLAY is also
            // absent from FightCommandRecorder's recording modes, so a replay records nothing.
            MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.FIGHT_VIDEO_REPLAY);
            SceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
    }
    /// <summary>
    /// Nothing to release when the singleton is torn down.
    /// </summary>
    public override void OnUninitSingleton()
    {
    }
}
