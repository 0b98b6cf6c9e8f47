/*
 * Shows a newly obtained hero: name, level, big portrait, quality frame and type icon are read
 * from the heroes table by dataID, and the model's recruit sound is played. The text then blinks
 * through chained fades until OnClosePanel stops it, hides the panel, runs the callback and
 * broadcasts the close 0.2 seconds later.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HeroGetHeroInfoPanel : MonoBehaviour
{
    public Text NameText;
    public Text LevelText;
    public Common.Tools.AtlasImage QualityImg;
    public Common.Tools.AtlasImage HeroTypeImg;
    public Common.Tools.AtlasImage HeroIcon;

    public GameObject Effects;
    public Button OkBtn;
    public Text txt;

    private Callback mCallBack = null;
    
    public void Init(int dataID, Callback callback = null)
    {
        mCallBack = callback;
        NameText.text = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(dataID, "name");
        // The level is the last two digits of the ID, e.g. 10523 shows "Lv.23".
        LevelText.text = string.Format("Lv.{0}", dataID % 100);
        HeroIcon.SpriteBlendName = "UIHeroBig/" + Singleton<TableDataManager>.GetInstance().heroesTable.GetString(dataID, "bigphoto");

        int pHeroGrade = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(dataID, "grade");
        int pHeroType = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(dataID, "type");

        QualityImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)pHeroGrade);

        HeroTypeImg.spriteName = UIHellper.GetSpriteNameDependOnHeroType(pHeroType);

        var modelId = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(dataID, "modelid");
        var path = Singleton<TableDataManager>.GetInstance().modelTable.GetString(modelId, "recruitsound");
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(path);

        txt.DOFade(0f, 0.9f).OnComplete(DoFlicker);


    }

    private void DoFlicker()
    {
        // Fades to 1 if fully transparent, otherwise to 0, over 0.9 s, then calls itself again, so
        // the blink repeats until killed.
        txt.DOFade(txt.color.a == 0f ? 1f : 0, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }
 
    public void OnClosePanel()
    {
        // Kills the tween chain before hiding, so DoFlicker stops calling itself.
        txt.DOKill();
        gameObject.SetActive(false);
        if (mCallBack != null)
        {
            mCallBack();
        }
        Invoke("Delay01", 0.2f);
    }

    private void Delay01()
    {
        Messenger.Broadcast("NOTIFY_ON_GET_PUB_HERO_CLOSE");
    }
}
