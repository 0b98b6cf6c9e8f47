/*
 * Defines fight commands that replay recorded actions. Each one carries a time and a type, sorts
 * by time, and applies its network message to the running fight when Excute is called. Placing
 * armies and using skills also start the battle. A move uses the commander index that a commander
 * placement stores on FightCommandPlayer, so a commander has to be placed first. Death commands
 * end the game or force a pawn's death, and the three lock-target commands do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using Common.Base;

// 战斗指令基类
public class FightCommand : IComparable
{
    /// <summary>
    /// Sort key; CompareTo orders commands by ascending time.
    /// </summary>
    public float time;
    public FightCommandType Type;

    // 排序用
    public int CompareTo(object obj)
    {
        // An argument that is not a FightCommand becomes null and throws on the next line. Equal
        // times compare as 0, so their relative order after a sort is not fixed.
        FightCommand other = obj as FightCommand;

        if (other.time < this.time) {
            return 1;
        } else if (other.time == this.time) {
            return 0;
        }
            
        return -1;
    }

    /// <summary>
    /// Base commands do nothing when executed.
    /// </summary>
    public virtual void Excute()
    {

    }
}

// 放置小兵指令
public class FightCommandPlaceArmy : FightCommand
{
    public msg_FightCommondPlaceArmy PlaceArmyCommond = new msg_FightCommondPlaceArmy();

    /// <summary>
    /// data.hero is never set here, so the army's position and offset are worked out only for a hero.
    /// </summary>
    public override void Excute()
    {
        // The army id is the current count of attack armies, so ids follow placement order: 0, 1,
        // 2.
        ArmyData data = new ArmyData();
        data.id = FightManager.GetInstance().GetAttackArmys().Count;
        // Recorded as the commander index even when this call places a soldier army.
        FightCommandPlayer.GetInstance().SetCommanderArmyIndex(data.id);
        data.mSide = ArmySide.Attack;
        if (data.hero != null)
            FightManager.GetInstance().InitHeroDamageFactor(data, data.hero.talentID);

        // An area id missing from the dictionary throws KeyNotFoundException.
        PlaceArmyArea area = FightCommandPlayer.GetInstance().GetPlaceArmyAreaDictionary()[PlaceArmyCommond.PlaceArmyAreaID];
        if (data.hero != null) {
            area.CalculateArmyPos(data);
            data.startPos = data.hero.offset;
            data.hero.offset = Vector3.zero;
        }
        // A negative SoldierID means a commander placement, built separately in Excute1; otherwise
        // the army already prepared for HeroID is placed in the area.
        if (PlaceArmyCommond.SoldierID < 0) {
            data.isCommander = true;
            Excute1();
        } else {
            int armyDataId = FightManager.GetInstance().GetMyArmyDatasIDByHeroId(PlaceArmyCommond.HeroID);
            FightManager.GetInstance().PlaceArmy(armyDataId, area);
        }

        // 放兵出来后需要自动开始战斗
        FightSceneController.GetInstance().SetBattleStart();
    }

    /// <summary>
    /// Builds a commander army from HeroID and lets the area compute its position. It then creates
    /// and registers the army and broadcasts ARMYPLACE and COMMANDERPLACE. When reached from
    /// Excute, the battle is started here and again after returning.
    /// </summary>
    public void Excute1()
    {
        ArmyData data = new ArmyData();
        data.id = FightManager.GetInstance().GetAttackArmys().Count;
        data.isCommander = true;
        HeroData commanderHero = new CommanderHeroData();
        FightCommandPlayer.GetInstance().SetCommanderArmyIndex(data.id);
        data.hero = commanderHero;
        data.hero.InitById(data.id, PlaceArmyCommond.HeroID);
        data.mSide = ArmySide.Attack;
        if (data.hero != null)
            FightManager.GetInstance().InitHeroDamageFactor(data, data.hero.talentID);

        PlaceArmyArea area = FightCommandPlayer.GetInstance().GetPlaceArmyAreaDictionary()[PlaceArmyCommond.PlaceArmyAreaID];
        area.CalculateArmyPos(data);
        // The area writes the position into hero.offset; it becomes the start position, and the
        // offset is reset to zero.
        data.startPos = data.hero.offset;
        data.hero.offset = Vector3.zero;
        Army army = ArmyFactory.GetInstance().CreateArmy(data);
        FightManager.GetInstance().AddAttackArmy(army);
		Messenger.Broadcast ("ARMYPLACE");
        Messenger.Broadcast("COMMANDERPLACE");

        // 放出统帅后自动开始战斗
        FightSceneController.GetInstance().SetBattleStart();
    }
}

// 统领某个小兵移动
public class FightCommandArmyMove : FightCommand
{
    public msg_FightCommandArmyMove MoveArmyCommand = new msg_FightCommandArmyMove();

    public override void Excute()
    {
        // A negative index means no commander has been placed, so the move is ignored.
        int commanderIndex = FightCommandPlayer.GetInstance().GetCommanderArmyIndex();
        if (commanderIndex < 0)
            return;

        Vector3 moveTarget = new Vector3(MoveArmyCommand.pos_x, MoveArmyCommand.pos_y, MoveArmyCommand.pos_z);
        GameObject hero = FightManager.GetInstance().GetMyArmys()[commanderIndex].GetHero();
        float delayTime = 0;
        // The delay is the length of the army position vector, its distance from the world origin.
        delayTime = FightManager.GetInstance().GetMyArmys()[commanderIndex].GetArmyPosition().magnitude;
        CommanderSkillManager.GetInstance().ReadyForSkill(moveTarget, delayTime);
        AnimationController controller = hero.GetComponent<AnimationController>();
        controller.SetState(AnimationState.skill);
        // The skill is readied and the skill animation set before the move, which is tagged
        // COMMANDER_SKILL.
        FightManager.GetInstance().MoveArmy(commanderIndex, moveTarget, ArmyMoveTargetType.COMMANDER_SKILL);
    }
}

// 魂符使用
public class FightCommandUseSkill : FightCommand
{
    public msg_FightCommandUseSkill UseSkillCommand = new msg_FightCommandUseSkill();
    public int skillType = -1;

    public override void Excute()
    {
        // 魂符解析
        int kind = (UseSkillCommand.treasureID % 10000 )/ 100;
        // The id's last four digits hold the kind and level, and the rest holds the data id:
        // 1230405 gives 405, so kind 4, level 5 and data id 123.
        int level = (UseSkillCommand.treasureID % 10000) % 100;
        int dataId = UseSkillCommand.treasureID / 10000; // Since the last two bits are skill level
        SkillTreasureData skillData = SkillManager.MakeSkillData(0, (SkillKind)kind, dataId, level);
        if (skillData != null)
            skillData.Enable = true;
        // AddSkill is still called when MakeSkillData returns null.
        SkillManager.GetInstance().AddSkill(
            new Vector3(UseSkillCommand.pos_x, UseSkillCommand.pos_y, UseSkillCommand.pos_z), 
            skillData, WhereForClick.LAND);

        FightSceneController.GetInstance().SetBattleStart();
    }
}

// 建筑死亡
public class FightCommandBuildingDeath : FightCommand
{
    public msg_FightCommandBuildingDeath BuildingDeathCommand = new msg_FightCommandBuildingDeath();

    public override void Excute()
    {
        // Only id -1 is handled, ending the game with no result; other ids are ignored.
        if (BuildingDeathCommand.buildingID == -1) {
            FightManager.GetInstance().GameOver(EFightResult.NONE);
            return;
        }
    }
}

// 士兵或武将死亡
public class FightCommandPawnDeath : FightCommand
{
    public msg_FightCommandPawnDeath PawnDeathCommand = new msg_FightCommandPawnDeath();

    public override void Excute()
    {
        Dictionary<int, Army> armys = null;
        // Side 1 selects the attackers and 2 the defenders; any other value leaves armys null, and
        // the loop throws NullReferenceException.
        if (PawnDeathCommand.armySide == 1) {
            armys = FightManager.GetInstance().GetAttackArmys();
        } else if (PawnDeathCommand.armySide == 2) {
            armys = FightManager.GetInstance().GetDefendArmys();
        }

        // 军队死亡
        foreach (var item in armys) {
            // Only the first army whose hero has the given heroID is handled; the method returns
            // after it either way.
            if (item.Value != null && item.Value.GetArmyData() != null && item.Value.GetArmyData().hero != null 
                && item.Value.GetArmyData().hero.heroID == PawnDeathCommand.heroID)
            {
                // Index -1 kills the hero; otherwise the soldier at that index dies. The method
                // returns silently if the index is out of range, the soldier is null or it has no
                // Attackable.
                if (PawnDeathCommand.soldierIndex == -1) {
                    if (item.Value.GetHero() == null)
                        return;

                    Attackable a = item.Value.GetHero().GetComponent<Attackable>();
                    if (a == null)
                        return;

                    a.ForceObjectDeathForCommandPlayer();
                }
                else {
                    if (item.Value.GetSoldiers().Count <= PawnDeathCommand.soldierIndex)
                        return;

                    if (item.Value.GetSoldiers()[PawnDeathCommand.soldierIndex] == null)
                        return;

                    Attackable a = item.Value.GetSoldiers()[PawnDeathCommand.soldierIndex].GetComponent<Attackable>();
                    if (a == null)
                        return;

                    a.ForceObjectDeathForCommandPlayer();
                }

                return;
            }
        }
    }
}

// 指定建筑目标攻击指令
public class FightCommandLockBuildingTarget : FightCommand
{
    public msg_FightCommandLockBuildingTarget LockBuildingTargetCommand = new msg_FightCommandLockBuildingTarget();

    /// <summary>
    /// Lock-target commands carry their message but apply nothing.
    /// </summary>
    public override void Excute()
    {
    }
}

// 指定英雄目标攻击指令
public class FightCommandLockHeroTarget : FightCommand
{
    public msg_FightCommandLockHeroTarget LockHeroTargetCommand = new msg_FightCommandLockHeroTarget();

    public override void Excute()
    {
    }
}

// 指定士兵目标攻击指令
public class FightCommandLockSoldierTarget : FightCommand
{
    public msg_FightCommandLockSoldierTarget LockSoldierTargetCommand = new msg_FightCommandLockSoldierTarget();

    public override void Excute()
    {
    }
}
