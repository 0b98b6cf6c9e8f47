/*
 * Shows one hero slot of a battle setup view in one of three states: locked, empty with an add
 * prompt, or filled with the hero's portrait, type icon, grade frame and level. InitHeroData picks
 * the state. Locked takes precedence over whether hero data is present, and the sprites for a
 * filled slot are loaded from resources. Clicking the slot asks the list panel, found in Start, to
 * remove this hero by heroID from its cached battle selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;


public class BattleSettingShowHero : MonoBehaviour
{
	public GameObject ImageHeroBG;
	public GameObject ImageLock;
	public GameObject ImageAddHero;
	public Image ImageHeroIconButton;
	public Image ImageHeroType;
	public Text TextHeroLevel;
	public Image ImageHeroGrade;
    public Text TextUnlockPromt;

    ArmyHeroData mHeroData = null;
	private int index=-1;
	UIBattleHerosListPanel RootPanel = null;

    bool isLock = false;

	#region Mono
	void Start () 
	{
		// GameObject.Find only finds active objects, so an active object with this exact name and
		// the panel component must exist when Start runs.
		RootPanel=GameObject.Find("UIBattleHerosListPanel").GetComponent<UIBattleHerosListPanel>();
	}
	#endregion

	#region Functions
    public void InitHeroData(ArmyHeroData data,bool isLocked, int indexx)
	{
		mHeroData = data;
		index = indexx;
        isLock = isLocked;
        // A locked slot ignores data, so a locked slot with a hero still shows only the lock.
        if (isLocked)
        {
            ImageHeroBG.SetActive(false);
            ImageLock.SetActive(true);
            ImageAddHero.SetActive(false);
            TextUnlockPromt.text = string.Empty;
        }
        else
        {
            if (mHeroData == null)
            {
                ImageHeroBG.SetActive(false);
                ImageLock.SetActive(false);
                ImageAddHero.SetActive(true);
            }

            if (mHeroData != null)
            {
                ImageHeroBG.SetActive(true);
                ImageLock.SetActive(false);
                ImageAddHero.SetActive(false);

                // The rect portrait name becomes a resource path with a .png suffix; a name X
                // loads Textures/Herohead/X.png.
                ImageHeroIconButton.sprite = Util.LoadResource<Sprite>("Textures/Herohead/" + mHeroData.headIcon_rect + ".png");
                ImageHeroType.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type));
                ImageHeroGrade.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade));
                TextHeroLevel.text = "Lv." + mHeroData.level;
            }
        }
	}

	public void OnHeroClick()
	{
       RootPanel.RemoveACasheBattleHero(mHeroData.heroID);
	}
	#endregion
}
