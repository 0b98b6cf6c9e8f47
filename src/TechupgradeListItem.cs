/*
 * Shows one soldier in the tech upgrade list in one of four states taken from its data: locked, at
 * current maximum, upgrading, or upgradeable, tested in that order. The item click opens and fills
 * the upgrade panel only when the soldier is upgradeable, while the check click opens the details
 * panel. Both handlers fill TechUpgradePanel and UISoldierDetailsPanel with the same soldier.
 */
using Common;
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class TechupgradeListItem : MonoBehaviour
{
    public Image ImageSoldierIcon;


    public Text TextGoldNumberNotEnough;
    public Text TextGoldNumberEnough;
    public GameObject TextUnLockPromt;
    public GameObject TextMaxLevelPromt;

    public Image ImageGoldNeed;

    private SoldierData mSoldierData;
    public Image ImageIconBg;

    public GameObject goButtonCheck;

    /// <summary>
    /// Private and read by both click handlers, so they need a value before any click.
    /// </summary>
    private GameObject TechSoldierUpgradePanel;
    private GameObject TechSoldierDetailsPanel;

    public Text TextSoldierLevel;

    void Start()
    {
    }

    public void InitSoldierData(SoldierData data)
    {
        mSoldierData = data;
        ImageSoldierIcon.sprite = Util.LoadResource<Sprite>("Textures/Herohead/" + mSoldierData.headIcon + ".png");

        //data未解锁
        if (mSoldierData.IsUpLevellock)
        {
            // Locked: icon, background, gold image and check button share the gray material, and
            // both buttons are disabled.
            ImageGoldNeed.material = Util.LoadResource<Material>("Materials/ImageGray");
            ImageSoldierIcon.material = Util.LoadResource<Material>("Materials/ImageGray");
            ImageIconBg.material = Util.LoadResource<Material>("Materials/ImageGray");

            goButtonCheck.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            goButtonCheck.GetComponent<Button>().enabled = false;
            gameObject.GetComponent<Button>().enabled = false;
            TextUnLockPromt.SetActive(true);
            TextMaxLevelPromt.SetActive(false);

            TextGoldNumberEnough.gameObject.SetActive(false);
            TextGoldNumberNotEnough.gameObject.SetActive(false);

            ImageGoldNeed.gameObject.SetActive(false);
            TextSoldierLevel.gameObject.SetActive(false);
        }
        else if (mSoldierData.IsUpLevelToNowMax) //已经满级
        {
            // At max the item button stays enabled though the select handler ignores it; the level
            // is LevelOneID % 100, e.g. 1012 shows Lv.12.
            gameObject.GetComponent<Button>().enabled = true;
            TextUnLockPromt.SetActive(false);
            TextMaxLevelPromt.SetActive(true);

            TextGoldNumberEnough.gameObject.SetActive(false);
            TextGoldNumberNotEnough.gameObject.SetActive(false);

            ImageGoldNeed.gameObject.SetActive(false);
            TextSoldierLevel.gameObject.SetActive(true);
            TextSoldierLevel.text = "Lv." + mSoldierData.LevelOneID % 100;
        }
        else if (mSoldierData.upLevelStartTime != 0) //升级中
        {
            // Upgrading: the level text and gold image keep whatever state a previous call left.
            gameObject.GetComponent<Button>().enabled = false;
            TextUnLockPromt.SetActive(false);
            TextMaxLevelPromt.SetActive(false);
            TextGoldNumberEnough.gameObject.SetActive(false);
            TextGoldNumberNotEnough.gameObject.SetActive(false);
        }
        else //可升级
        {
            // Only this branch shows the gold image; the two gold-number texts are left as they
            // were.
            gameObject.GetComponent<Button>().enabled = true;

            int goldNum = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Gold);

            TextSoldierLevel.gameObject.SetActive(true);
            TextSoldierLevel.text = "Lv." + mSoldierData.LevelOneID % 100;
            TextUnLockPromt.SetActive(false);
            TextMaxLevelPromt.SetActive(false);
            ImageGoldNeed.gameObject.SetActive(true);
        }
    }

    public void OnThisItemSelectClick()
    {
        // The same three tests as the upgradeable branch in InitSoldierData; the details panel is
        // filled here but not activated.
        if (mSoldierData.IsUpLevellock == false && mSoldierData.IsUpLevelToNowMax == false &&
            mSoldierData.upLevelStartTime == 0)
        {
            TechSoldierUpgradePanel.SetActive(true);
            TechSoldierUpgradePanel.GetComponent<TechUpgradePanel>().InitSoldierData(mSoldierData);
            TechSoldierDetailsPanel.GetComponent<UISoldierDetailsPanel>().InitSoldierData(mSoldierData);
        }
    }

    public void OnThisItemCheckClick()
    {
        // Also re-inits the upgrade panel, which reloads its model even while that panel stays
        // hidden.
        TechSoldierDetailsPanel.SetActive(true);
        TechSoldierUpgradePanel.GetComponent<TechUpgradePanel>().InitSoldierData(mSoldierData);
        TechSoldierDetailsPanel.GetComponent<UISoldierDetailsPanel>().InitSoldierData(mSoldierData);
    }
}
