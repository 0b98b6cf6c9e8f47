/*
 * Presents a newly obtained hero as a full card: portrait, grade, hero type, main talent and a row
 * of positive talents. Unlocked talents are lit, and locked ones are grayed under a required-grade
 * prompt. Heroes whose recruitclass is 3 first show the special parts and a light effect, then
 * switch to the normal card 2.5 seconds later; other heroes get the normal card at once.
 * InitNormalParts fills the card, slides two blocks in and allows closing one second later, after
 * which a background tap shrinks the panel and closes it.
 */
using UnityEngine;
using DG.Tweening;
using Common.Base;
using Common.Tools;
using Common.Utils;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GeneralGetHeroPanel : UIPanel
{
    public GameObject goBg;

    public GameObject GoNormalParts;


    public GameObject GoSpecialParts;

    /// <summary>
    /// Effect object activated 2 seconds into the special sequence, half a second before the normal
    /// card replaces the special parts.
    /// </summary>
    public GameObject uieffects_zhaomuguang;

    public AtlasImage ImageHeroIcon;

    public Text TextHeroName;



    public Text TextHeroGrade;



    public AtlasImage ImageHeroType;

    public Text TextHeroType;
    public Text TextTalentName;
    public AtlasImage ImageHeroTalentIcon;
    public Text TextHeroDes;

    /// <summary>
    /// Parallel arrays indexed by talent slot; InitNormalParts walks GoPositiveTalents.Length
    /// slots, so each of the other five arrays must hold at least that many entries.
    /// </summary>
    public GameObject[] GoPositiveTalents;
    public GameObject[] ImagePositiveTalentBg1s;
    public GameObject[] ImagePositiveTalentBg0s;
    public AtlasImage[] ImagePositiveTalentIcons;
    public Text[] TextPositiveTalentNames;
    public Text[] TextPositiveTalentUnlockPmts;

    public Text TextClickPmt;

    /// <summary>
    /// Two blocks that slide in along x on every show; entries 0 and 1 pair with the same entries
    /// of mInitPos and mShowPos.
    /// </summary>
    public RectTransform[] tfLayout;
    /// <summary>
    /// Stays false until one second after the normal card is filled, so earlier taps on the
    /// background do nothing.
    /// </summary>
    private bool ifCanClose = false;


    /// <summary>
    /// Object and callback from the latest hero passed to InitGetObj; DoCloseThis invokes the
    /// callback and broadcasts the object.
    /// </summary>
    private GetObj mGetObj;
    private Callback mCallback;


    private Vector2[] mInitPos;
    private Vector2[] mShowPos;

    public Button ButtonShare;
    protected override void InitData(DialogData data)
    {
        base.InitData(data);
        // Block 0 moves x from -327.52 to 237.82 and block 1 from 685.6 to 235.6; only x is
        // tweened, so the y values matter only as the reset position.
        mInitPos = new[] { new Vector2(-327.52f, -6.75f), new Vector2(685.6f, -112.5f) };
        mShowPos = new[] { new Vector2(237.82f, -6.75f), new Vector2(235.6f, -112.5f) };
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goBg, CloseThis);
        EventTriggerManager.SetClickHandler(ButtonShare.gameObject, OnShare);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goBg, null);
        EventTriggerManager.SetClickHandler(ButtonShare.gameObject, null);
    }
    void OnShare(GameObject go, PointerEventData eventData)
    {
        // The platform type string picks the share route; both routes pass the same id 100002.
        if (PlayerManager.GetInstance().CurPlatfromType == "100")
        {
            FaceBookSDK.ShareImg(100002);
        }
        else
        {
            SDKFactory.GetInterface.Share(100002);
        }
    }

    public void InitGetObj(GetObj obj, Callback funCallback = null)
    {
        // Non-hero objects are ignored, leaving the previous object and callback in place.
        if (obj.type == GetObjType.Hero)
        {
            mGetObj = obj;
            mCallback = funCallback;

            int recruitclass = TableDataManager.GetInstance().heroesTable.GetInt(obj.dataID, "recruitclass");


            // Class 3 activates the panel and restores its scale here, because CloseThis leaves it
            // at scale 0 and InitNormalParts, which also resets scale, runs only after the delays.
            if (recruitclass == 3)
            {
                gameObject.SetActive(true);
                transform.localScale = Vector3.one;
                GoSpecialParts.gameObject.SetActive(true);
                GoNormalParts.gameObject.SetActive(false);
                // Invoke finds methods by name, so renaming ShowZhaomuguangEffect or
                // ShowSecondStep silently breaks this chain.
                Invoke("ShowZhaomuguangEffect", 2f);
            }
            else
            {
                GoSpecialParts.gameObject.SetActive(false);
                GoNormalParts.gameObject.SetActive(true);
                InitNormalParts(mGetObj);
            }


        }
    }

    private void ShowZhaomuguangEffect()
    {
        uieffects_zhaomuguang.gameObject.SetActive(true);
        Invoke("ShowSecondStep", 0.5f);

    }

    void ShowSecondStep()
    {
        GoSpecialParts.gameObject.SetActive(false);
        GoNormalParts.gameObject.SetActive(true);
        InitNormalParts(mGetObj);
    }
    void InitNormalParts(GetObj obj)
    {
        var heroesTable = TableDataManager.GetInstance().heroesTable;
        var talentTable = TableDataManager.GetInstance().talentTable;


        string bigPhoto = heroesTable.GetString(obj.dataID, "bigphoto");
        ImageHeroIcon.SpriteBlendName = "UIHeroBig/" + bigPhoto;

        // Quality comes from the id's last four digits: 10010301 % 10000 = 301, then / 100 = 3.
        int quality = obj.dataID % 10000 / 100;
        TextHeroName.text = UIHellper.GetColorStringByGrade((QualityEnum)quality, heroesTable.GetString(obj.dataID, "name"));
        TextHeroGrade.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)quality);

        TextHeroDes.text = heroesTable.GetString(obj.dataID, "represent");

        int talentid = heroesTable.GetInt(obj.dataID, "talent");

        ImageHeroTalentIcon.spriteName = talentTable.GetString(talentid, "icon");
        TextTalentName.text = talentTable.GetString(talentid, "talentname");

        ArmyHeroData armyHeroData = new ArmyHeroData();
        armyHeroData.InitById(0, obj.dataID);

        for (int i = 0; i < GoPositiveTalents.Length; i++)
        {
            int talentQuality = armyHeroData.lvlquality[i];
            // A slot is lit when its required quality is at most the hero's: with hero quality 3,
            // a slot needing 4 is grayed and prompts with grade 4's name.
            if (talentQuality <= quality)
            {
                string icon = talentTable.GetString(armyHeroData.positiveTalent[i], "icon");
                ImagePositiveTalentIcons[i].spriteName = icon;
                // Clearing the material undoes a gray material left on this slot by an earlier
                // show of the reused panel.
                ImagePositiveTalentIcons[i].material = null;
                ImagePositiveTalentBg1s[i].gameObject.SetActive(true);
                ImagePositiveTalentBg0s[i].gameObject.SetActive(false);
                TextPositiveTalentNames[i].color = Color.white;
                TextPositiveTalentNames[i].text = talentTable.GetString(armyHeroData.positiveTalent[i], "talentname");

                TextPositiveTalentUnlockPmts[i].gameObject.SetActive(false);
            }
            else
            {
                string icon = talentTable.GetString(armyHeroData.positiveTalent[i], "icon");
                ImagePositiveTalentIcons[i].spriteName = icon;
                ImagePositiveTalentIcons[i].material = Resources.Load("Materials/ImageGray") as Material;
                ImagePositiveTalentBg1s[i].gameObject.SetActive(false);
                ImagePositiveTalentBg0s[i].gameObject.SetActive(true);
                TextPositiveTalentNames[i].text = talentTable.GetString(armyHeroData.positiveTalent[i], "talentname");
                TextPositiveTalentNames[i].color = Color.black;

                TextPositiveTalentUnlockPmts[i].gameObject.SetActive(true);
                // Localized template 211509 receives the name of the required grade.
                string desc = string.Format(Lang.GetUIString(211509), UIHellper.GetStrQualityNameOnGrade((QualityEnum)talentQuality));
                TextPositiveTalentUnlockPmts[i].text = desc;
            }
        }
        TextHeroType.text = UIHellper.GetStrNameDependOnHeroType(heroesTable.GetInt(obj.dataID, "type"));
        ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(heroesTable.GetInt(obj.dataID, "type"));

        int modelId = heroesTable.GetInt(obj.dataID, "modelid");
        // The recruit sound is found in the model table through the hero's modelid.
        string sound = TableDataManager.GetInstance().modelTable.GetString(modelId, "recruitsound");
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(sound);



        transform.localScale = Vector3.one;
        Messenger.Broadcast("NOTIFY_ON_GET_PUB_HERO");



        // Kills the running fade chain first, so a repeated show does not stack a second endless
        // flicker.
        TextClickPmt.DOKill();
        TextClickPmt.DOFade(0, 0.9f).OnComplete(DoFlicker);
        // Closing is enabled after one second, again through a method looked up by name.
        Invoke("Func01", 1.0f);

        // Resetting to the start positions before tweening makes every show replay the 0.3 second
        // slide.
        tfLayout[0].anchoredPosition = mInitPos[0];
        tfLayout[1].anchoredPosition = mInitPos[1];
        tfLayout[0].DOLocalMoveX(mShowPos[0].x, 0.3f).SetEase(Ease.InCubic);
        tfLayout[1].DOLocalMoveX(mShowPos[1].x, 0.3f).SetEase(Ease.InCubic);
    }

    void DoFlicker()
    {
        // Fades toward whichever end the alpha is not at and re-arms itself on completion, looping
        // until DOKill; the exact zero test works because a finished DOFade lands on its target.
        TextClickPmt.DOFade(TextClickPmt.color.a == 0 ? 1 : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }
    public void Func01()
    {
        ifCanClose = true;
    }

    void CloseThis(GameObject go, PointerEventData eventData)
    {
        if (ifCanClose)
        {
            ifCanClose = false;
            // The panel shrinks to scale 0 over 0.3 seconds before DoCloseThis runs, which is why
            // both open paths set scale back to one.
            transform.DOScale(0, 0.3f).OnComplete(DoCloseThis);
        }
    }

    /// <summary>
    /// The flag is cleared on the first tap so a second tap during the close cannot run this twice. The close
    /// is broadcast so the item row can continue.
    /// </summary>
    void DoCloseThis()
    {
        ifCanClose = false;
        ClosePanel();
        if (mCallback != null)
        {
            mCallback();
        }

        // The canvas listener resumes its queue only when this is the same object reference it is
        // currently showing.
        Messenger.Broadcast<GetObj>("OnShowHeroOrCaptainClose", mGetObj);
        // A second notification follows 0.2 seconds after the close.
        Invoke("Delay01", 0.2f);
    }

    private void Delay01()
    {
        Messenger.Broadcast("NOTIFY_ON_GET_PUB_HERO_CLOSE");
    }
}
