/*
 * Fills one row of a casualty list for a hero: it looks the hero up in the ArmyHeroManager list,
 * then sets the icon, level, quality frame, type sprite, soldier losses and a death label from the
 * values passed to InitPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

public class ArmyInjure : MonoBehaviour
{
    public AtlasImage HeroIcon;
    public Text SoldierDeathNum;
    public AtlasImage HeroQuality;
    public AtlasImage HeroType;
    public Text HeroLevelText;
    public GameObject DeathLabel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitPanel(int heroID, int soldierDeathNum, int hero_state)
    {
        ArmyHeroData data = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(heroID);

        HeroIcon.spriteName = data.headIcon_square;

        // Losses above zero show with a minus sign, so 12 becomes "-12"; zero or negative counts
        // show "0".
        if (soldierDeathNum > 0)
        {
            SoldierDeathNum.text = "-" + soldierDeathNum.ToString();
        }
        else
        {
            SoldierDeathNum.text = "0";
        }

        HeroLevelText.text = "Lv." + data.level.ToString();
        HeroQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)(data.grade));
        HeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(data.type);

        // Only a state of 1 hides the death label; any other value shows it.
        if (hero_state == 1)
        {
            DeathLabel.SetActive(false);
        }
        else
        {
            DeathLabel.SetActive(true);
        }       
    }
}
