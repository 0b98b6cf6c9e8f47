/*
 * Shows one mail row and defines the data types behind it. Init sets the unread point, the
 * background alpha, the icon and the texts from a MailCanvasItemVo's status, type and first
 * attachment, and a click passes the row's data to its CallBck. While alive, each row listens for
 * MAIL_LIST_ITEM_SELECT and switches its background sprite by whether its mail id matches.
 * MailItem holds one decoded attachment, and AssetType separates tags below 100 from those of 100
 * and up.
 */
using System;
using Common.Tools;
using UnityEngine;
using Common.Base;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class MailCanvasItem : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
{
	public AtlasImage imgIcon;
	public AtlasImage imgBg;
	public Text txtName;
	public Text txtDesc;
	public Text txtTime;
	public Image imgPoint;
	
	private MailCanvasItemVo mData;

	void Start()
	{
		Messenger.AddListener<int>("MAIL_LIST_ITEM_SELECT", OnItemSelect);
	}

	/// <summary>
	/// A matching id gets one background sprite and every other id gets the second. Rows without
	/// data, or inactive rows, are left alone. The int argument is compared with the uint mail id.
	/// </summary>
	public void OnItemSelect(int arg1)
	{
		if(mData == null || gameObject == null || !gameObject.activeSelf)
		{
			return;
		}
		
		if(arg1 == mData.Msg.mailid)
		{
			imgBg.spriteName = "btn_hero01";
		}
		else
		{
			imgBg.spriteName = "btn_hero02";
		}
	}
	
	void OnDestroy()
	{
		Messenger.RemoveListener<int>("MAIL_LIST_ITEM_SELECT", OnItemSelect);
	}
	
	/// <summary>
	/// Status 0 shows the point at full colour, while statuses 1 and 2 hide it and halve the
	/// background alpha. Type 0 mails and status 2 use mail atlas icons. Other types use the first
	/// attachment's icon when it is set and not "-1", and otherwise keep the current icon. Texts
	/// are set for every status.
	/// </summary>
	public void Init(MailCanvasItemVo data)
	{
		mData = data;
		if(mData.Msg.status == 1)
		{
			imgPoint.enabled = false;
			imgBg.color = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
			if(mData.Msg.type == 0)
			{
				imgIcon.atlas = Util.LoadResource<Atlas>("Atlas/Mail");
				imgIcon.spriteName = "image_mail_02";
			}
			else
			{
				if(mData.Items != null && mData.Items[0].Icon != null && mData.Items[0].Icon != "-1")
				{
					imgIcon.atlas = mData.Items[0].MyAtlas;
					imgIcon.spriteName = mData.Items[0].Icon;
				}
			}
		}
		else if(mData.Msg.status == 2)
		{
			imgPoint.enabled = false;
			imgBg.color = new Color(1f, 1f, 1f, 0.5f);
			imgIcon.atlas = Util.LoadResource<Atlas>("Atlas/Mail");
			imgIcon.spriteName = "image_mail_02";
		}
		else if(mData.Msg.status == 0)
		{
			imgPoint.enabled = true;
			imgBg.color = Color.white;
			if(mData.Msg.type == 0)
			{
				imgIcon.atlas = Util.LoadResource<Atlas>("Atlas/Mail");
				imgIcon.spriteName = "image_mail_01";
			}
			else
			{
				if(mData.Items != null && mData.Items[0].Icon != null && mData.Items[0].Icon != "-1")
				{
					imgIcon.atlas = mData.Items[0].MyAtlas;
					imgIcon.spriteName = mData.Items[0].Icon;
				}
			}
		}
		txtName.text = string.Format(Lang.GetUIString(214802), mData.Msg.sender);
		txtDesc.text = mData.Msg.title;
		txtTime.text = TimeFmt((long)mData.Msg.send_tm);
	}

	/// <summary>
	/// Pads each part to two digits, so month 3 and minute 5 give 03 and 05. The parts are joined
	/// as year-month-day, two spaces, then hour:minute:second.
	/// </summary>
	private string TimeFmt(long unix)
	{
		DateTime dt = Util.GetDateTimeFromServerTimeStamps(unix);
		string year = dt.Year >= 10 ? dt.Year.ToString() : "0" + dt.Year;
		string month = dt.Month >= 10 ? dt.Month.ToString() : "0" + dt.Month;
		string day = dt.Day >= 10 ? dt.Day.ToString() : "0" + dt.Day;
		string hour = dt.Hour >= 10 ? dt.Hour.ToString() : "0" + dt.Hour;
		string minute = dt.Minute >= 10 ? dt.Minute.ToString() : "0" + dt.Minute;
		string second = dt.Second >= 10 ? dt.Second.ToString() : "0" + dt.Second;
		return string.Format("{0}-{1}-{2}  {3}:{4}:{5}", year, month, day, hour, minute, second);
	}

	/// <summary>
	/// Returns 0 once OnDispose has cleared the data.
	/// </summary>
	public uint ID
	{
		get
		{
			if(mData != null)
			{
				return mData.Msg.mailid;
			}
			return 0;
		}
	}
	public MailCanvasItemVo Data
	{
		get
		{
			return mData;
		}
		set
		{
			mData = value;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(mData.CallBck != null)
		{
			mData.CallBck(mData);
		}
	}

	/// <summary>
	/// Write-only setter that shows or hides the unread point without a full Init.
	/// </summary>
	public bool Point
	{
		set
		{
			imgPoint.enabled = value;
		}
	}

	public void OnDispose()
	{
		mData = null;
	}
}
public class MailCanvasItemVo
{
	/// <summary>
	/// Copy of Msg.send_tm cast to uint; the panel sorts its list on this field.
	/// </summary>
	public uint SendTime;

//	邮件的消息对象
	public NetProto.msg_mail Msg;

//	邮件包含的物品
	public MailItem[] Items;

	/// <summary>
	/// SetItemData sets this to the panel's ClickItemHandler, and a row click invokes it with this
	/// object.
	/// </summary>
	public Callback<MailCanvasItemVo> CallBck;
}

public class MailItem
{
	public AssetType Type;
	/// <summary>
	/// Amount for tags below 100; otherwise the low 16 bits of the attachment.
	/// </summary>
	public long Num;
	/// <summary>
	/// The tag itself for tags below 100; otherwise the middle 32 bits, reworked further for
	/// treasures and traps.
	/// </summary>
	public int Id;

	public Atlas MyAtlas;
	public string Icon;
	public string Name;
	public int Quality;
	public string Desc;
	

	public enum AssetType
	{
		EAT_YUANBAO = 1,		//元宝
		EAT_GOLD,				//金币
		EAT_WOOD,				//木材
		EAT_CRYSTAL,			//水晶
		EAT_HERO_EXP,			//英雄经验
		EAT_PLAYER_EXP,			//用户经验
		EAT_STONE,				//石头
		EAT_STEEL,				//钢铁
		EAT_CUP,				//奖杯

		EAT_HERO = 100,			//英雄
		EAT_TREASURE,			//神兵
		EAT_ITEM,				//物品
		EAT_TRAPTOTEM,			//陷阱图腾
		EAT_CAPTAIN,			//副将
	}
	
}
