/*
 * Tracks hit points for a fight-scene building or pawn and reacts to changes. Init takes the max
 * hp from AttackableData and builds a world-space hp bar. Attack, SetHp and SetHpMax then change
 * the hp stored in that same AttackableData, refresh the bar, and send damage through an optional
 * shield first. When hp reaches zero, OnDeath broadcasts Messenger events and plays the death
 * sound. For hero pawns, each hp change is also checked against health-percent talent thresholds,
 * and death fires the death talents. Init must run before any hp method, since they all read
 * mAttackableData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Common.Base;

public class Attackable : MonoBehaviour
{
    /// <summary>
    /// Max hp used for every percentage; it is 100 only until Init replaces it with the starting hp
    /// from AttackableData.
    /// </summary>
    private int HpMax = 100;
    /// <summary>
    /// When false, or when the ShowDefenceFight guide group is incomplete, the bar is created
    /// hidden.
    /// </summary>
    public bool ShowHpAlways = false;
    /// <summary>
    /// Hp bar instance made by InitHPProgress; it stays null in scenes and map modes that show no
    /// bar, so SetHp, SetHpMax and Attack check it first.
    /// </summary>
    GameObject m_hp = null;
    AttackableData mAttackableData;
    DamageData mDamageData;
    /// <summary>
    /// Set in Awake only for pawns and null for buildings, which makes the commander check and the
    /// hero talent checks skip.
    /// </summary>
    FightObject mFightObjectComponent;
    WorldObject mWorldObjectComponent;
    /// <summary>
    /// Talents fired by DeathTalentTrigger when a hero dies.
    /// </summary>
    private List<TalentData> mDeathTalentDatas = new List<TalentData>();
    private HealthPercentTallentInfo mHealthPercentTallentData = new HealthPercentTallentInfo();
    private ShieldImpactControllerInfo mShieldImpactControllerInfo = new ShieldImpactControllerInfo();

    #region 护盾效果相关

    /// <summary>
    /// Drops the shield locally without calling the impact manager's RemoveShieldImpact, unlike a
    /// shield broken by damage in CheckShieldImpactEffect.
    /// </summary>
    public void ClearShieldImpactController()
    {
        mShieldImpactControllerInfo.mShieldImpactController = null;
        mShieldImpactControllerInfo.ShieldValue = 0;
    }

    public void SetShieldImpactController(ImpactController impact)
    {
        if (impact != null)
        {
            mShieldImpactControllerInfo.mShieldImpactController = impact;
            // Shield capacity is the impact's op value truncated to int; a null impact leaves any
            // current shield in place.
            mShieldImpactControllerInfo.ShieldValue = (int)impact.GetData().GetOpValue();
        }
    }

    /// <summary>
    /// 添加血量变化达到一定比例触发的天赋
    /// </summary>
    /// <param name="datas"></param>
    public void AddHealthPercentTallentData(List<TalentData> datas)
    {
        // Stores the caller's list itself, so one-shot talents later removed in
        // CheckHealthPercentTalentTrigger also disappear from that list.
        mHealthPercentTallentData.TalentDatas = datas;
        // One timestamp per talent, matched by index; starting at 0 means a talent with a 5000 ms
        // interval cannot fire before Time.time reaches 5 s.
        mHealthPercentTallentData.LastTriggerTime = new List<float>();

        for (int i = 0; i < datas.Count; i++)
        {
            mHealthPercentTallentData.LastTriggerTime.Add(0);
        }
    }

    /// <summary>
    /// 设置目标死亡后触发天赋
    /// </summary>
    /// <param name="datas"></param>
    public void AddDeathTalentData(List<TalentData> datas)
    {
        // Replaces any earlier list rather than appending to it.
        mDeathTalentDatas = datas;
    }

    /// <summary>
    /// 初始化目标对象状态
    /// </summary>
    /// <param name="data"></param>
    public void Init(AttackableData data, DamageData damageData)
    {
        mAttackableData = data;
        // The hp in data at Init becomes the max, so the object starts at full health; data then
        // serves as the live hp store.
        HpMax = data.hp;
        mDamageData = damageData;
        InitHPProgress();

        // Death audio is cached only in fight scenes; OnDeath later reads it from the same cache.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(mAttackableData.deathAudio);
    }

    private void InitHPProgress()
    {
        // No bar in the main and map-editor scenes, which leaves m_hp null.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main ||
            MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {
            return;
        }

        //两个探索地图不显示血条
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK)
        {
            return;
        }

        //血量显示
        string hp = "Prefab/2D/HpBarRed";
        // In defense modes, or before the ShowDefenceFight guide is done, buildings and defenders
        // get HpBar and attackers get HpBarRed; otherwise the colors swap and buildings get
        // HpBarRed. Any other object type keeps HpBarRed.
        WorldObjectType type = gameObject.GetComponent<WorldObject>().WOType;
        FightObject mFightObject;
        if (type == WorldObjectType.Building)
        {
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
                MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE ||
                !Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
            {
                hp = "Prefab/2D/HpBar";
            }
            else
            {
                hp = "Prefab/2D/HpBarRed";
            }
        }
        else if (type == WorldObjectType.Pawn)
        {
            mFightObject = gameObject.GetComponent<FightObject>();
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE ||
            !Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
            {
                if (mFightObject.GetSide() == ArmySide.Attack)
                {
                    hp = "Prefab/2D/HpBarRed";
                }
                else if (mFightObject.GetSide() == ArmySide.Defend)
                {
                    hp = "Prefab/2D/HpBar";
                }
            }
            else
            {
                if (mFightObject.GetSide() == ArmySide.Attack)
                {
                    hp = "Prefab/2D/HpBar";
                }
                else if (mFightObject.GetSide() == ArmySide.Defend)
                {
                    hp = "Prefab/2D/HpBarRed";
                }
            }
        }

        m_hp = (GameObject)GameObject.Instantiate(Util.LoadResource<GameObject>(hp), new Vector3(0, mAttackableData.HealthHeight), Quaternion.identity);
        m_hp.transform.SetParent(gameObject.transform, true);
        m_hp.transform.localPosition = new Vector3(0, mAttackableData.HealthHeight);
        Vector3 initScale = new Vector3();
        // Bar scale is the prefab's scale times the object's scale times data.scale; for example,
        // prefab 1, object 2 and data 0.5 give 1.
        initScale.x = m_hp.transform.localScale.x * transform.localScale.x * mAttackableData.scale;
        initScale.y = m_hp.transform.localScale.y * transform.localScale.y * mAttackableData.scale;
        initScale.z = m_hp.transform.localScale.z * transform.localScale.z * mAttackableData.scale;
        m_hp.transform.localScale = initScale;
        if (!ShowHpAlways || !Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.ShowDefenceFight))
        {
            m_hp.SetActive(false);
        }
    }
    #endregion

    void Awake()
    {
        // Assumes a WorldObject on the same GameObject; OnDeath and the shield break both use it.
        mWorldObjectComponent = gameObject.GetComponent<WorldObject>();
        if (mWorldObjectComponent.WOType == WorldObjectType.Pawn)
        {
            mFightObjectComponent = gameObject.GetComponent<FightObject>();
        }
    }

    void Start()
    {
    }

	void Update () {
        
    }

    public void SetHpMax(int hp)
    {
        // Once hp is 0 the object counts as dead, and max-hp changes are ignored.
        if (mAttackableData.hp <= 0)
        {
            return;
        }

        // Percent is taken against the old max, so raising the max from 1000 to 2000 at 800 hp
        // moves it from 0.8 to 0.4, which can fire a 50% talent.
        float beforePercent = mAttackableData.hp * 1.0f / HpMax;
        hp = Mathf.Max(0, hp);
        HpMax = hp;
        // Current hp is clamped down to a lower max but never raised along with a higher one.
        if (mAttackableData.hp > HpMax)
        {
            mAttackableData.hp = hp;

        }

        if (m_hp != null && HpMax > 0)
        {
            m_hp.GetComponent<HpBarController>().SetHpPercent((float)mAttackableData.hp / (float)HpMax);
        }

        if (mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            float afterPercent = mAttackableData.hp * 1.0f / HpMax;
            CheckHealthPercentTalentTrigger(beforePercent, afterPercent);
        }
    }

    /// <summary>
    /// 设置血量
    /// </summary>
    /// <param name="hp"></param>
    public void SetHp(int hp, SetHpSource source = SetHpSource.NONE)
    {
        // SetHp cannot revive a dead object.
        if (mAttackableData.hp <= 0)
        {
            return;
        }

        float beforePercent = mAttackableData.hp * 1.0f / HpMax;
        // Values above max are clamped to max and skip the shield.
        if (hp > HpMax)
        {
            mAttackableData.hp = HpMax;
        }
        else
        {
            // Only impact-sourced decreases go through the shield, which absorbs the whole
            // difference even when it exceeds what remains: hp 80 set to 50 with a 20 shield
            // leaves hp at 80 and breaks the shield.
            if(source == SetHpSource.IMPACT && hp < mAttackableData.hp)
            {
                if (CheckShieldImpactEffect(mAttackableData.hp - hp))
                {
                    return;
                }
            }
            // Negative targets clamp to 0, which then triggers OnDeath below.
            mAttackableData.hp = hp <= 0 ? 0 : hp;
        }

        if (m_hp != null && HpMax > 0)
        {
            float percent = (float)mAttackableData.hp / (float)HpMax;
            m_hp.GetComponent<HpBarController>().SetHpPercent(percent);
        }
        if (mAttackableData.hp <= 0)
        {
            OnDeath();
        }

        if (mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            float afterPercent = mAttackableData.hp * 1.0f / HpMax;
            CheckHealthPercentTalentTrigger(beforePercent, afterPercent);
        }
    }

    /// <summary>
    /// 设置血条
    /// </summary>
    /// <param name="Hp">需要设置的hp</param>
    public void SetHpBar(float Hp)
    {
        // Only redraws the bar from the given value against HpMax; stored hp is unchanged.
        if (HpMax > 0)
        {
            m_hp.GetComponent<HpBarController>().SetHpPercent(Hp / (float)HpMax);
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    /// <param name="data"></param>
    public void Attack(DamageData data, GameObject AttackSource = null)
    {
        // Hits after game over or during the pre-game-over phase are ignored entirely.
        if (MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() || MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
        {
            return;
        }

        if (mAttackableData.hp <= 0)
        {
            return;
        }

        float beforePercent = mAttackableData.hp * 1.0f / HpMax;
        // The DamageData from Init turns the incoming data into damage taken; negative results
        // become 0, so an attack never heals.
        int Damage = mDamageData.GetDamage(data);
        Damage = Math.Max(0, Damage);
        // An active shield takes the whole hit and hp is untouched; for example, 30 damage against
        // a 10 shield removes the shield but costs no hp.
        if (CheckShieldImpactEffect(Damage))
        {
            return;
        }
        mAttackableData.hp -= Damage;
        mAttackableData.hp = mAttackableData.hp < 0 ? 0 : mAttackableData.hp;
        //处理血条
        if (m_hp != null && HpMax > 0)
        {
            float percent = (float)mAttackableData.hp / (float)HpMax;
            m_hp.GetComponent<HpBarController>().SetHpPercent(percent);
        }
        //处理死亡
        if (mAttackableData.hp <= 0)
        {
            OnDeath();
        }
        
        // Talents are checked after OnDeath, so a hero dropping from 300 of 1000 hp reports 0.3 to
        // 0.0 and can fire thresholds in that range.
        if (mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            float afterPercent = mAttackableData.hp * 1.0f / HpMax;
            CheckHealthPercentTalentTrigger(beforePercent, afterPercent);
        }
    }

    /// <summary>
    /// 获取伤害数据
    /// </summary>
    /// <returns></returns>
    public DamageData GetDamageData()
    {
        return mDamageData;
    }

    /// <summary>
    /// 获取可攻击范围
    /// </summary>
    /// <returns></returns>
    public float GetAttackableRange()
    {
        return mAttackableData.attackableRange;
    }

    /// <summary>
    /// 获取HP上限
    /// </summary>
    /// <returns></returns>
    public int GetHpMax()
    {
        return HpMax;
    }

    public int GetHp()
    {
        return mAttackableData.hp;
    }
    
    public void ForceObjectDeathForCommandPlayer()
    {
        // Already dead objects are skipped so death events are not broadcast twice.
        if (mAttackableData.hp <= 0)
        {
            return;
        }
        
        if (m_hp != null)
            m_hp.SetActive(false);
        
        // Runs the death path without setting hp to 0, so GetHp still returns the earlier value.
        OnDeath();
    }

    public AttackableData GetAttackableData()
    {
        return mAttackableData;
    }

    private void OnDeath()
    {
        // Commander death is broadcast in addition to the pawn event below.
        if (mFightObjectComponent != null)
        {
            if (mFightObjectComponent.GetArmy().GetArmyData().isCommander)
            {
                //玩家指挥官死亡
                Messenger.Broadcast<UnityEngine.GameObject>("COMMANDER_DEATH_BY_ATTACK", gameObject);
            }
        }

        if (mWorldObjectComponent.WOType == WorldObjectType.Building)
        {
            // Buildings broadcast two events: their building data for the destruction and the
            // GameObject for the death.
            Messenger.Broadcast<MapBuilding>("BUILDING_DESTROY", mWorldObjectComponent.GetBuildingComponent().GetBuildingData());
            Messenger.Broadcast<UnityEngine.GameObject>("BUILDING_DEATH_BY_ATTACK", gameObject);
        }
        else if (mWorldObjectComponent.WOType == WorldObjectType.Pawn)
        {
            Messenger.Broadcast<UnityEngine.GameObject>("PAWN_DEATH_BY_ATTACK", gameObject);
        }

        //音效播放
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(mAttackableData.deathAudio));

        // In the two king-defense modes, death talents are suppressed while that fight script is
        // in its Start state; the events and sound above still happen.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
             MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mState == KingDefState.Start)
            {
                return ;
            }
        }

        if (mFightObjectComponent != null && mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            DeathTalentTrigger();
        }
    }

    private void DeathTalentTrigger()
    {
        for (int i = 0; i < mDeathTalentDatas.Count; i++)
        {
            // Each death talent fires for the hero's army, in list order.
            AttackController.TriggerTalent(mFightObjectComponent.GetArmy(), mDeathTalentDatas[i]);
        }
    }

    /// <summary>
    /// 血量百分比检测天赋
    /// </summary>
    /// <param name="beforePercent"></param>
    /// <param name="afterPercent"></param>
    private void CheckHealthPercentTalentTrigger(float beforePercent, float afterPercent)
    {
        // Null until AddHealthPercentTallentData is called, so heroes without such talents skip
        // this check.
        if (mHealthPercentTallentData.LastTriggerTime == null)
        {
            return;
        }

        // Walks backward so that removing a one-shot talent at i does not shift the indices still
        // to be visited.
        for (int i = mHealthPercentTallentData.LastTriggerTime.Count - 1; i >= 0; i--)
        {
            // TriggerInterval is in milliseconds; a value of -1 gives a negative cooldown, so
            // one-shot talents are never skipped here.
            if (Time.time - mHealthPercentTallentData.LastTriggerTime[i] < mHealthPercentTallentData.TalentDatas[i].TriggerInterval / 1000.0f)
            {
                continue;
            }

            // The threshold is the current level's parameter in thousandths of max hp; for
            // example, 300 at level 2 is read from TriggerParameter[1] and means 0.3.
            float tmpValue = mHealthPercentTallentData.TalentDatas[i].TriggerParameter[mHealthPercentTallentData.TalentDatas[i].TalentLevel - 1] / 1000.0f;

            // Fires only on a downward crossing: 0.35 to 0.25 passes a 0.3 threshold, while 0.3 to
            // 0.3 or a heal does not.
            if (tmpValue <= beforePercent && tmpValue > afterPercent)
            {
                AttackController.TriggerTalent(mFightObjectComponent.GetArmy(), mHealthPercentTallentData.TalentDatas[i]);
                mHealthPercentTallentData.LastTriggerTime[i] = Time.time;

                //如果是仅触发一次的，则将天赋数据从列表中删除
                if (mHealthPercentTallentData.TalentDatas[i].TriggerInterval == -1)
                {
                    // Both lists drop index i together so they stay matched.
                    mHealthPercentTallentData.LastTriggerTime.RemoveAt(i);
                    mHealthPercentTallentData.TalentDatas.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 检测是否有护盾效果
    /// </summary>
    /// <param name="damage"></param>
    /// <returns></returns>
    private bool CheckShieldImpactEffect(int damage)
    {
        // With no shield, the caller applies the damage itself.
        if(mShieldImpactControllerInfo.mShieldImpactController == null)
        {
            return false;
        }

        // The shield value may go negative; any break removes the impact through the impact
        // manager and resets the local state.
        mShieldImpactControllerInfo.ShieldValue = mShieldImpactControllerInfo.ShieldValue - damage;
        if (mShieldImpactControllerInfo.ShieldValue <= 0)
        {
            mWorldObjectComponent.GetImpactControllerManagerComponent().RemoveShieldImpact();
            mShieldImpactControllerInfo.mShieldImpactController = null;
            mShieldImpactControllerInfo.ShieldValue = 0;
        }

        // True whenever a shield was present, telling the caller the damage is fully absorbed.
        return true;
    }
}
