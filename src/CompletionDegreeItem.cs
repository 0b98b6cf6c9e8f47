/*
 * Shows one progress-reward row and lets the player claim it. Init stores the ProgressData and
 * calls UpdataInfo. UpdataInfo sets the claim button and label from Type, writes the progress
 * text, then fills up to four reward slots through UpDataRes. A click is acted on only while Type
 * is 2, and it sends a claim request answered through a handler registered for that click. On a
 * successful reply the rewards go to the player managers, the row becomes Type 3 and is redrawn, a
 * change message is broadcast and the rewards are shown in a pop-up.
 */
using Common.Tools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Utils;
using Common.Base;

public class CompletionDegreeItem : MonoBehaviour
{
	public GameObject mGrtBtn;
	public Text mGetText;
	public Text mGetLabel;
	public Text ScheduleText;
	public AtlasImage[] mFream;
	public AtlasImage[] mIcon;
	public Text[] mNum;
	/// <summary>
	/// Set by Init; clicks and every refresh read it, so Init has to run before the row is
	/// refreshed or clicked.
	/// </summary>
	private ProgressData mData;

	// Use this for initialization
	void Start () 
	{
		// Bound once in Start; GetBtnClick reads mData at click time, not at binding time.
		EventTriggerManager.SetClickHandler(mGrtBtn,GetBtnClick);
	}
	// Update is called once per frame
	void Update () 
	{
	}

	private void SendGetProGressItem()
	{
		NetProto.msg_c2g_new_task_reward_act msg = new NetProto.msg_c2g_new_task_reward_act();
		msg.act_id = (uint)mData.id;
		msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        // The reply handler is registered before Send so the response is caught, and OnGetReward
        // removes it again once it has run.
        NetMsgQueue.AddHandler(21812, OnGetReward);
        NetController.Send(11812, msg, true);
	}

	private void OnGetReward(object sender, System.EventArgs pk)
	{
        EventArgsNetPackage package = (EventArgsNetPackage)pk;
        NetProto.msg_g2c_new_task_reward_act pak = package.package.GetProtoData<NetProto.msg_g2c_new_task_reward_act>();

        // A non-zero result leaves the row and the player data unchanged.
        if (pak.result == 0)
		{
			Singleton<PlayerManager>.GetInstance().SetMoney(pak.money, FirebaseAnalytics.Param.new_task_reward_act);
			// Type 3 is the claimed state: UpdataInfo then hides the button and shows the claimed
			// label, and GetBtnClick ignores further clicks.
			mData.Type = 3;
			UpdataInfo();
			// SevenDaysCanvas listens for this message and recounts its tab badges and its box
			// tip.
			Messenger.Broadcast("RED_SEVENT_DAYS_CHANGE");
			ReceiveAttachmentHandler(pak.money, pak.reward_hero, pak.reward_item, pak.reward_trap_totem, pak.reward_treasure);

			var queue = UIHellper.GetDataQueue(pak.reward_res, pak.reward_hero, pak.reward_item, pak.reward_trap_totem, pak.reward_treasure);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue);
        }

        // Removed whatever the result, so the handler added for one click is not reused by the
        // next.
        NetMsgQueue.RemoveHandler(21812, OnGetReward);
    }

    /// <summary>
    /// Hands each non-empty reward list to the manager that owns it. Null or empty lists are
    /// skipped, so a reply that carries only items reaches only ItemManager.
    /// </summary>
    void ReceiveAttachmentHandler(List<uint> money, List<NetProto.msg_Heros> hero, List<NetProto.msg_item> item, List<NetProto.msg_TrapTotem> trap, List<NetProto.msg_treasure> treasure)
    {
        if (money != null && money.Count > 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(money, FirebaseAnalytics.Param.new_task_reward_act);
        }
        if (hero != null && hero.Count > 0)
        {
            Singleton<ArmyHeroManager>.GetInstance().AddHero(hero, FirebaseAnalytics.Param.new_task_reward_act);
        }
        if (item != null && item.Count > 0)
        {
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(item, true, "七日礼活动领取");
        }
        if (trap != null && trap.Count > 0)
        {
            Singleton<PlayerData>.GetInstance().SetData(trap, "七日礼活动领取");
        }
        if (treasure != null && treasure.Count > 0)
        {
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(treasure, "七日礼活动领取");
        }
    }

	private void GetBtnClick(GameObject go,PointerEventData eventData)
	{
		// Only Type 2 rows send a claim; Type 1 (greyed button) and Type 3 (hidden button) do
		// nothing on click.
		if(mData.Type != 2)
			return;
		SendGetProGressItem();
	}

	public void Init(ProgressData data)
	{
		mData = data;
		UpdataInfo();
	}

	public void UpdataInfo()
	{
		// Hidden first, and only the Type 3 branch turns it back on, so other types never keep a
		// claimed label from an earlier state.
		mGetLabel.gameObject.SetActive(false);

		if (mData.Type == 1)
		{
			mGetText.text = Lang.GetUIString(17408);
			mGrtBtn.SetActive(true);
			// Type 1 keeps the button visible but draws it with the grey material; the Type 2
			// branch sets the material to null to drop it.
			mGrtBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
			mGetLabel.text = string.Empty;
		}
		else if (mData.Type == 2)
		{
			mGetText.text = Lang.GetUIString(17406);
			mGrtBtn.SetActive(true);
			mGrtBtn.GetComponent<Image>().material = null;
			mGetLabel.text = string.Empty;
		}
		else if (mData.Type == 3)
		{
			mGrtBtn.SetActive(false);
			mGetLabel.text = Lang.GetUIString(17407);
			mGetLabel.gameObject.SetActive(true);
		}
		// The parameter is divided by 100 before formatting, so a parameter of 2500 is shown as
		// 25.
		ScheduleText.text = string.Format(Lang.GetUIString(17403), mData.parameter /100);
		UpDataRes();
	}


	/// <summary>
	/// 更新资源
	/// </summary>
	public void UpDataRes()
	{
		// 奖励为资源
		int count = 0;
		// Slots fill in a fixed order (resources, items, treasures, heroes, triggers) through one
		// shared counter, and the method returns as soon as four are used. mFream, mIcon and mNum
		// need at least four entries, and each count array must be at least as long as its id
		// array.
		for (int i = 0; i < 4; i++)
			mFream[i].gameObject.SetActive(true);
		// The test is > -1, so a first resource id of 0 still counts; the other reward kinds need
		// a first id above 0.
		if (mData.resourceid.Length > 0 && mData.resourceid[0] > -1)
		{
			for (int i = 0; i < mData.resourceid.Length; i++)
			{
				mFream[count].spriteName = "hero_fenye01";
				mIcon[count].atlas = Util.LoadResource<Atlas>("Atlas/Currency");
				mIcon[count].spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(mData.resourceid[i],"icon_bg");
				mNum[count].text = mData.resourcenum[i].ToString();
				count++;
				// Returning here skips the later reward kinds and the hiding step, since all four
				// slots are already in use.
				if (count >= 4)
					return;
			}
		}
		// 奖励为物品
		if (mData.itemid.Length>0 && mData.itemid[0] > 0)
		{
			for (int i = 0; i < mData.itemid.Length; i++) 
			{
				mFream[count].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(mData.itemid[i],"quality"));
				mIcon[count].atlas = Util.LoadResource<Atlas>("Atlas/Goods");
				mIcon[count].spriteName = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(mData.itemid[i],"icon");
				mNum[count].text = mData.itemnum[i].ToString();
				count++;
				if (count >= 4)
					return;
			}
		}
		// 宝物
		if (mData.treasureid.Length>0 && mData.treasureid[0] > 0)
		{
			for (int i = 0; i < mData.treasureid.Length; i++) 
			{
                // The last two digits of a treasure id give the frame quality, and the id rounded
                // down to a multiple of 100 is the table key: 30205 gives quality 5 and key 30200.
                int singleQuality = mData.treasureid[i] % 100;
                mFream[count].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)singleQuality);
				mIcon[count].atlas = Util.LoadResource<Atlas>("Atlas/Teasure");
                int baseId = mData.treasureid[i] / 100 * 100;
                mIcon[count].spriteName = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(baseId, "icon");
				mNum[count].text = mData.treasurenum[i].ToString();
				count++;
				if (count >= 4)
					return;
			}
		}
		// 英雄
		if (mData.heroid.Length > 0 && mData.heroid[0] > 0)
		{
			for (int i = 0; i < mData.heroid.Length; i++) 
			{
				mFream[count].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(mData.heroid[i],"grade"));
				mIcon[count].atlas = Util.LoadResource<Atlas>("Atlas/Herohead");
				mIcon[count].spriteName = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(mData.heroid[i],"fighthead");
				mNum[count].text = mData.heronum[i].ToString();
				count++;
				if (count >= 4)
					return;
			}
		}

		if (mData.triggerid.Length > 0 && mData.triggerid[0] > 0)
		{
			for (int i = 0; i < mData.triggerid.Length; i++)
			{
                // Trigger ids are split the same way as treasure ids, and the rounded key is
                // looked up in the listpic column of triggerTable.
                int singleQuality = mData.triggerid[i] % 100;
                mFream[count].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)singleQuality);
				mIcon[count].atlas = Util.LoadResource<Atlas>("Atlas/Totemandtrap");
                int baseId = mData.triggerid[i] / 100 * 100;
                mIcon[count].spriteName = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(baseId, "listpic");
				mNum[count].text = mData.triggernum[i].ToString();
				count++;
				if (count >= 4)
					return;
			}
		}
		//剩余的框先隐藏
		if (count < 4)
		{
			// Unused slots are hidden; all slots are shown again at the start of each refresh.
			for (int i = count; i < 4; i++)
				mFream[i].gameObject.SetActive(false);
		}
	}
}
