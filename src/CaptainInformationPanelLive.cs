/*
 * Shows an owned, living captain: level, combat stats, current skill and experience progress.
 * InitCaptainData fills every field from CommanderHeroData and the captainSkills table. Clicking
 * the skill icon or the upgrade button opens the skill panel for the same captain. Opening slides
 * the background in and broadcasts CAPTAIN_CANVAS_PANEL_CONTROL; this class sends no close
 * broadcast.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using UnityEngine.EventSystems;
using Common.Utils;
using DG.Tweening;

public class CaptainInformationPanelLive :UIPanel
{
    public RectTransform TfBg;
    public Text TextCaptainName;

    public Text TextCaptainDes;

    [Header("统御值")]
    public Text TextCaptainLevel;

    public Text TextMagicresistValue;

    public Text TextAttackValue;

    public Text TextDefenseValue;

    public Text TextHPValue;

    public Text TextAttackDisValue;

    public Text TextMoveSpeedValue;

    public Text TextCaptainExpValue;

    public Slider CaptainExpSlider;

    [Header("技能")]
    public AtlasImage ImageTalentIcon;

    public Text TextSkillName;

    public Text TextSkillDes;

    public Button ButtonUpSkill;

    public CaptianSkillPanel skillPanel;

    CommanderHeroData mCaptainData;

    protected override void AddEventHandlers()
    {
        // Both the icon and the upgrade button lead to the same handler.
        EventTriggerManager.SetClickHandler(ImageTalentIcon.gameObject, OnSkillIconClickHandler);
        EventTriggerManager.SetClickHandler(ButtonUpSkill.gameObject, OnSkillIconClickHandler);

    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ImageTalentIcon.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonUpSkill.gameObject, null);
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    void OnSkillIconClickHandler(GameObject obj, PointerEventData eventData)
    {
        OpenSkillPanel();
    }

    void OpenSkillPanel()
    {
        // The skill panel is opened first and then given the captain data.
        skillPanel.OpenPanel(null);
        skillPanel.InitCaptainData(mCaptainData);
    }


    public void InitCaptainData(CommanderHeroData captainData)
    {
        mCaptainData = captainData;

        TextCaptainName.text = captainData.name;
        TextCaptainDes.text = captainData.Introduction;
        TextCaptainLevel.text = string.Format("Lv.{0}", mCaptainData.heroID % 100);
        TextHPValue.text = mCaptainData.attackable.hp.ToString();
        TextDefenseValue.text = mCaptainData.damage.guard.ToString();
        TextAttackValue.text = mCaptainData.damage.baseDamage.ToString();
        TextMagicresistValue.text = mCaptainData.damage.magicalDamageDec.ToString();
        TextAttackDisValue.text = mCaptainData.attack.arange.ToString();
        TextMoveSpeedValue.text = mCaptainData.moveAI.MoveSpeed.ToString();

        // Each column of the SkillID row is an array indexed by curSkill - 1, so curSkill counts
        // from 1; curSkill 2 picks element [1] of icon, name and remarks.
        string[] talentIcon = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(mCaptainData.SkillID, "icon");
        string cutIcon = talentIcon[mCaptainData.curSkill - 1];
        ImageTalentIcon.spriteName = cutIcon;
        string[] talentDesList = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(mCaptainData.SkillID, "remarks");
        string[] talentName = Singleton<TableDataManager>.GetInstance().captainSkills.GetStringArray(mCaptainData.SkillID, "skillname");

        TextSkillName.text = talentName[mCaptainData.curSkill - 1];
        TextSkillDes.text = talentDesList[mCaptainData.curSkill - 1];

        int maxExp =  mCaptainData.requiredexp;
        // Below max level the bar shows progress within the current level, e.g. curExp 1500,
        // accumulateexp 1200, requiredexp 500 gives "300/500" and 0.6; at max level the bar is
        // full and a fixed UI string replaces the numbers.
        if(mCaptainData.heroID % 100 < Singleton<CommanderHeroManager>.GetInstance().MaxLevel)
        {
            CaptainExpSlider.value = 1.0f * (mCaptainData.curExp - mCaptainData.accumulateexp) / maxExp;
            TextCaptainExpValue.text = string.Format("{0}/{1}", mCaptainData.curExp - mCaptainData.accumulateexp, maxExp);
        }
        else
        {
            CaptainExpSlider.value = 1f;
            TextCaptainExpValue.text = Lang.GetUIString(211201);
        }
    }

    protected override void OnOpenPanel()
    {
        // Same start position and tween as the dead panel.
        TfBg.anchoredPosition = new Vector2(410.5f, -20);
        TfBg.DOLocalMoveX(-34.4f, 0.2f);
        Messenger.Broadcast<CaptainCanvasSonPanel, CommanderHeroData, bool>("CAPTAIN_CANVAS_PANEL_CONTROL", CaptainCanvasSonPanel.CaptainLive, null, true);
    }

}
