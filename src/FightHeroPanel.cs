/*
 * Shows one army button in battle. InitHeroPanel fills its frame, icon and level from the hero
 * data. Update runs the cooldown overlay until the army is enabled again, and a click selects the
 * army through FightManager and marks the button animator. The panel finds the UIFight root by
 * name in Start and removes itself from it when destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class FightHeroPanel : MonoBehaviour
{
    [HideInInspector]
    public GameObject RootPanel;

    Animator mAnimator;

    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroIconKuang;
    public AtlasImage ImageHeroIconQuality;           //英雄头像背景框

    public Text TextSoldierCurCountPerMax;
    public Text TextHeroLv;                           //英雄等级

    /// <summary>
    /// Seconds since the army was disabled. It is reset to zero while the army is enabled.
    /// </summary>
    float mCDTime = 0;                          //CD时间
    public Image ImageCd;

    //兵种数据  包括 兵种id 当前数量 cd时候 是否可用
    public ArmyData mData;

    //英勇的引用
    Army mArmy;

    //2X2按键
    private FightArmyButtonAnimator mButtonAnimator;

    //是否存活，在兵种死亡之后不在接受任何操作
    bool IsArmyAlive = true;
    bool IsHeroAlive = true;

    void Awake(){

        // Fetched in Awake so it is ready before any click reaches ArmySelect.
        mButtonAnimator = gameObject.GetComponent<FightArmyButtonAnimator>();
    }

    // Use this for initialization
    void Start()
    {
        mAnimator = GetComponentInChildren<Animator>();
        RootPanel = GameObject.Find("UIFight");
        EventTriggerManager.SetClickHandler(gameObject, ArmySelect);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        // RootPanel is found in Start, so a panel destroyed before Start skips this.
        if (RootPanel != null)
            RootPanel.GetComponent<UIFight>().RemoveAFightHeroPanel(this);
    }

    public void InitHeroPanel(ArmyData data)
    {
        mData = data;
        if (mData != null)
        {
            gameObject.SetActive(true);
            int grade = (mData.hero as ArmyHeroData).grade;
            ImageHeroIconKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)grade);
            ImageHeroIcon.spriteName = (mData.hero as ArmyHeroData).headIcon_square;

            TextHeroLv.text = "Lv." + (mData.hero as ArmyHeroData).level.ToString();
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (mData == null)
        {
            return;
        }
        if (!mData.isEnalbe())
        {
            // mData.cd is in milliseconds, compared against mCDTime in seconds. For example, cd
            // 2000 after 0.5 s gives a fill of 1 - 500/2000 = 0.75. At 2 s the army is re-enabled
            // with an empty overlay.
            if (mCDTime * 1000 >= mData.cd)
            {
                mData.SetEnable(true);
                ImageCd.fillAmount = 0;
            }
            else
            {
                mCDTime += Time.deltaTime;
                ImageCd.fillAmount = 1.0f - mCDTime * 1000 / mData.cd;
            }
        }
        else
        {
            mCDTime = 0;
        }     
    }

    public void ArmySelect(GameObject go, PointerEventData eventData)
    {
        if (IsArmyAlive)
        {
            // Selection happens only for a live, enabled army, but the select notification below
            // is broadcast on every click.
            if (mData.isEnalbe())
            {
                StartCoroutine(function01(0.2f));
                MonoSceneSingleton<FightManager>.GetInstance().SelectArmy(mData.id, mButtonAnimator);          //切换状态
                mButtonAnimator.GetButtonAnimator().SetBool("IsSelected",true);
            }
        }
        Messenger.Broadcast("NOTIFY_FIGHT_HERO_SELECT");
    }

  
    void TextureGaizhang(Image image) { }

    //表现弹动
    IEnumerator function01(float t)
    {
        yield return new WaitForSeconds(t);
    }

    void OnDestroyNormalBuilding(object sender,EventArgs pk)
    {

    }

}
