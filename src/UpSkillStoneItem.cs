/*
 * Shows one skill-upgrade stone for a hero: its name, owned count, icon and success rate.
 * Selection is kept in step with the sibling items through broadcast messages. A click marks this
 * item and broadcasts its id, and each listening item then shows its highlight only if the id
 * matches. After the upgrade-done message, each item reloads its data, or destroys itself when
 * none remain.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

public class UpSkillStoneItem : MonoBehaviour
{
    public AtlasImage ImageUpskillStoneIcon;
    public Text TextUpSkillStoneName;
    public Text TextUpSkillStoneNum;
    public Text TextUpSkillSuccessRate;
    public Image ImageBeenSelected;

    private int mItemId;
    private ArmyHeroData mArmyHeroData;
    private bool ifSelected;

    void Start()
    {
        Messenger.AddListener<int>("HERO_SKILLUP_STONE_SELECT", OnOneItemClick);
        Messenger.AddListener("HERO_SKILLUP_DONE", OnHeroUpSkillDone);
        EventTriggerManager.SetClickHandler(gameObject, OnThisItemClick);
    }
    private void OnDestroy()
    {
        Messenger.RemoveListener<int>("HERO_SKILLUP_STONE_SELECT", OnOneItemClick);
        Messenger.RemoveListener("HERO_SKILLUP_DONE", OnHeroUpSkillDone);
        EventTriggerManager.SetClickHandler(gameObject, null);
    }
    public void InitItem(int itemID, ArmyHeroData pArmyHeroData)
    {
        mItemId = itemID;
        mArmyHeroData = pArmyHeroData;
        ItemData pItem = ItemManager.GetInstance().GetSpecialItem(mItemId);
        //如果不拥有则不显示
        if (pItem != null && pItem.GetItemCount() >0)
        {
            
        }else
        {
            Destroy(gameObject);
        }

        if (pItem != null)
        {
            TextUpSkillStoneName.text = pItem.name;
            TextUpSkillStoneNum.text = pItem.GetItemCount().ToString();
            ImageUpskillStoneIcon.spriteName = pItem.icon;

            // At the skill cap the rate is shown as 0%.
            if (mArmyHeroData.talentCurrentLv == mArmyHeroData.GetUpSkillLimit())//检测是否英雄技能已经到达上限
            {
                TextUpSkillSuccessRate.text = string.Format("{0}%", 0);
            }else//英雄技能没有到上限，需要算出成功率
            {
                // The required degree is the talent's skilldegree entry at the hero's current
                // level.
                int degreeProperty = TableDataManager.GetInstance().talentTable.GetIntArray(mArmyHeroData.talentID, "skilldegree")[mArmyHeroData.talentCurrentLv];
                int degreeStone = TableDataManager.GetInstance().itemsTable.GetInt(itemID, "skilldegree");
                // The rate is the stone degree over the required degree, truncated and capped at
                // 100. A stone of 30 against a requirement of 40 gives 75%; a stone of 50 against
                // 40 gives 125, shown as 100%.
                float fsuccess = ((float)degreeStone) / ((float)degreeProperty) * 100.0f;
                int iSuccess = (int)fsuccess;
                if (iSuccess>100)
                {
                    iSuccess = 100;
                }
                TextUpSkillSuccessRate.text = string.Format("{0}%", iSuccess);
            }
            // Keeps the highlight matching the selection after a reload.
            ImageBeenSelected.gameObject.SetActive(ifSelected);
        }
    }
    private void OnThisItemClick(GameObject go,PointerEventData eventData)
    {
        // Only an unselected item broadcasts. This item also receives its own broadcast, which is
        // what turns its highlight on.
        if (!ifSelected)
        {
            ifSelected = true;
            Messenger.Broadcast<int>("HERO_SKILLUP_STONE_SELECT", mItemId);
        }
    }

    private void OnOneItemClick(int arg1)
    {
        if (arg1 == mItemId)
        {
            ifSelected = true;
            ImageBeenSelected.gameObject.SetActive(ifSelected);
        }
        else
        {
            ifSelected = false;
            ImageBeenSelected.gameObject.SetActive(ifSelected);
        }
    }
    private void OnHeroUpSkillDone()
    {
        // A count of zero removes the item from the list; otherwise the item refreshes its count
        // and rate.
        if (ItemManager.GetInstance().GetSpecialItem(mItemId).GetItemCount() >0)
        {
            InitItem(mItemId, mArmyHeroData);
        }else
        {
            Destroy(gameObject);
        }
    }
}
