/*
 * Shows one player's row in the group PVP ranking list. UpdateData takes a GroupUserData and
 * writes the level, name, score, trophies and head icon. Clicking the row broadcasts
 * PVP_GROUPITEM_CLICK with the row's RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using UnityEngine.EventSystems;

public class PvpGroupInfoItem : BaseScrollRectItem {

	public AtlasImage mHeadIcon;
	
	public Text mTopThreeNum;
	
	public Text mTopThreetext;
	
	public Text mRankNumText;
	
	public Text mNameText;
	
	public Text mLevelText;
	
	public Text mIntegtalText;

	public Text mTrophyNumText;

	private GroupUserData mData;

	// Use this for initialization
	void Start () {
		// The click handler is registered once, when the row starts.
		EventTriggerManager.SetClickHandler(gameObject, OnClickItem);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy(){
	}

	void OnClickItem(GameObject go, PointerEventData eventData)
	{
		Messenger.Broadcast ("PVP_GROUPITEM_CLICK", gameObject.GetComponent<RectTransform>());
	}

    public override void UpdateData(object data)
	{
		// data must be a GroupUserData; the direct cast throws for any other type.
		mData = (GroupUserData)data;
		mLevelText.text = "Lv." + mData.level;
		mNameText.text = mData.name;
		mIntegtalText.text = string.Format(Lang.GetUIString(217106),mData.integralnum);
		mTrophyNumText.text =  mData.trophyNum.ToString();
		
		// IconNum is the row key into the user head table.
		mHeadIcon.spriteName = TableDataManager.GetInstance().userHeadTable.GetString(mData.IconNum, "icon");
		// Ranks 1 to 3 show the number with an ordinal suffix in the top-three texts. Any other
		// rank, including the default -1, shows in the plain rank text.
		if(mData.rank == 1) {
			mTopThreeNum.gameObject.SetActive(true);
			mTopThreetext.gameObject.SetActive(true);
			mRankNumText.gameObject.SetActive(false);
			mTopThreeNum.text = "1";
			mTopThreetext.text = "st";
		} else if(mData.rank == 2) {
			mTopThreeNum.gameObject.SetActive(true);
			mTopThreetext.gameObject.SetActive(true);
			mRankNumText.gameObject.SetActive(false);
			mTopThreeNum.text = "2";
			mTopThreetext.text = "nd";
		} else if(mData.rank == 3) {
			mTopThreeNum.gameObject.SetActive(true);
			mTopThreetext.gameObject.SetActive(true);
			mRankNumText.gameObject.SetActive(false);
			mTopThreeNum.text = "3";
			mTopThreetext.text = "rd";
		} else {
			mTopThreeNum.gameObject.SetActive(false);
			mTopThreetext.gameObject.SetActive(false);
			mRankNumText.gameObject.SetActive(true);
			mRankNumText.text = mData.rank.ToString();
		}
	}

    public override void OnDispose()
    {
        
    }

}
