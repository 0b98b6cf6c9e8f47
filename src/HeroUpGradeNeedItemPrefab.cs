/*
 * A required-item slot. Init looks up the item and shows its icon, its quality frame and a
 * have/need count that turns red when short. Pointer down and up pass the slot position and the
 * item's access string to the optional callback, with true for down and false for up.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroUpGradeNeedItemPrefab : HeroUpgradeNeed
{
	public Text TextNeedCountPerAll;
	public AtlasImage ImageItemIcon;
	public AtlasImage ImageItemQuality;

	private ItemData mItemData;

	private Callback<Vector3, string,bool> mClickFunc;
	public void Init(int itemID, int needCount, Callback<Vector3,string,bool> clickFunc = null)
	{
		mItemData = ItemManager.GetInstance().GetSpecialItem(itemID);
		ImageItemIcon.spriteName = mItemData.icon;
		mClickFunc = clickFunc;

		ImageItemQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum) mItemData.quality);

		// For example, owning 4 against a need of 5 gives a red 4 followed by "/5"; owning 5 or
		// more shows plain text.
		int haveCount = mItemData.GetItemCount();
		if (needCount<=haveCount)
			TextNeedCountPerAll.text = string.Format("{0}/{1}",haveCount,needCount);
		else
		{
			TextNeedCountPerAll.text = string.Format("<color=red>{0}</color>/{1}", haveCount, needCount);
		}
	}

	// Use this for initialization
	void Start ()
	{
		EventTriggerManager.SetUpHandler(gameObject,OnImageItemKuangUp);
		EventTriggerManager.SetDownHandler(gameObject, OnImageItemKuangDown);
	}

	void OnDestroy()
	{
		EventTriggerManager.SetUpHandler(gameObject,null);
		EventTriggerManager.SetDownHandler(gameObject, null);
	}

	void OnImageItemKuangDown(GameObject go, PointerEventData eventData)
	{
		// mItemData is set only in Init, which must run before any press.
		mClickFunc?.Invoke(gameObject.transform.position, mItemData.access, true);
	}


	void OnImageItemKuangUp(GameObject go, PointerEventData eventData)
	{
		mClickFunc?.Invoke(gameObject.transform.position, mItemData.access, false);
	}
}
