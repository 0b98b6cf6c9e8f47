/*
 * A confirmation dialog for repatriating one hero. InitHeroRepatriatePanel stores the hero and
 * must run before OK is pressed; it shows the skill-stone return and a description. OK sends the
 * request and locks the screen. The reply handler registered in Start unlocks the screen. On
 * success it removes the hero, updates money and items, closes the panel, broadcasts
 * HERO_REPATRIATE_DONE and shows the obtained items. Server time and squad red points are
 * refreshed whatever the result.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroRepatriatePanel : UIPanel
{
	public Text TextRepatriateDesc;

	public Button ButtonCancel;
	public Button ButtonOk;
	public AtlasImage ImageSkillUpStoneIcon;
	public Text TextSkillUpStoneNum;
	private ArmyHeroData mHeroData;
	// Use this for initialization
	void Start ()
	{
		EventTriggerManager.SetClickHandler(ButtonCancel.gameObject,ClosePanel);
		EventTriggerManager.SetClickHandler(ButtonOk.gameObject,OnBtnOkClick);
		NetMsgQueue.AddHandler(20202, OnRepatriationResponse);
	}

    void OnDestroy()
    {
		EventTriggerManager.SetClickHandler(ButtonCancel.gameObject,null);
		EventTriggerManager.SetClickHandler(ButtonOk.gameObject,null);
		NetMsgQueue.RemoveHandler(20202, OnRepatriationResponse);
    }

	protected override void OnOpenPanel()
	{
	}

	protected override void OnClosePanel()
	{
	}

	protected override void AddEventHandlers()
	{
	}

	protected override void RemoveEventHandlers()
	{
	}

	public void InitHeroRepatriatePanel(ArmyHeroData pHeroData)
	{
		mHeroData = pHeroData;

		string icon =
			TableDataManager.GetInstance().itemsTable.GetString(mHeroData.skillstoneid, "icon");
		ImageSkillUpStoneIcon.spriteName = icon;
		TextSkillUpStoneNum.text = mHeroData.skillstonenum.ToString();

		// Level-1 heroes use text 211601 and all others use 211603. Both receive the quality name
		// and the hero name as format arguments.
		if (mHeroData.level == 1)
		{
			TextRepatriateDesc.text = string.Format(Lang.GetUIString(211601), UIHellper.GetStrQualityNameOnGrade((QualityEnum)mHeroData.grade), mHeroData.name);
		}
		else
		{
			TextRepatriateDesc.text = string.Format(Lang.GetUIString(211603), UIHellper.GetStrQualityNameOnGrade((QualityEnum)mHeroData.grade), mHeroData.name);
		}

	}

	public void OnBtnOkClick(GameObject go, PointerEventData eventData)
	{
		msg_c2g_hero_repatriate req = new msg_c2g_hero_repatriate();
		req.guid = PlayerManager.GetInstance().guid;
		req.heroid = (uint)mHeroData.id;

		NetController.Send(10202, req, true);
		// The screen stays locked until the reply handler runs, which unlocks it whether or not
		// the request succeeded.
		LockCanvasManager.GetInstance().LockScreen(true);
	}

	public void OnRepatriationResponse(object sender, EventArgs pk)
	{
		LockCanvasManager.GetInstance().UnlockScreen();
		var proto = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_hero_repatriate>();
		if (proto.result == NetProto.msg_g2c_hero_repatriate.status.success)
		{
			// Uses the stored mHeroData, not proto.heroid, to pick the hero to remove.
			ArmyHeroManager.GetInstance().RemoveHero(mHeroData,FirebaseAnalytics.Event.HEROES_REPATRIATE);
			PlayerManager.GetInstance().SetMoney(proto.money, FirebaseAnalytics.Param.hero_repatriate, (int)proto.heroid);
			if (proto.item != null && proto.item.Count > 0)
				ItemManager.GetInstance().SetItemsFormServer(proto.item, false,Lang.GetUIString(211602));
			AudioPlayer.GetInstance().PlayAudio("snd_hero_return");
			// Closes the panel before broadcasting, so the listeners react after the dialog is
			// gone.
			ClosePanel(null,null);
			// The repatriated hero's Upgrade-list item destroys itself in response to this broadcast.
			Messenger.Broadcast<int>("HERO_REPATRIATE_DONE",mHeroData.id);
			//播放互动表现
			Queue<GetObj> getobj_queue = UIHellper.GetDataQueue(new object[]{proto.item});
			GeneralGetObjsCanvas.GetInstance().StartShow(getobj_queue, null);
		}
		// Runs on failure too, like the red-point broadcast below.
		ServerTimer.GetInstance().UpdateTime(proto.server_timestamps);
		Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
	}
}
