/*
 * Shows one treasure slot of a battle setup view in one of three states: locked, empty with an add
 * prompt, or filled with the treasure icon, quality frame and level. InitTreasureData picks the
 * state, and the locked flag overrides any data passed in. Clicking the slot asks the treasure
 * list panel, found by name in Start, to remove this treasure by equipid from its cached battle
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;


public class BattleSettingShowTreasure : MonoBehaviour
{
	public GameObject ImageTreasureBG;
	public GameObject ImageLock;
	public GameObject ImageAddTreasure;
	public Image ImageTreasureIconButton;
	public Text TextTreasureLevel;
	public Image ImageTreasureGrade;
    public Text TextUnlockPromt;

    TreasureData mTreasureData = null;
	private int index=-1;
	UIBattbleTreasureListPanel RootPanel = null;

    bool isLock = false;

	#region Mono
	void Start ()
	{
		// The panel lookup uses the object name, which is spelled this way in the scene, and it
		// only finds an active object.
		RootPanel=GameObject.Find("UIBattbleTreasureListPanel").GetComponent<UIBattbleTreasureListPanel>();
	}
	#endregion

	#region Functions
	internal void InitTreasureData(TreasureData dataTemp, bool isLocked, int indexx)
	{
		mTreasureData = dataTemp;
		index = indexx;
        isLock = isLocked;

        if (isLock)
        {
            ImageTreasureBG.SetActive(false);
            ImageLock.SetActive(true);
            ImageAddTreasure.SetActive(false);
            TextUnlockPromt.text = string.Empty;
        }
        else
        {
            if (mTreasureData == null)
            {
                ImageTreasureBG.SetActive(false);
                ImageLock.SetActive(false);
                ImageAddTreasure.SetActive(true);
            }

            if (mTreasureData != null)
            {
                ImageTreasureBG.SetActive(true);
                ImageLock.SetActive(false);
                ImageAddTreasure.SetActive(false);

                // The icon name becomes a resource path with a .png suffix under
                // Textures/Treasure.
                ImageTreasureIconButton.sprite = Util.LoadResource<Sprite>("Textures/Treasure/" + mTreasureData.icon + ".png");
                // The quality value is cast to QualityEnum to pick the frame sprite, the same
                // helper the hero slots use for grade.
                ImageTreasureGrade.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mTreasureData.quality));
                TextTreasureLevel.text = "Lv." + mTreasureData.level;
            }
        }
	}
	
	public void OnTreasureClick()
	{
        RootPanel.RemoveACasheBattleTreasure(mTreasureData.equipid);
	}

	#endregion
}
