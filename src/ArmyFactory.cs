using System.Collections.Generic;
using Common.Base;
using UnityEngine;

/// <summary>
/// 部队工厂：makes the pawns of an army (the model prefab "Prefab/Pawn/{model}" with the fight
/// components) and keeps armies made ahead of the fight (GenerateArmyForCache) hidden until
/// CreateArmy or GetCacheArmy hands them out.
/// </summary>
public class ArmyFactory : MonoSceneSingleton<ArmyFactory>
{
    private Dictionary<ArmyData, Army> mCache = new Dictionary<ArmyData, Army>();

    /// <summary>
    /// Makes the army's pawns now, hidden, so that placing it later loads nothing.
    /// </summary>
    public Army GenerateArmyForCache(ArmyData data)
    {
        Army army;
        if (!mCache.TryGetValue(data, out army))
        {
            army = MakeArmy(data);
            SetArmyActive(army, false);
            mCache.Add(data, army);
        }
        return army;
    }

    /// <summary>
    /// A cached army of that side and id, or null.
    /// </summary>
    public Army GetCacheArmy(ArmySide side, int armyId)
    {
        foreach (KeyValuePair<ArmyData, Army> pair in mCache)
        {
            if (pair.Key.mSide == side && pair.Key.id == armyId && pair.Value.GetPawns().Count > 0)
            {
                return pair.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Puts the army on the field: the cached one for this data, else a new one. With grids, the
    /// hero stands on the first path grid and the soldiers on the next ones.
    /// </summary>
    public Army CreateArmy(ArmyData data, List<GridIndex> armyPosGrids = null)
    {
        Army army;
        if (mCache.TryGetValue(data, out army) && army.GetPawns().Count > 0)
        {
            mCache.Remove(data);
        }
        else
        {
            army = MakeArmy(data);
        }
        SetArmyActive(army, true);
        if (armyPosGrids != null && armyPosGrids.Count > 0)
        {
            data.startPos = GridPlane.GetPathGridPosition(armyPosGrids[0]);
            int grid = 1;
            if (army.GetHero() != null)
            {
                army.GetHero().transform.position = data.startPos;
            }
            else
            {
                grid = 0;
            }
            for (int i = 0; i < army.GetSoldiers().Count; i++, grid++)
            {
                army.GetSoldiers()[i].transform.position = GridPlane.GetPathGridPosition(armyPosGrids[Mathf.Min(grid, armyPosGrids.Count - 1)]);
            }
        }
        List<GameObject> soldiers = new List<GameObject>(army.GetSoldiers());
        MonoSceneSingleton<FightManager>.GetInstance().TalentApply(data, army.GetHero(), soldiers);
        List<GameObject> pawns = army.GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            FightManager.GetInstance().AddPawnSearchEnemyInfo(pawns[i].GetInstanceID(), pawns[i].GetComponent<SearchEnemyController>());
        }
        return army;
    }

    /// <summary>
    /// The hero stands at pos, each soldier at pos plus its offset.
    /// </summary>
    public static void ArmyPositionSet(Army army, Vector3 pos)
    {
        if (army == null)
        {
            return;
        }
        if (army.GetHero() != null)
        {
            army.GetHero().transform.position = pos;
        }
        for (int i = 0; i < army.GetSoldiers().Count; i++)
        {
            if (army.GetSoldiers()[i] != null)
            {
                army.GetSoldiers()[i].transform.position = pos + army.GetSoldiers()[i].GetComponent<SoldierController>().armyOffset;
            }
        }
    }

    /// <summary>
    /// Hands the hero's trigger talents to the right place: BATTLE ones fire now, DEAD and
    /// HEALTH_PERCENT ones go to the hero's Attackable, ATTACK_COUNT ones to its AttackController.
    /// </summary>
    public static void CheckBattleTalentTrigger(Army army)
    {
        if (army == null || army.GetHero() == null)
        {
            return;
        }
        ArmyHeroData hero = army.GetArmyData().hero as ArmyHeroData;
        if (hero == null)
        {
            return;
        }
        foreach (KeyValuePair<TalentTriggerType, List<TalentData>> pair in hero.GetTalentsForTrigger())
        {
            if (pair.Value == null)
            {
                continue;
            }
            switch (pair.Key)
            {
                case TalentTriggerType.BATTLE:
                    for (int i = 0; i < pair.Value.Count; i++)
                    {
                        AttackController.TriggerTalent(army, pair.Value[i]);
                    }
                    break;
                case TalentTriggerType.DEAD:
                    army.GetHero().GetComponent<Attackable>().AddDeathTalentData(new List<TalentData>(pair.Value));
                    break;
                case TalentTriggerType.HEALTH_PERCENT:
                    army.GetHero().GetComponent<Attackable>().AddHealthPercentTallentData(new List<TalentData>(pair.Value));
                    break;
                case TalentTriggerType.ATTACK_COUNT:
                    army.GetHero().GetComponent<AttackController>().SetAttackCountTalents(pair.Value);
                    break;
            }
        }
    }

    /// <summary>
    /// 王国守卫换关：drops the cached armies.
    /// </summary>
    public void ClearCacheByKingdefense()
    {
        foreach (Army army in mCache.Values)
        {
            army.Uninit();
        }
        mCache.Clear();
    }

    private Army MakeArmy(ArmyData data)
    {
        Army army = new Army(data);
        if (data.hero != null)
        {
            PawnType type = data.isCommander ? PawnType.COMMANDER : PawnType.HERO;
            GameObject hero = MakePawn(army, data.hero, type, data.startPos);
            hero.AddComponent<HeroController>().Init(data.hero);
            if (data.isCommander)
            {
                hero.AddComponent<CommanderSkillOperate>();
            }
            army.SetHero(hero);
        }
        for (int i = 0; i < data.soldiers.Length; i++)
        {
            if (data.soldiers[i] == null)
            {
                continue;
            }
            GameObject soldier = MakePawn(army, data.soldiers[i], PawnType.SOLDIER, data.startPos + data.soldiers[i].offset);
            soldier.AddComponent<SoldierController>().Init(data.soldiers[i]);
            army.AddSoldier(soldier);
        }
        return army;
    }

    private GameObject MakePawn(Army army, HeroData data, PawnType type, Vector3 pos)
    {
        GameObject prefab = ResourceLoader.LoadResource<GameObject>("Prefab/Pawn/" + data.model, "fight_object");
        GameObject pawn = prefab != null ? (GameObject)Instantiate(prefab, pos, Quaternion.identity) : new GameObject(data.model);
        pawn.transform.position = pos;
        if (data.ModelScale > 0)
        {
            pawn.transform.localScale = Vector3.one * data.ModelScale;
        }
        // ImpactControllerManager before WorldObject, and WorldObject's type before Attackable:
        // their Awake look each other up.
        Need<ImpactControllerManager>(pawn);
        Need<WorldObject>(pawn).WOType = WorldObjectType.Pawn;
        FightObject fightObject = Need<FightObject>(pawn);
        Need<Animator>(pawn);
        Need<AnimationController>(pawn);
        Attackable attackable = Need<Attackable>(pawn);
        AttackController attack = Need<AttackController>(pawn);
        MoveController move = Need<MoveController>(pawn);
        Need<SearchEnemyController>(pawn);
        Need<AStar>(pawn);
        fightObject.Init(army, type);
        // Each pawn works on its own copy of the data, so hp and impacts stay its own.
        AttackableData attackableData = Util.DeepCopy<AttackableData>(data.attackable);
        DamageData damage = Util.DeepCopy<DamageData>(data.damage);
        attackable.Init(attackableData, damage);
        attack.Init(Util.DeepCopy<AttackData>(data.attack), damage);
        move.Init(Util.DeepCopy<MoveAIData>(data.moveAI));
        return pawn;
    }

    private static T Need<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }

    private static void SetArmyActive(Army army, bool active)
    {
        List<GameObject> pawns = army.GetPawns();
        for (int i = 0; i < pawns.Count; i++)
        {
            pawns[i].SetActive(active);
        }
    }
}
