/*
 * Shows a hero's quality grade and its HP, attack, armour and magic resist before and after an
 * upgrade, along with the talent that goes with the new grade. The before values come from a
 * second ArmyHeroData built from the same id with heroID minus 100, and the after values from the
 * hero that is passed in. The talent is found by matching the grade in lvlquality, falling back to
 * talentID. Opening and closing broadcast notifications, and a share button sends id 100004 to one
 * of two share paths.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common.Base;

public class HeroUpgradeSuccessPanel : UIPanel
{
    public Text TextHeroBeforeGrade;
    public Text TextHeroNowGrade;
    public Text TextHpBeforeValue;
    public Text TextHpAfterValue;
    public Text TextAttackBeforeValue;
    public Text TextAttackAfterValue;
    public Text TextArmorBeforeValue;
    public Text TextArmorAfterValue;
    public Text TextMagicResistBeforeValue;
    public Text TextMagicResistAfterValue;
    public Button ButtonSure;
    public GameObject btnShare;
    public Text TextNewTalentName;
    public Common.Tools.AtlasImage ImageGetTalentIcon;
    public Text TextNewTalentRemarks;
    private ArmyHeroData mHeroData;
    /// <summary>
    /// The click handlers are set here and cleared in OnDestroy; AddEventHandlers and
    /// RemoveEventHandlers only call the base class.
    /// </summary>
    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonSure.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(btnShare, OnShareHandler);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonSure.gameObject, null);
        EventTriggerManager.SetClickHandler(btnShare, null);
    }

    protected override void OnOpenPanel()
    {
        Messenger.Broadcast("NOTIFY_HERO_UP_GRADE_SUCCESS_OPEN");
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast("NOTIFY_HERO_UP_GRADE_SUCCESS_CLOSE");
    }

    protected override void AddEventHandlers()
    {
        base.AddEventHandlers();
    }

    protected override void RemoveEventHandlers()
    {
        base.RemoveEventHandlers();
    }

    void OnShareHandler(GameObject go, UnityEngine.EventSystems.PointerEventData pe)
    {
        // Platform type "100" uses its own share call; every other platform goes through
        // SDKFactory.
        if(Singleton<PlayerManager>.GetInstance().CurPlatfromType == "100")
        {
            FaceBookSDK.ShareImg(100004);
        }
        else
        {
            SDKFactory.GetInterface.Share(100004);
        }
    }

    public void InitHeroUpgradeSuccessPanel(ArmyHeroData pHeroData)
    {
        mHeroData = pHeroData;
        // The previous grade is grade - 1: at grade 3, the before label shows quality 2 and the
        // after label quality 3.
        TextHeroBeforeGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)(mHeroData.grade - 1));
        TextHeroNowGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)(mHeroData.grade));

        ArmyHeroData mArmyHeroData = new ArmyHeroData();
        // A comparison hero is built from heroID - 100, so hero 1203 is compared against 1103.
        mArmyHeroData.InitById(mHeroData.id, mHeroData.heroID - 100);
        TextHpBeforeValue.text = mArmyHeroData.attackable.hp.ToString();
        TextHpAfterValue.text = mHeroData.attackable.hp.ToString();
        TextAttackBeforeValue.text = mArmyHeroData.damage.baseDamage.ToString();
        TextAttackAfterValue.text = mHeroData.damage.baseDamage.ToString();
        TextArmorBeforeValue.text = mArmyHeroData.damage.guard.ToString();
        TextArmorAfterValue.text = mHeroData.damage.guard.ToString();
        TextMagicResistBeforeValue.text = mArmyHeroData.damage.magicalDamageDec.ToString();
        TextMagicResistAfterValue.text = mHeroData.damage.magicalDamageDec.ToString();

        int talentId = 0;
        // lvlquality and positiveTalent are parallel arrays, and the first index whose quality
        // equals grade picks the talent. With lvlquality {2, 3, 4} and grade 3 it takes
        // positiveTalent[1].
        for (int i = 0; i < mHeroData.lvlquality.Length; i++)
        {
            if (mHeroData.lvlquality[i] == mHeroData.grade)
            {
                talentId = mHeroData.positiveTalent[i];
                break;
            }
        }
        // Zero means no match, so the hero's own talentID is used. If that is also zero, an error
        // is logged and the panel is still filled.
        if(talentId ==0 )
        {
            talentId = mHeroData.talentID;
        }
        if(talentId == 0)
        {
            GLogger.LogErrInfo("hero", "TalentID Wrong");
        }
        TalentData mTalentData = new TalentData();
        // Name and icon come from level 1 of the talent, while the remark is picked by the hero's
        // current talent level minus one.
        mTalentData.InitTalentData(talentId,1);

        TextNewTalentName.text =mTalentData.name;
        ImageGetTalentIcon.spriteName = mTalentData.icon;
        TextNewTalentRemarks.text = mTalentData.remarks[mHeroData.talentCurrentLv-1];
    }
}
