/*
 * Drives the commander skill button in battle. A press arms a drag. Drag events and the per-frame
 * Update then keep the landing preview in sync while FightManager is in CAPTAIN_SKILL_DRAGING.
 * Release either cancels over UI or drops the skill onto the field, then returns the state to
 * READY. The shared FightManager state is the hand-off between these handlers. Messenger events
 * from the guide and from skill cooldowns toggle interaction, the guide tip and the button effect.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.EventSystems;

public class CommanderSkillPanelController : MonoBehaviour {

    public GameObject guideTip;
    public GameObject btnEffect;
    //引导相关
    private bool mCanInteractive = true;

    void Awake()
    {
        EventTriggerManager.SetDownHandler(this.gameObject, OnTouchDown);
        EventTriggerManager.SetDragHandler(this.gameObject, OnTouchDrag);
        EventTriggerManager.SetUpHandler(this.gameObject, OnTouchUp);
        // Guide subscriptions are made in Awake, before Start. They are removed in OnDestroy
        // together with CAPTAINSKILLTIP.
        Messenger.AddListener<bool>("NOTIFY_COMMANDER_SKILLBTN_TOGGLE", OnToggleForGuide);
        Messenger.AddListener("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN", OnShowAnimationForUserGuide);
    }

    void Start()
    {
        Messenger.AddListener<bool>("CAPTAINSKILLTIP", OnCaptainTipChange);
        // The tip keeps its scene state only while the base building level is at or below
        // Captain_Skill_Tips_Level. For example, a threshold of 5 with a level of 6 hides it.
        if (guideTip != null)
        {
            if (Common.Base.Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() <= GlobalConfig.GetInstance().Captain_Skill_Tips_Level)
            {
            }
            else 
            {
                guideTip.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 给新手引导用，把按钮位置告诉引导动画
    /// </summary>
    void OnShowAnimationForUserGuide()
    {
        Messenger.Broadcast<Vector3>("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION", this.gameObject.transform.position);
    }

    /// <summary>
    /// Turning interaction on also adds this button to EventTriggerManager's white list. Turning it
    /// off only clears the flag.
    /// </summary>
    void OnToggleForGuide(bool bToggle)
    {
        mCanInteractive = bToggle;
        if (bToggle)
        {
            EventTriggerManager.AddWhiteList(this.gameObject);
        }
    }

    /// <summary>
    /// Raised with true when a skill cooldown finishes. The tip follows arg1 only under the level
    /// threshold, and a false value also hides the button effect. Both steps sit inside the
    /// guideTip check, so with no tip assigned nothing changes.
    /// </summary>
    void OnCaptainTipChange(bool arg1)
    {
        if (guideTip != null)
        {
            if (Common.Base.Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() <= GlobalConfig.GetInstance().Captain_Skill_Tips_Level)
            {
                guideTip.gameObject.SetActive(arg1);
            }
            else
            {
                guideTip.gameObject.SetActive(false);
            }
            if (!arg1)
            {
                btnEffect.gameObject.SetActive(arg1);
            }
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("CAPTAINSKILLTIP", OnCaptainTipChange);
        Messenger.RemoveListener<bool>("NOTIFY_COMMANDER_SKILLBTN_TOGGLE", OnToggleForGuide);
        Messenger.RemoveListener("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN", OnShowAnimationForUserGuide);
    }

    //touch
    void OnTouchDown(GameObject obj, PointerEventData data)
    {
        if (!mCanInteractive){
            return;
        }
        // Pressing a skill that is not ready leaves the effect hidden and the state unchanged.
        if (!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
        {
            return;
        }
        btnEffect.gameObject.SetActive(true);
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DRAGING);
    }
    void OnTouchDrag(GameObject obj, PointerEventData data)
    {
        if (!mCanInteractive)
        {
            return;
        }
        PreReleaseCommanderSkill();
    }

    /// <summary>
    /// Clears any selected normal skill (id above -1) so only the commander skill is pending, then
    /// re-asserts the dragging state. On each call it either hides the drop preview and arrow when
    /// the pointer is over UI, or calls Util.LandTrace.
    /// </summary>
    void PreReleaseCommanderSkill()
    {
        if (!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
        {
            return;
        }

        if (Singleton<SkillManager>.GetInstance().GetCurrentSelectedSkillId() > -1)
        {
            Singleton<SkillManager>.GetInstance().SkillSelected(-1);
            MonoSceneSingleton<FightManager>.GetInstance().StopSkillButtonsAnimation(-1);
        }
        MonoSceneSingleton<FightManager>.GetInstance().StopCurSelectedFightHeroPanelAnim();
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DRAGING);

        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            MonoSceneSingleton<CommanderSkillManager>.GetInstance().HidePreDropEffect();
            MonoSceneSingleton<CommanderSkillManager>.GetInstance().HideSkillArrow();
        }
        else 
        {
            Util.LandTrace();
        }
    }

    void OnTouchUp(GameObject obj, PointerEventData data)
    {
        if (!mCanInteractive)
        {
            return;
        }
        // Effect, preview and arrow are hidden first so no branch below leaves them on screen.
        btnEffect.gameObject.SetActive(false);
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HidePreDropEffect();
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HideSkillArrow();
        // Releasing over UI cancels the drag. The state goes back to READY only if it was still
        // dragging.
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.CAPTAIN_SKILL_DRAGING){
                MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);
            }
        }
        else {
            // The skill became unavailable during the drag, so the drag is cancelled without a
            // drop.
            if(!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
            {
                if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.CAPTAIN_SKILL_DRAGING){
                    MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);
                }
                return;
            }
            // The state is CAPTAIN_SKILL_DROP only for the duration of this LandTrace call, then
            // READY. Reordering these three lines changes which state LandTrace sees.
            MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DROP);
            Util.LandTrace();
            MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);
            if (guideTip != null)
            {
                guideTip.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Keeps the preview following the pointer every frame while dragging, even on frames with no
    /// drag event and regardless of mCanInteractive.
    /// </summary>
    void Update()
    {
        if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.CAPTAIN_SKILL_DRAGING)
        {
            PreReleaseCommanderSkill();
        }
    }
}
