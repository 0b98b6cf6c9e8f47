/*
 * Draws one hero row of a log tip. It derives a base table id from the record's hero_id and looks
 * up grade, portrait and type in the heroes table to set the frame, icon and type sprites. It also
 * shows the hero's level and the soldiers lost.
 */
using UnityEngine;
using NetProto;
using Common.Tools;
using UnityEngine.UI;
using Common.Base;
using System.Text;

public class LogTipHeroItem : MonoBehaviour
{
    public Image QualityImage;
    public Image HeroType;
    public Image HeroIcon;
    public Text HeroLevel;
    public Text SoldierCount;

    private msg_LogHero mLogHero;

    public void Init(msg_LogHero logHero)
    {
        mLogHero = logHero;

        InitUIInfo();
    }

    private void InitUIInfo()
    {
        if(mLogHero == null)
        {
            return;
        }

        // The base row is hero_id minus its level plus one. For example, if GetHeroLevel gives 5
        // for id 1005, the row read is 1001.
        int heroBaseId = (int)mLogHero.hero_id - Util.GetHeroLevel((int)mLogHero.hero_id) + 1;
        string imgName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(heroBaseId, "grade"));
        QualityImage.sprite = Util.LoadResource<Sprite>(imgName);
        HeroIcon.sprite = Util.LoadResource<Sprite>("Textures/Herohead/" + Singleton<TableDataManager>.GetInstance().heroesTable.GetString(heroBaseId, "portrait") + ".png");
        HeroType.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnHeroType(Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(heroBaseId, "type")));
        StringBuilder sb = new StringBuilder("Lv.");
        HeroLevel.text = sb.Append(Util.GetHeroLevel((int)mLogHero.hero_id)).ToString();
        // Losses are shown with a leading minus, so soldier_die 12 appears as -12.
        SoldierCount.text = "-" + mLogHero.soldier_die;
    }

    void Start () {

    }

    void Update () {

    }
}
