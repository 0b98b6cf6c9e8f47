/*
 * Records the player's fight actions as FightCommand objects in a first-in, first-out queue, but
 * only while the current map mode is one of six attack modes. Each Add method builds its typed
 * command, sets Type and fills the embedded message, with time first, and then enqueues it through
 * AddFightCommands. Other code reads the live queue with GetCommands and empties it with
 * ClearCommands. Only the embedded message's time is set; FightCommandPlayer builds new wrappers
 * and copies time from the message when it replays.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

public class FightCommandRecorder : Singleton<FightCommandRecorder>
{
    /// <summary>
    /// 512 is only the starting capacity; the queue grows as needed.
    /// </summary>
    private Queue<FightCommand> mFightCommands = new Queue<FightCommand>(512);

    public void AddPlaceCommand(float time,int placeArmyAreaID,int heroID, int soldierCount, int soldierID)
    {
        // Outside the recording modes every Add method returns without building anything.
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandPlaceArmy tempCommond = new FightCommandPlaceArmy();
        tempCommond.Type = FightCommandType.PLACE_ARMY;
        // Replay treats this value as seconds after StartReplay.
        tempCommond.PlaceArmyCommond.time = time;
        tempCommond.PlaceArmyCommond.PlaceArmyAreaID = placeArmyAreaID;
        tempCommond.PlaceArmyCommond.HeroID = heroID;
        tempCommond.PlaceArmyCommond.SoldierCount = soldierCount;
        tempCommond.PlaceArmyCommond.SoldierID = soldierID;

        AddFightCommands(tempCommond);
    }

    public void AddMoveCommand(float time, Vector3 vPos)
    {
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandArmyMove tempCommand = new FightCommandArmyMove();
        tempCommand.Type = FightCommandType.MOVE_ARMY;
        tempCommand.MoveArmyCommand.time = time;
        // All three position components are kept as given.
        tempCommand.MoveArmyCommand.pos_x = vPos.x;
        tempCommand.MoveArmyCommand.pos_y = vPos.y;
        tempCommand.MoveArmyCommand.pos_z = vPos.z;

        AddFightCommands(tempCommand);
    }

    public void AddSkillCommand(float time, int skillid,int type, int qt, Vector3 position)
    {
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandUseSkill tempCommond = new FightCommandUseSkill();
        tempCommond.Type = FightCommandType.USE_SKILL;
        tempCommond.UseSkillCommand.time = time;
        // Packs three numbers into one. For example, skillid 12, type 3 and qt 5 give 120000 + 300
        // + 5 = 120305. The parts can be read back apart only while type and qt stay within 0 to
        // 99, and a skillid above 214748 overflows int.
        tempCommond.UseSkillCommand.treasureID = skillid * 10000 + type * 100 + qt;
        tempCommond.UseSkillCommand.pos_x = position.x;
        tempCommond.UseSkillCommand.pos_y = position.y;
        tempCommond.UseSkillCommand.pos_z = position.z;

        AddFightCommands(tempCommond);        
    }

    public void AddBuildingDeathCommand(float time, int buildingID)
    {
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandBuildingDeath tempCommond = new FightCommandBuildingDeath();
        tempCommond.Type = FightCommandType.BUILDING_DEATH;
        tempCommond.BuildingDeathCommand.time = time;
        tempCommond.BuildingDeathCommand.buildingID = buildingID;

        AddFightCommands(tempCommond);
    }

    public void AddPawnDeathCommand(float time, ArmySide side, int heroID, int soldierIndex)
    {
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandPawnDeath tempCommond = new FightCommandPawnDeath();
        tempCommond.Type = FightCommandType.PAWN_DEATH;
        tempCommond.PawnDeathCommand.time = time;
        // The side is stored as its int enum value for the message.
        tempCommond.PawnDeathCommand.armySide = (int)side;
        tempCommond.PawnDeathCommand.heroID = heroID;
        tempCommond.PawnDeathCommand.soldierIndex = soldierIndex;       
        AddFightCommands(tempCommond);
    }

    public void AddLockBuildingTargetCommand(float time, int buildingID)
    {
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandLockBuildingTarget tempCommond = new FightCommandLockBuildingTarget();
        tempCommond.Type = FightCommandType.LOCK_BUILDING_TARGET;
        tempCommond.LockBuildingTargetCommand.time = time;
        tempCommond.LockBuildingTargetCommand.buildingID = buildingID;

        AddFightCommands(tempCommond);
    }

    public void AddLockHeroTargetCommand(float time, int heroID)
    {
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandLockHeroTarget tempCommond = new FightCommandLockHeroTarget();
        tempCommond.Type = FightCommandType.LOCK_HERO_TARGET;
        tempCommond.LockHeroTargetCommand.time = time;
        tempCommond.LockHeroTargetCommand.heroID = heroID;

        AddFightCommands(tempCommond);
    }

    public void AddLockSoldierTargetCommand(float time,int heroID, int soldierIndex)
    {
        if (!ISRecordCommand())
        {
            return;
        }

        FightCommandLockSoldierTarget tempCommond = new FightCommandLockSoldierTarget();
        tempCommond.Type = FightCommandType.LOCK_SOLDIER_TARGET;
        tempCommond.LockSoldierTargetCommand.time = time;
        tempCommond.LockSoldierTargetCommand.heroID = heroID;
        tempCommond.LockSoldierTargetCommand.soldierIndex = soldierIndex;

        AddFightCommands(tempCommond);
    }

    private void AddFightCommands(FightCommand cmd)
    {
        // The single point through which all recorded commands enter the queue, in call order.
        mFightCommands.Enqueue(cmd); 
    }

    public Queue<FightCommand> GetCommands()
    {
        // Returns the live queue, so a caller that dequeues from it consumes the recording.
        return mFightCommands;
    }

    public void ClearCommands()
    {
        mFightCommands.Clear();
    }

    public bool ISRecordCommand()
    {
        // Any one of the six listed modes enables recording; every other mode, including
        // FIGHT_VIDEO_REPLAY, returns false.
        if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP||
            MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP||
            MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE||
            MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE||
            MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR||
            MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP)
        {
            return true;
        }
        return false;
    }
}
