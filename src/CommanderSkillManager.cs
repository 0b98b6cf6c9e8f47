/*
 * Scene singleton that drives aiming and casting of the commander skill held in CurSkillData.
 * Start builds a hidden aim arrow and a hidden circular pre-drop marker. While aiming, callers
 * position these, and the marker is scaled by the skill radius. ReadyForSkill stores the target,
 * clears the per-cast hit list and computes the rush speed. StartSkill then either spawns a pooled
 * effect at the target (Circle) or starts the floor effect from the commander (Road). For Road
 * skills, TraceRoad is fed positions along the path and damages and applies impacts to each target
 * found there, at most once per cast.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;
using Debug = Common.Utils.DebugHelper;

public class CommanderSkillManager : MonoSceneSingleton<CommanderSkillManager>
{
    GameObject mSkillPreDropEffect;
    Material mSkillPreDropEffectMaterial;
    GameObject mSkillArrow;
    CommanderSkillArrow mCommanderSkillArrow;


    CommanderSkillData mData;

    //地面技能相关
    GameObject mCommanderSkillFloorEffect;
    /// <summary>
    /// Created by InitCommanderSkillFloorEffect and needed by Road casts in StartSkill.
    /// </summary>
    CommanderSkillFloorEffectController mCommanderSkillFloorEffectController;

    //路径技能相关
    List<GameObject> mSkillRoadTargets = new List<GameObject>();

    /// <summary>
    /// Set by ReadyForSkill and read by StartSkill and GetTargetPosition. It stays zero until the
    /// first ReadyForSkill call.
    /// </summary>
    Vector3 mSkillTargetPosition = Vector3.zero;

	/// <summary>
	/// Creates the arrow and the pre-drop marker once per scene, both inactive until aiming shows
	/// them.
	/// </summary>
	void Start () 
    {
        mSkillArrow =
            Instantiate(Util.LoadResource<GameObject>("Prefab/Skills/CommanderSkillArrow"),
                        Vector3.zero, Quaternion.identity) as GameObject;
        mSkillArrow.SetActive(false);
        mCommanderSkillArrow = mSkillArrow.GetComponent<CommanderSkillArrow>();
        InitPreDropEffect();
    }

    /// <summary>
    /// Reads mData.FloorEffect, so CurSkillData must be set first, or this throws. It must also run
    /// before a Road skill's StartSkill.
    /// </summary>
    public void InitCommanderSkillFloorEffect()
    {
        mCommanderSkillFloorEffect = GameObject.Instantiate
        (ResourceLoader.LoadResource<GameObject>("Prefab/Skills/CommanderSkillFloorEffect"));
        mCommanderSkillFloorEffectController = mCommanderSkillFloorEffect.GetComponent<CommanderSkillFloorEffectController>();
        mCommanderSkillFloorEffectController.InitEffects(mData.FloorEffect);
        mCommanderSkillFloorEffect.SetActive(false);
    }

    void Update () 
    {
	}

    public void SetSkillPreDropEffectColor(Color col)
    {
        if (mSkillPreDropEffect == null)
        {
            return;
        }
        // Skips SetColor when the color is unchanged.
        if (col == mSkillPreDropEffectMaterial.GetColor("_Color"))
        {
            return;
        }
        mSkillPreDropEffectMaterial.SetColor("_Color", col);
    }

    public void SetCommanderSkillArrowInfo(Vector3 pos, float length, Vector3 direction)
    {
        if (mData == null)
        {
            return;
        }
        mSkillArrow.transform.position = pos;
        mSkillArrow.SetActive(true);
        // mCommanderSkillArrow was fetched from mSkillArrow, so this sets the same transform as
        // above. The arrow ends up at pos's x and z, at height 6.
        mCommanderSkillArrow.transform.position = new Vector3(pos.x, 6, pos.z);
        mCommanderSkillArrow.SetArrowLength(length);
        mCommanderSkillArrow.SetArrowRotate(direction);
    }

    public void InitPreDropEffect()
    {
        mSkillPreDropEffect =
            Instantiate(Util.LoadResource<GameObject>("Prefab/2D/CaptainSkillPreDropEffect"), Vector3.zero, Quaternion.identity) as GameObject;
        mSkillPreDropEffect.SetActive(false);
        // Renderer.material gives this renderer its own material instance, so color changes affect
        // only this marker.
        mSkillPreDropEffectMaterial = mSkillPreDropEffect.GetComponent<Renderer>().material;
    }

    public void SetSkillPreDropEffectPos(Vector3 pos)
    {
        if (mData == null)
        {
            return;
        }
        // Uses integer arithmetic on the level's radius. A radius of 25 gives 50 / 10 = 5, and 24
        // gives 48 / 10 = 4 after truncation.
        mSkillPreDropEffect.transform.localScale = new Vector3(mData.GetRadius()*2/10, mData.GetRadius()*2/10, mData.GetRadius()*2/10);
        mSkillPreDropEffect.transform.position = pos;
        if (!mSkillPreDropEffect.activeSelf)
        {
            mSkillPreDropEffect.SetActive(true);
        }
    }

    public void HideSkillArrow()
    {
        if (mSkillArrow != null)
        {
            mSkillArrow.SetActive(false);
        }
    }

    public void HidePreDropEffect()
    {
        // Requires InitPreDropEffect to have run, which Start does. Otherwise mSkillPreDropEffect
        // is null here.
        if (mSkillPreDropEffect.activeSelf)
        {
            mSkillPreDropEffect.SetActive(false);
        }
    }

    public CommanderSkillData CurSkillData
    {
        set { mData = value; }
        get { return mData; }
    }

    public void ReadyForSkill(Vector3 target, float distance)
    {
        mSkillTargetPosition = target;
        // Clearing the hit list starts a new cast, so TraceRoad can hit every target again.
        mSkillRoadTargets.Clear();

        // Divides a float by an int, giving a float result. For example, distance 30 and RushTime
        // 500 give 30 / 500 * 1000 = 60. A RushTime of 0 yields infinity, or NaN when distance is
        // also 0, rather than an exception.
        mData.MoveSpeedWhenSkill = distance / mData.RushTime * 1000f;
    }

    public Vector3 GetTargetPosition()
    {
        return mSkillTargetPosition;
    }

    /// <summary>
    /// Does nothing while mData is null. Any other area type gets no effect, but the skill is still
    /// disabled and the start is still broadcast.
    /// </summary>
    public void StartSkill(Vector3 commanderPos)
    {
        if (mData != null)
        {
            if (mData.AreaType == CommanderAreaType.Circle)
            {
                string path = "Prefab/Skills/" + mData.Effect;
                // Effect objects are pooled by prefab path. A cached object is moved to the target
                // and reactivated. Otherwise a new one is instantiated and registered under the
                // same path.
                GameObject go_skillCtrl = ResourcePreCacheManager.GetInstance().GetCanCircleUseResource(path);
                if (go_skillCtrl == null)
                {
                    go_skillCtrl =
                    GameObject.Instantiate(Util.LoadResource<GameObject>(path),
                                           mSkillTargetPosition,
                                           Quaternion.identity) as GameObject;
                    ResourcePreCacheManager.GetInstance().AddCanCircleUseResource(path, go_skillCtrl);
                }
                else
                {
                    go_skillCtrl.transform.position = mSkillTargetPosition;
                    go_skillCtrl.SetActive(true);
                }

                CommanderSkillController skillCtrl = go_skillCtrl.GetComponent<CommanderSkillController>();

                skillCtrl.StartSkill(mData);
            }
            else if (mData.AreaType == CommanderAreaType.Road)
            {
                mCommanderSkillFloorEffect.transform.position = commanderPos;
                mCommanderSkillFloorEffectController.Init(mSkillTargetPosition, mData.MoveSpeedWhenSkill);
                mCommanderSkillFloorEffect.SetActive(true);
            }

            // After this, CurrentSkillEnable returns false until something sets Enable back to
            // true.
            mData.Enable = false;

            Messenger.Broadcast("NOTIFY_CANMDER_SKILL_START");
        }
    }

    public void TraceRoad(Vector3 pos)
    {
        if (mData == null)
        {
            return;
        }
        if (mData.AreaType != CommanderAreaType.Road)
        {
            return;
        }
        // Enemy maps to Attack in the three defense modes and to Defend otherwise. Mine maps the
        // other way round. Any other TargetSide leaves ArmySide.None.
        ArmySide sortdArmySide = ArmySide.None;
        if (mData.TargetSide == SkillTargetSide.Enemy)
        {
            if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
                MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                sortdArmySide = ArmySide.Attack;
            }
            else
            {
                sortdArmySide = ArmySide.Defend;
            }
        }
        else if (mData.TargetSide == SkillTargetSide.Mine)
        {
            if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
                MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                sortdArmySide = ArmySide.Defend;
            }
            else
            {
                sortdArmySide = ArmySide.Attack;
            }
        }

        var targetObj = FightManager.GetInstance().GetAttackTarget(sortdArmySide, mData.TargetType, pos, mData.GetRadius(), true);
        for (var i = 0; i < targetObj.targets.Count; i++)
        {
            if (targetObj.targets[i] == null)
            {
                continue;
            }
            Attackable atk = targetObj.targets[i].GetComponent<Attackable>();
            if (atk == null)
            {
                continue;
            }
            // mSkillRoadTargets makes each target take damage and impacts at most once per cast,
            // even when many positions along the road find it.
            if (mSkillRoadTargets.Contains(targetObj.targets[i]))
            {
                continue;
            }
            var impCtrlMgr = targetObj.targets[i].GetComponent<ImpactControllerManager>();
            if (impCtrlMgr != null)
            {
                // For each impact column, the entry at Level - 1 is applied only when it is above
                // 0. The loop breaks at the first column with one element or none, so columns
                // after it are ignored.
                for (var j = 0; j < mData.GetImpacts().Length; j++)
                {
                    if (mData.GetImpacts()[j].Length > 1)
                    {
                        if (mData.GetImpacts()[j][mData.Level - 1] > 0)
                        {
                            ImpactData impData = new ImpactData();
                            impData.InitById(mData.GetImpacts()[j][mData.Level - 1], mData.Level);
                            impCtrlMgr.AddImpact(impData, false);
                        }
                    }
                    else
                    {
                        break;       
                    }
                }
            }
            // The target is recorded and damaged even when it has no ImpactControllerManager.
            mSkillRoadTargets.Add(targetObj.targets[i]);
            atk.Attack(mData.Damage, null);
        }
    }

    public bool CurrentSkillEnable()
    {
        if (mData == null)
        {
            return false;
        }
        if (!mData.Enable)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Hides all three aiming and cast visuals, skipping any not yet created, then returns
    /// FightManager to READY.
    /// </summary>
    public void ClearCommanderSkillTypeByKingDefense()
    {
        if (mSkillPreDropEffect != null)
        {
            mSkillPreDropEffect.SetActive(false);
        }
        if (mSkillArrow != null)
        {
            mSkillArrow.SetActive(false);
        }
        if (mCommanderSkillFloorEffect != null)
        {
            mCommanderSkillFloorEffect.SetActive(false);
        }

        FightManager.GetInstance().setState(FightManagerState.READY);
    }
}
