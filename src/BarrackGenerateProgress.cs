/*
 * Drives a barracks production widget. SetPanelInfo shows the frame and head icon of the next hero
 * to be produced, or hides the widget when there is none, and SetProgress sets the fill value and
 * label. During the tutorial, a broadcast message makes the widget pulse in scale. After the
 * pulses it broadcasts the toggle refresh and advances the guide step.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;
using DG.Tweening;

public class BarrackGenerateProgress : MonoBehaviour
{
    public Slider ProgressSlider;
    public Text ProgressText;
    public Text Level;
    public AtlasImage HeadIcon;
    public AtlasImage FrameIcon;
    public GameObject LightFrameForUserGuide;
    /// <summary>
    /// Number of grow pulses left. It is only ever decremented, so the count is used up across all
    /// flashes on this instance.
    /// </summary>
    int mFlashCount = 2;

    void Start()
    {
        Messenger.AddListener("NOTIFY_BARRACK_PROGRESS_FLASH", FlashForUserGuide);
        // The highlight frame is kept only while the guide is in the ShowFight group.
        if (Common.Base.Singleton<UserGuideManager>.GetInstance().GetGuideStepInfo().Group != GuideGroupEnum.ShowFight)
        {
            Destroy(LightFrameForUserGuide);
        }
        Level.gameObject.SetActive(false);
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("NOTIFY_BARRACK_PROGRESS_FLASH", FlashForUserGuide);
    }

    Vector3 mOriginScale = Vector3.zero;
    public void FlashForUserGuide()
    {
        mOriginScale = gameObject.transform.localScale;
        BeginFlashForUserGuide();
    }

    void BeginFlashForUserGuide()
    {
        // Chained through OnComplete. With mFlashCount at 2 and scale 1, the widget grows to 1.3,
        // shrinks, grows and shrinks again (four 0.5 s tweens) before the final branch is taken.
        // The 0.1 margin tells the grown state apart from the original scale.
        if (gameObject.transform.localScale.x > mOriginScale.x + 0.1f)
        {
            gameObject.transform.DOScale(mOriginScale, 0.5f).OnComplete(BeginFlashForUserGuide).SetEase(DG.Tweening.Ease.OutQuad);
        }
        else
        {
            if (mFlashCount > 0)
            {
                mFlashCount--;
                gameObject.transform.DOScale(mOriginScale * 1.3f, 0.5f).OnComplete(BeginFlashForUserGuide).SetEase(DG.Tweening.Ease.InQuad);
            }
            else
            {
                Messenger.Broadcast<bool>("NOTIFY_REFRESH_BARRACK_PROGRESS_TOGGLE", true);
                // Invoked by name, so renaming FlashEndForUserGuide breaks this call without a
                // compile error.
                this.Invoke("FlashEndForUserGuide", 0.5f);
            }
        }
    }

    private void FlashEndForUserGuide()
    {
        Common.Base.Singleton<UserGuideManager>.GetInstance().EnterNextStep();
    }

    public void SetPanelInfo(BarrackController barrackControllerComponent)
    {
        ArmyData data = barrackControllerComponent.GetNextGenerateArmyInfo();

        if (null == data)
        {
            gameObject.SetActive(false);
            return;
        }

        // The grade is read from the heroes table using the hero's first-level ID, not the hero's
        // own data.
        int levelId = Common.Base.Singleton<TableDataManager>.GetInstance().heroesTable.GetInt((data.hero as ArmyHeroData).GetfisrtLevelHeroID(), "grade");
        FrameIcon.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)levelId);

        HeadIcon.spriteName = Common.Base.Singleton<TableDataManager>.GetInstance().heroesTable.GetString((data.hero as ArmyHeroData).GetfisrtLevelHeroID(), "fighthead");
    }

    public void SetProgress(float progress, string progressString)
    {
        ProgressSlider.value = progress;
        ProgressText.text = progressString;
    }
}
