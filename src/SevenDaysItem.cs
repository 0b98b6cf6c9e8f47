/*
 * Shows one seven-days task row with its name, step progress and up to four reward slots, and lets
 * the player claim its reward. Init stores the NewtargetData and calls UpdataInfo, which sets the
 * button state from type before UpDataRes fills the slots. A click on a type 2 row locks the
 * screen and sends a claim. The reply handler removes itself and unlocks the screen; on success it
 * also applies the rewards, marks the row type 3, broadcasts the change message and shows a reward
 * pop-up.
 */
using Common.Tools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Utils;
using Common.Base;

public class SevenDaysItem : MonoBehaviour
{
	public Text mName;
	public GameObject mGrtBtn;
	public Text mGetText;
	public Text mGetLabel;
	public Text ScheduleText;
	public AtlasImage[] mFream;
	public AtlasImage[] mIcon;
	public Text[] mNum;
	/// <summary>
	/// Set by Init, which has to run before the row is refreshed or clicked; a successful claim
	/// sets its type to 3.
	/// </summary>
	private NewtargetData mData;

	// Use this for initialization
	void Start () 
	{
		// Bound once in Start; the handler reads mData when clicked, not when bound.
		EventTriggerManager.SetClickHandler(mGrtBtn,GetBtnClick);
	}
	// Update is called once per frame
	void Update () 
	{
	}

	private void GetBtnClick(GameObject go,PointerEventData eventData)
	{
		// Only type 2 rows send a claim; clicks on type 1 or type 3 rows are ignored.
		if(mData.type != 2)
			return;
		SendGetSevenDyasItem();
	}

	private void SendGetSevenDyasItem()
	{
		NetProto.msg_c2g_new_task_reward msg = new NetProto.msg_c2g_new_task_reward();
		msg.data_id = (uint)mData.id;
		msg.guid = Singleton<PlayerManager>.GetInstance().guid;
        // The handler is registered before sending, and the screen lock keeps further input out
        // until the reply arrives.
        NetMsgQueue.AddHandler(21811, OnGetReward);
		Singleton<LockCanvasManager>.GetInstance().LockScreen();
		NetController.Send(11811, msg, true);
	}

	private void OnGetReward(object sender, System.EventArgs pk)
	{
        // Removed and unlocked before the result is checked, so a failed claim still releases the
        // screen.
        NetMsgQueue.RemoveHandler(21811, OnGetReward);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage package = (EventArgsNetPackage)pk;
        NetProto.msg_g2c_new_task_reward pak = package.package.GetProtoData<NetProto.msg_g2c_new_task_reward>();
        if (pak.result == 0)
		{
			Singleton<PlayerManager>.GetInstance().SetMoney(pak.money, FirebaseAnalytics.Param.new_task_reward_act);
			// Type 3 is the claimed state: UpdataInfo hides the button and shows the claimed
			// label, and GetBtnClick ignores the row from then on.
			mData.type = 3;
			UpdataInfo();
			// SevenDaysCanvas listens for this message and recounts the claimable badges for each
			// day.
			Messenger.Broadcast("RED_SEVENT_DAYS_CHANGE");
			ReceiveAttachmentHandler(pak.money, pak.reward_hero, pak.reward_item, pak.reward_trap_totem, pak.reward_treasure);

            var queue = UIHellper.GetDataQueue(pak.reward_res, pak.reward_hero, pak.reward_item, pak.reward_trap_totem, pak.reward_treasure);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue);
        }
	}

	/// <summary>
	/// Each non-empty reward list goes to the manager that owns it, and null or empty lists are
	/// skipped.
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

	public void Init(NewtargetData data)
	{
		mData = data;
		UpdataInfo();
	}

	public void UpdataInfo()
	{
		// Hidden first, and only the type 3 branch shows it again, so other states never keep a
		// claimed label.
		mGetLabel.gameObject.SetActive(false);

		if (mData.type == 1)
		{
			mGetText.text = Lang.GetUIString(17408);
			mGrtBtn.SetActive(true);
			// Type 1 keeps the button visible with the grey material; type 2 below sets the
			// material to null.
			mGrtBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
			mGetLabel.text = string.Empty;
		}
		else if (mData.type == 2)
		{
			mGetText.text = Lang.GetUIString(17406);
			mGrtBtn.SetActive(true);
			mGrtBtn.GetComponent<Image>().material = null;
			mGetLabel.text = string.Empty;
		}
		else if (mData.type == 3)
		{
			mGrtBtn.SetActive(false);
			mGetLabel.text = Lang.GetUIString(17407);
			mGetLabel.gameObject.SetActive(true);
		}
		mName.text = mData.taskawardinformation;
		// Fills the progress text with the current and total steps, for example 2 and 5 for a task
		// two steps into five.
		ScheduleText.text = string.Format(Lang.GetUIString(17405), mData.curr_step,mData.total_step);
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
		// counter, and the method stops after four. The three slot arrays need at least four
		// entries, and each count array must match its id array.
		for (int i = 0; i < 4; i++)
			mFream[i].gameObject.SetActive(true);
		// The test is > -1, so a first resource id of 0 still counts; the other kinds need a first
		// id above 0.
		if (mData.resourceid.Length > 0 && mData.resourceid[0] > -1)
		{
			for (int i = 0; i < mData.resourceid.Length; i++) 
			{
				mFream[count].spriteName = "hero_fenye01";
				mIcon[count].atlas = Util.LoadResource<Atlas>("Atlas/Currency");
				mIcon[count].spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(mData.resourceid[i],"icon_bg");
				mNum[count].text = mData.resourcenum[i].ToString();
				count++;
				// Returning skips the later kinds and the hiding step, since every slot is already
				// filled.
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
                // The last two digits give the frame quality, and the id rounded down to a
                // multiple of 100 is the table key: 30205 gives quality 5 and key 30200.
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
                // Trigger ids are split like treasure ids, and the rounded key is read from the
                // listpic column of triggerTable.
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
