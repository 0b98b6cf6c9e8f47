/*
 * Shows one skill button. InitSkillPanel sets the icon and marks commander skills, Update runs the
 * cooldown overlay, and a click selects the skill through SkillManager and FightManager and
 * highlights it. Panels coordinate over Messenger: PRE_USE_SKILL from the clicked panel clears the
 * highlight on the others, and PRE_ARMY_PLACE clears every highlight. SKILL_POWER_VALUE_CHANGE
 * recolors the power cost and can replay the ready effect. Commander skills skip the click and
 * cost-text paths, and a finished cooldown broadcasts CAPTAINSKILLTIP with true.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;
using DG.Tweening;

public class FightSkillPanel : MonoBehaviour
{
    //技能图表 需求士气点 技能截屏
    public Text NeedPowerPoint;             //技能需求的战斗士气点
    public AtlasImage SkillIcon;               //技能图表
    public Image CD;
    public GameObject UIEffect;             //上限提升 特效
    public SkillBaseData mData;     //技能数据 包括
    float mCDTime = 0;              // 记录cd时间
    Animator mAnimator;             //选中动画
    private int mCurNeedPowerPoint;       //技能需要点士气值
    private bool mIsCommanderSkill = false;
    /// <summary>
    /// Captured in Start so repeated pulses return to the same size instead of compounding.
    /// </summary>
    private Vector3 mSkillPowerPointOriginScale = Vector3.one;
    // Use this for initialization
    void Start()
    {
        if (NeedPowerPoint != null)
        {
            mSkillPowerPointOriginScale = NeedPowerPoint.gameObject.transform.localScale;
        }
        Messenger.AddListener<int>("SKILL_POWER_VALUE_CHANGE", SkillPowerValueChange);
        Messenger.AddListener<GameObject>("PRE_USE_SKILL", OnSkillSelected);
        Messenger.AddListener("PRE_ARMY_PLACE", OnPrePlaceArmy);
        mAnimator = GetComponent<Animator>();
        EventTriggerManager.SetClickHandler(gameObject, SkillSelect);
    }

    // Update is called once per frame
    void Update()
    {
        if (mData == null)
            return;
        if (!mData.Enable)
        {
            // CD is in milliseconds, compared against mCDTime in seconds. For example, CD 3000
            // after 1.5 s gives a fill of 0.5.
            if (mCDTime * 1000 >= mData.CD)
            {
                mData.Enable = true;
                CD.fillAmount = 0;
                // Sent by every skill panel whose cooldown ends, not only commander ones.
                Messenger.Broadcast<bool>("CAPTAINSKILLTIP", true);
            }
            else
            {
                mCDTime += Time.deltaTime;
                CD.fillAmount = 1.0f - mCDTime * 1000 / mData.CD;
            }
        }
        else
        {
            mCDTime = 0;
        }
    }

    //选中技能
    public void SkillSelect(GameObject go, PointerEventData eventData)
    {
        // Commander skill panels ignore clicks, so none of the selection steps below run for them.
        if (mIsCommanderSkill)
        {
            return;
        }
        Singleton<SkillManager>.GetInstance().SkillSelected(mData.Id);//锁定技能卡牌
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.SELECT_SKILL);   //状态置为选中
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_button_click");
        MonoSceneSingleton<FightManager>.GetInstance().StopSkillButtonsAnimation(mData.Id); 
        MonoSceneSingleton<FightManager>.GetInstance().StopCurSelectedFightHeroPanelAnim();  //让兵种按键不闪烁
        // Prefers the pre-cached highlight material and loads it only when the cache returns null.
        SkillIcon.material = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetMaterialCache("Materials/UIBright");    //图标闪烁
        if (SkillIcon.material == null)
            SkillIcon.material = Util.LoadResource<Material>("Materials/UIBright");
        // Sent after the local state is set. Other panels drop their highlight, and this panel's
        // own listener ignores it by comparing the object.
        Messenger.Broadcast<GameObject>("PRE_USE_SKILL", gameObject);
        if (mAnimator != null)
        {
            mAnimator.SetBool("IsSelected", true);
        }

        Messenger.Broadcast("NOTIFY_FIGHT_SKILL_SELECT");
    }

    //初始化技能面板
    public void InitSkillPanel(SkillBaseData data)
    {
        if (data is CommanderSkillData)
        {
            mIsCommanderSkill = true;
        }

        mData = data;
        gameObject.SetActive(true);

        //初始化技能图标
        SkillIcon.spriteName = mData.Icon;

        // Enable is forced true on every init, so a new panel starts ready with an empty cooldown
        // overlay.
        if (mData != null)
            mData.Enable = true;

        if (mData.Enable)
            CD.fillAmount = 0;
        else
            CD.fillAmount = 1;
    }

    public void SetNeedPowerPointTextValue(int point)
    {
        if (mIsCommanderSkill)
        {
            return;
        }
        mCurNeedPowerPoint = point;
        NeedPowerPoint.text = point.ToString();
        SetNeedPowerPointTextColor();
    }

    private void SetNeedPowerPointTextColor()
    {
        if (mIsCommanderSkill)
        {
            return;
        }
        // Affordable costs turn white and others turn red. The pulse plays only on the change from
        // red to white, for example a cost of 5 with power rising from 4 to 5.
        if (mCurNeedPowerPoint <= MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
        {
            if (NeedPowerPoint.color == Color.red)
            {
                SkillPowerPointTextDoMove();
            }
            NeedPowerPoint.color = Color.white;
        }
        else 
        {  
            NeedPowerPoint.color = Color.red;
        }
    }

    private void OnPrePlaceArmy()
    {
        SkillIcon.material = null;
        if (mAnimator != null)
        { 
            mAnimator.SetBool("IsSelected", false);
        }
    }

    //当技能别的技能被选中的话，自己消不选中
    private void OnSkillSelected(GameObject obj)
    {
        if (obj == gameObject) { return; }
        SkillIcon.material = null;
        if (mAnimator != null)
        {
            mAnimator.SetBool("IsSelected", false);
        }
    }

    private void SkillPowerValueChange(int powerValueBeforeChange)
    { 
        SetNeedPowerPointTextColor();
        // The argument is the power before the change, so the effect fires only when power crosses
        // the cost. With a cost of 5, a rise from 4 to 6 fires it and a rise from 6 to 7 does not.
        if (mCurNeedPowerPoint > powerValueBeforeChange && mCurNeedPowerPoint <= MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
        {
            ShowCanUseEffect();
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("SKILL_POWER_VALUE_CHANGE", SkillPowerValueChange);
        Messenger.RemoveListener<GameObject>("PRE_USE_SKILL", OnSkillSelected);
        Messenger.RemoveListener("PRE_ARMY_PLACE", OnPrePlaceArmy);
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    public void ShowCanUseEffect()
    {
        if (UIEffect != null)
        {
            // Switching off and then on restarts the effect even when it is already showing.
            UIEffect.SetActive(false);
            UIEffect.SetActive(true);
        }
    }

    public void SkillPowerPointTextDoMove()
    {
        // DOKill(false) stops a running pulse without completing it. The text then scales to 1.2
        // times over 0.1 s and back over 0.07 s.
        NeedPowerPoint.gameObject.transform.DOKill(false);
        NeedPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale * 1.2f, 0.1f).OnComplete(SkillPowerPointTextDoMove2);
    }
    public void SkillPowerPointTextDoMove2()
    {
        NeedPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale, 0.07f).SetEase(Ease.OutQuint);
    }
}
